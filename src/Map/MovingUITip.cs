/*
 * Shows a tooltip while this object is long-pressed and hides it when the press ends. Awake hooks
 * the object's long-press recognizer to OnTap when one is present, and Start caches the tip and
 * player managers. OnTap picks the title and text by the GameObject's name, and ignores presses
 * while the build-up or shop UI is active.
 */
using UnityEngine;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Christina;

namespace RensaNix.SyreTia.Map
{
    public class MovingUITip : MonoBehaviour
    {
        private ItemTipUIManager itemUIM;
        private ChristinaManager christina;

        private void Awake()
        {
            // Without a long-press recognizer on this object, OnTap is never wired up here.
            if (GetComponent<DigitalRubyShared.LongPressGestureRecognizerComponentScript>() != null)
            {
                GetComponent<DigitalRubyShared.LongPressGestureRecognizerComponentScript>().GestureView = gameObject;
                GetComponent<DigitalRubyShared.LongPressGestureRecognizerComponentScript>().GestureStateUpdated.AddListener(OnTap);
            }
        }

        private void Start()
        {
            itemUIM = GameManagerEntry.GetManager<ItemTipUIManager>();
            christina = GameManagerEntry.GetManager<ChristinaManager>();
        }

        public void OnTap(DigitalRubyShared.GestureRecognizer gesture)
        {
            // The early return also skips the Ended branch, so a press released while either panel
            // is open leaves the tooltip as it was.
            if (GameManagerEntry.GetManager<BuildUpUIManager>().gameObject.activeSelf
                || GameManagerEntry.GetManager<ShopUIManager>().gameObject.activeSelf)
            {
                return;
            }
            if (gesture.State == DigitalRubyShared.GestureRecognizerState.Began)
            {
                // Tips appear at the screen centre of the tip canvas, shifted by MapTipPos.
                Vector3 pos = GameDef.SetScreenCenter(itemUIM.CanvasIns) + GameDef.Get.MapTipPos;
                // The names compared include those MovingUIManager looks up for Money, Curses and
                // BarImage; any other name shows no tooltip.
                if (gameObject.name == "Rewards")
                {
                    // An empty merged reward text falls back to the generic reward description.
                    if (christina.Player.GetMergeRewardTips() == string.Empty)
                    {
                        itemUIM.ShowToolTip(I2.Loc.ScriptLocalization.Data_MapInScript_MovingUITip.MovingTipRewardTitle,
                            I2.Loc.ScriptLocalization.Data_MapInScript_MovingUITip.MovingTipRewardDesc,
                            pos);
                    }
                    else
                    {
                        itemUIM.ShowToolTip(I2.Loc.ScriptLocalization.Data_MapInScript_MovingUITip.MovingTipRewardTitle,
                            christina.Player.GetMergeRewardTips(),
                            pos);
                    }
                }
                else if (gameObject.name == "Curses")
                {
                    string tips = GameDef.Get.CurseIns.ToString();
                    // The no-curses text is used only when ToString returns null; any other string
                    // is shown as the tip.
                    if (tips == null)
                    {
                        itemUIM.ShowToolTip(I2.Loc.ScriptLocalization.Map_Curses_MovingUITip.Title,
                            I2.Loc.ScriptLocalization.Map_Curses_MovingUITip.NoCurses,
                            pos);
                    }
                    else
                    {
                        itemUIM.ShowToolTip(I2.Loc.ScriptLocalization.Map_Curses_MovingUITip.Title,
                            tips,
                            pos);
                    }
                }
                else if (gameObject.name == "Money")
                {
                    itemUIM.ShowToolTip(I2.Loc.ScriptLocalization.Data_MapInScript_MovingUITip.MovingTipCoinTitle,
                        I2.Loc.ScriptLocalization.Data_MapInScript_MovingUITip.MovingTipCoinDesc,
                        pos);
                }
                else if (gameObject.transform.name == "BarImage")
                {
                    itemUIM.ShowToolTip(I2.Loc.ScriptLocalization.Data_MapInScript_MovingUITip.MovingTipProgressTitle,
                        I2.Loc.ScriptLocalization.Data_MapInScript_MovingUITip.MovingTipProgressDesc,
                        pos);
                }
            }
            else if (gesture.State == DigitalRubyShared.GestureRecognizerState.Ended)
            {
                // The tooltip is hidden on Ended whatever this object's name is.
                itemUIM.HideToolTip();
            }
        }
    }
}
