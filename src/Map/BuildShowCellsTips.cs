/*
 * Shows a localized tooltip while a build-screen cell is long-pressed and hides it when the press
 * ends. A click on the cell's child button first switches off every highlight through
 * BuildUpUIManager, then lights this cell's sibling Light. Awake wires the listeners, and Start
 * fetches the two managers that those listeners call.
 */
using UnityEngine;
using UnityEngine.UI;
using DigitalRubyShared;
using I2.Loc;
using RensaNix.SyreTia.GameFramework.Base;

namespace RensaNix.SyreTia.Map
{
    /// <summary>
    /// 长按时toolTipUI
    /// </summary>
    public class BuildShowCellsTips : MonoBehaviour
    {
        private ItemTipUIManager itemUIM;
        private BuildUpUIManager buildUIM;
        private GameObject _lock;
        private Transform _light;
        private Button _button;
        // Use this for initialization
        void Awake()
        {
            // Light is looked up under the parent, so it is a sibling of this object, not a child.
            _light = transform.parent.Find("Light");
            // The long-press recognizer is optional; without it the cell only reacts to the button
            // click.
            if (GetComponent<LongPressGestureRecognizerComponentScript>() != null)
            {
                GetComponent<LongPressGestureRecognizerComponentScript>().GestureView = gameObject;
                GetComponent<LongPressGestureRecognizerComponentScript>().GestureStateUpdated.AddListener(OnTap);
            }

            _lock = transform.Find("Lock")?.gameObject;
            _button = transform.GetComponentInChildren<Button>();
            // UnityEvent listeners run in the order they were added, so all lights are switched
            // off before this one is switched on.
            _button.onClick.AddListener(CloseAllLight);
            _button.onClick.AddListener(() =>
            {
                _light.gameObject.SetActive(true);
            });



        }
        private void CloseAllLight()
        {
            buildUIM.CloseAllLights();
        }
        void Start()
        {
            itemUIM = GameManagerEntry.GetManager<ItemTipUIManager>();
            buildUIM = GameManagerEntry.GetManager<BuildUpUIManager>();
        }
        public void OnTap(GestureRecognizer gesture)
        {
            if (gesture.State == GestureRecognizerState.Began)
            {
                var lastName = gameObject.name;
                int idx = -1;
                if (lastName.Length > 5)
                {
                    int.TryParse(lastName.Remove(0, 6), out idx);
                }
                // The tooltip is placed at the canvas screen centre plus the configured map tip
                // offset.
                var pos = GameDef.SetScreenCenter(itemUIM.CanvasIns) + GameDef.Get.MapTipPos;
                // The tooltip text is picked by this object's name; a name that matches none of
                // the six cases shows nothing.
                if (transform.name == "Gem")
                {
                    itemUIM.ShowToolTip(ScriptLocalization.UI_Map_Build.BuildGem, ScriptLocalization.UI_Map_Build.BuildGemDes, pos);
                }
                else if (transform.name == "Equip")
                {
                    itemUIM.ShowToolTip(ScriptLocalization.UI_Map_Build.BuildJewelry, ScriptLocalization.UI_Map_Build.BuildJewelryDes, pos);
                }
                else if (transform.name == "Simple")
                {
                    itemUIM.ShowToolTip(ScriptLocalization.UI_Map_Build.BuildSimple, ScriptLocalization.UI_Map_Build.BuildSimpleDes, pos);
                }
                else if (transform.name == "Legend")
                {
                    itemUIM.ShowToolTip(ScriptLocalization.UI_Map_Build.BuildLegend, ScriptLocalization.UI_Map_Build.BuildLegendDes, pos);
                }
                else if (transform.name == "All")
                {
                    itemUIM.ShowToolTip(ScriptLocalization.UI_Map_Build.BuildAll, ScriptLocalization.UI_Map_Build.BuildAllDes, pos);
                }
                else if (transform.name == "Unlock")
                {
                    itemUIM.ShowToolTip(ScriptLocalization.UI_Map_Build.BuildUnlocked, ScriptLocalization.UI_Map_Build.BuildUnlockedDes, pos);
                }
            }
            else if (gesture.State == GestureRecognizerState.Ended)
            {
                itemUIM.SetWindowNative();
                itemUIM.HideToolTip();
            }
        }
    }
}
