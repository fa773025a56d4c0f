/*
 * Shows a slot's tooltip on pointer enter: it lights the slot's marker, then shows the equipment
 * picked in the slot's dropdown or, for an empty slot, a localized hint. Managers are fetched in
 * Start, which must run before the handler.
 */
using UnityEngine;
using UnityEngine.UI;
using RensaNix.SyreTia.GameFramework.Base;

namespace RensaNix.SyreTia.Map
{
    public class RoleInfoUITip : MonoBehaviour
    {
        private RoleInfoUIManager roleUIM;

        private ItemTipUIManager itemTipUIM;

        private void Start()
        {
            roleUIM = GameManagerEntry.GetManager<RoleInfoUIManager>();
            itemTipUIM = GameManagerEntry.GetManager<ItemTipUIManager>();
        }

        public void OnPointerEnter()
        {
            // 根据精灵确定显示内容
            var img = transform.Find("CaptionImage").gameObject;
            Vector3 pos = GameDef.Get.RoleInfoTipPos;
            // The parent's first character gives the slot index, so a parent named "2Slot" lights
            // LightList[2].
            int imgNum = img.transform.parent.name[0] - '0';
            roleUIM.LightList[imgNum].gameObject.SetActive(true);

            var value = img.transform.parent.GetComponent<Dropdown>().value;
            if (img.GetComponent<Image>().sprite != roleUIM.NullImage)
            {
                // Dropdown value 3 shows GetEquip(2).
                var equip = roleUIM.GetEquip(value - 1);
                itemTipUIM.ShowToolTip(equip, pos, transform);
            }
            else
            {
                itemTipUIM.ShowToolTip(I2.Loc.ScriptLocalization.Data_MapInScript_RoleUITip.RoleTipTitle, I2.Loc.ScriptLocalization.Data_MapInScript_RoleUITip.RoleTipSet, pos, transform);
            }
        }
    }
}
