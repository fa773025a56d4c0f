/*
 * Shows tooltips for one passive slot in the role info window, picking the slot through
 * RoleInfoUIManager by a digit in the parent object's name. A long press shows a fixed localized
 * tip when the matching dropdown exists and is interactable, and hides it on release. A pointer
 * enter highlights the slot and shows the equipment chosen in its dropdown. Both handlers rely on
 * the managers fetched in Start.
 */
using DigitalRubyShared;
using UnityEngine;
using UnityEngine.UI;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Class;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;

namespace RensaNix.SyreTia.Map
{
    public class RoleInfoUITipP : MonoBehaviour
    {
        private RoleInfoUIManager roleUIM;

        private ItemTipUIManager itemTipUIM;

        // 赋值
        private void Awake()
        {
            // 长按
            if (GetComponent<LongPressGestureRecognizerComponentScript>() != null)
            {
                GetComponent<LongPressGestureRecognizerComponentScript>().GestureView = gameObject;
                GetComponent<LongPressGestureRecognizerComponentScript>().GestureStateUpdated.AddListener(OnTap);
            }
        }


        public void OnTap(DigitalRubyShared.GestureRecognizer gesture)
        {
            // 在工具提示上长按
            if (gesture.State == DigitalRubyShared.GestureRecognizerState.Began)
            {
                // 根据精灵确定显示的被动技能信息
                var img = transform.Find("CaptionImage").gameObject;
                Vector3 pos = GameDef.Get.RoleInfoTipPos;
                // Only the first character is read as a digit, so a parent name starting with 2
                // maps to PassiveDropDowns[2] and an index above 9 cannot be expressed.
                int imgNum = img.transform.parent.name[0] - '0';
                var drop = roleUIM.PassiveDropDowns[imgNum];
                Debug.Log($"#RoleInfoUITip# drop: {drop} dropNumber: {imgNum}");
                if (drop != null && drop.interactable)
                {
                    Debug.Log($"#RoleInfoUITip# drop: {drop} dropNumber: {imgNum}");
                    itemTipUIM.ShowToolTip(I2.Loc.ScriptLocalization.Data_MapInScript_RoleUITip.RoleTipTitle, I2.Loc.ScriptLocalization.Data_MapInScript_RoleUITip.RolePTipSet, pos, transform);
                }
            }
            // 在工具提示上长按离开
            else if (gesture.State == DigitalRubyShared.GestureRecognizerState.Ended)
            {
                itemTipUIM.HideToolTip();
            }
        }


        private void Start()
        {
            roleUIM = GameManagerEntry.GetManager<RoleInfoUIManager>();
            itemTipUIM = GameManagerEntry.GetManager<ItemTipUIManager>();
        }

        public void OnPointerEnter()
        {

            // 根据精灵确定显示的被动技能信息
            var img = transform.Find("CaptionImage").gameObject;
            Vector3 pos = GameDef.Get.RoleInfoTipPos;
            int imgNum = img.transform.parent.name[0] - '0';
            var drop = roleUIM.PassiveDropDowns[imgNum];
            // 该下拉列表可交互才会显示信息
            if (drop.interactable)
            {
                roleUIM.LightPList[imgNum].gameObject.SetActive(true);
                // The dropdown value minus one selects the passive equip, so option 1 maps to
                // entry 0. The tip appears only when the caption shows a sprite other than
                // NullImage.
                var value = img.transform.parent.GetComponent<Dropdown>().value;
                if (img.GetComponent<Image>().sprite != roleUIM.NullImage)
                {
                    var equip = roleUIM.GetPassiveEquip(value - 1);
                    itemTipUIM.ShowToolTip(equip, pos, transform);
                }
            }
        }
    }
}
