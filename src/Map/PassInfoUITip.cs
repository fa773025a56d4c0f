/*
 * Shows an equipment tip while an equipment icon in a clear record is long-pressed and hides it
 * when the press ends. It uses the index that PassInfoUIManager writes into the object's name to
 * pick an entry from Equips.
 */
using System.Collections.Generic;
using DigitalRubyShared;
using UnityEngine;
using RensaNix.SyreTia.Data.Equip;
using RensaNix.SyreTia.GameFramework.Base;

namespace RensaNix.SyreTia.Map
{
    /// <summary>
    /// 装备信息提示
    /// </summary>
    public class PassInfoUITip : MonoBehaviour
    {
        private PassInfoUIManager passUIM;

        private ItemTipUIManager itemTipUIM;

        public List<ArchiveEquipmentData> Equips;

        /// <summary>
        /// Only objects carrying a long-press recognizer get the handler, and the recognizer's view
        /// is set to this object.
        /// </summary>
        private void Awake()
        {
            // 长按
            if (GetComponent<LongPressGestureRecognizerComponentScript>() != null)
            {
                GetComponent<LongPressGestureRecognizerComponentScript>().GestureView = gameObject;
                GetComponent<LongPressGestureRecognizerComponentScript>().GestureStateUpdated.AddListener(OnTap);
            }
        }

        private void Start()
        {
            passUIM = GameManagerEntry.GetManager<PassInfoUIManager>();
            itemTipUIM = GameManagerEntry.GetManager<ItemTipUIManager>();
        }

        public void OnTap(GestureRecognizer gesture)
        {
            if (gesture.State == GestureRecognizerState.Began)
            {
                var g = gameObject;
                int result;
                // A name that is not a number, or -1 for an empty icon, shows nothing; itemTipUIM
                // is assigned in Start.
                if (int.TryParse(g.name, out result))
                {
                    if (result != -1)
                    {
                        ArchiveEquipmentData ed = Equips[result];
                        var ee = ed.CastToEquipmentEntity();
                        itemTipUIM.SetEquipId(ee, GameDef.Get.EquipTipPos, true, true);
                    }
                }
            }
            else if (gesture.State == GestureRecognizerState.Ended)
            {
                itemTipUIM.SetWindowNative();
            }
        }
    }
}
