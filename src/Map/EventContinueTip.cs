/*
 * Shows a tooltip for the event-continue entry tied to this GameObject while a long press lasts.
 * Awake hooks up the optional long-press component, and Start fetches the managers. OnLongTap
 * looks the entry up through EventManager and formats it when the press begins, and hides the tip
 * when it ends.
 */
using RensaNix.SyreTia.GameFramework.Base;
using UnityEngine;

namespace RensaNix.SyreTia.Map
{
    /// <summary>
    /// 事件波次顶部Text
    /// </summary>
    public class EventContinueTip : MonoBehaviour
    {
        /// <summary>
        /// 委派
        /// </summary>
        private EventManager evtM = null;
        /// <summary>
        /// 委派
        /// </summary>
        private ItemTipUIManager itemtipUIM = null;

        /// <summary>
        /// 重写父类方法
        /// </summary>
        private void Awake()
        {
            // Without the long-press component no listener is added, so OnLongTap runs only if it
            // is called elsewhere.
            if (GetComponent<DigitalRubyShared.LongPressGestureRecognizerComponentScript>() != null)
            {
                GetComponent<DigitalRubyShared.LongPressGestureRecognizerComponentScript>().GestureView = this.gameObject;
                GetComponent<DigitalRubyShared.LongPressGestureRecognizerComponentScript>().GestureStateUpdated.AddListener(OnLongTap);
            }
        }

        private void Start()
        {
            itemtipUIM = GameManagerEntry.GetManager<ItemTipUIManager>();
            evtM = GameManagerEntry.GetManager<EventManager>();
        }

        /// <summary>
        /// 长按回调
        /// </summary>
        /// <param name="gesture"></param>
        public void OnLongTap(DigitalRubyShared.GestureRecognizer gesture)
        {
            // The position is computed for every gesture state but used only when the press
            // begins.
            Vector3 pos = GameDef.SetScreenCenter(itemtipUIM.CanvasIns) + GameDef.Get.MapTipPos;
            if (gesture.State == DigitalRubyShared.GestureRecognizerState.Began)
            {
                // The lookup is keyed by this GameObject, and info is used without a null check.
                EventContinue info = this.evtM.EventContinueExist(this.gameObject);
                itemtipUIM.ShowToolTip(
                        I2.Loc.ScriptLocalization.Data_MapInScript_MovingUITip.MovingTipEventContinueTitle,
                        Utils.FormatEvent(info.value, info.type, "#e1dac4", "#382C16", true, false),
                        pos);
            }
            else if (gesture.State == DigitalRubyShared.GestureRecognizerState.Ended)
            {
                itemtipUIM.HideToolTip();
            }
        }
    }
}
