/*
 * Shows an equipment tip while an icon on the death screen is long-pressed, and hides it on
 * release. Awake hooks the long-press recognizer to OnTap, and Start caches the tip manager and
 * the player. OnTap finds the equipment by matching the icon's sprite against the player's
 * unlocked equipment.
 */
using DigitalRubyShared;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using RensaNix.SyreTia.Item;
using RensaNix.SyreTia.Item.Equipment;
using RensaNix.SyreTia.GameFramework;
using RensaNix.SyreTia.GameFramework.Base;
namespace RensaNix.SyreTia.Map
{
    /// <summary>
    /// 在死亡界面长按查看装备描述
    /// </summary>
    public class DeadInfoTip : MonoBehaviour
    {
        [SerializeField]
        public Vector3 Pos;
        private ItemTipUIManager itemTipUIM;
        private Player playerM;

        private void Awake()
        {
            // Without a long-press recognizer on the same object nothing is wired, so OnTap never
            // fires from gestures.
            if (GetComponent<LongPressGestureRecognizerComponentScript>() != null)
            {
                GetComponent<LongPressGestureRecognizerComponentScript>().GestureView = gameObject;
                GetComponent<LongPressGestureRecognizerComponentScript>().GestureStateUpdated.AddListener(OnTap);
            }
        }

        private void Start()
        {
            itemTipUIM = GameManagerEntry.GetManager<ItemTipUIManager>();
            playerM = GameDef.Get.Player;
        }

        public void OnTap(GestureRecognizer gesture)
        {
            if (gesture.State == GestureRecognizerState.Began)
            {
                var spr = gameObject.GetComponent<Image>().sprite;
                var equips = playerM.GetUnlockEquip();
                EquipmentEntity equipment = null;
                // Sprite identity is the only link between the icon and its equipment, so the
                // first unlocked entry with the same sprite wins, and no match shows no tip.
                foreach (var item in equips)
                {
                    if (item.Icon == spr)
                    {
                        equipment = item;
                        break;
                    }
                }
                if (equipment != null)
                {
                    //长按图片则设置tip显示
                    itemTipUIM.SetEquipId(equipment, GameDef.Get.EquipTipPos, true, true);
                }
            }
            else if (gesture.State == GestureRecognizerState.Ended)
            {
                // Release hides the tip whether or not Began found a match.
                itemTipUIM.SetWindowNative();
            }
        }
    }
}
