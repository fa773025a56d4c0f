/*
 * Shows a long-press tooltip for one of four endless-mode upgrade buttons. Which upgrade it is
 * comes from a digit in the grandparent object's name. Each case fills a localized string with
 * four values: the upgrade's gain per level, a colour tag chosen by comparing the saved level with
 * LevelUnlock, LevelUnlock itself, and the first entry of that upgrade's unlock array. The tip
 * hides when the press ends.
 */
using UnityEngine;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.GameFramework.LoadSave;

namespace RensaNix.SyreTia.Map
{
    public class FaithTip : MonoBehaviour
    {
        private ItemTipUIManager itemUIM = null;
        private FaithUIManager faithUIM = null;

        private void Awake()
        {
            if (GetComponent<DigitalRubyShared.LongPressGestureRecognizerComponentScript>() != null)
            {
                GetComponent<DigitalRubyShared.LongPressGestureRecognizerComponentScript>().GestureView = this.gameObject;
                GetComponent<DigitalRubyShared.LongPressGestureRecognizerComponentScript>().GestureStateUpdated.AddListener(OnTap);
            }
        }

        void Start()
        {
            itemUIM = GameManagerEntry.GetManager<ItemTipUIManager>();
            faithUIM = GameManagerEntry.GetManager<FaithUIManager>();
        }

        public void OnTap(DigitalRubyShared.GestureRecognizer gesture)
        {
            if (gesture.State == DigitalRubyShared.GestureRecognizerState.Began)
            {
                GameObject one = this.gameObject;
                Vector3 pos = GameDef.SetScreenCenter(itemUIM.CanvasIns) + GameDef.Get.MapTipPos;

                // Subtracting 48, the code of '0', turns an ASCII digit into its value; a third
                // character of '2' (code 50) gives 2. The name needs at least three characters, or
                // the index throws.
                int index = (one.transform.parent.parent.gameObject.name)[2] - 48;
                var params_ = GameDef.Get.EndlessParamIns;
                var endlessUnlock = SingletonBehaviour<LoadSave>.Instance.Unlock.EndlessUpNewIns;

                // HpMax, Attack, Armor and Crit read AbiLevel[0] to [3]. Any other index matches
                // no case, so no tip is shown.
                switch ((EndlessUp)index)
                {
                    case EndlessUp.HpMax:
                        {
                            // A level below LevelUnlock gets FaithColorHigher, and a level at or
                            // above it gets FaithColorLower. Unlike EventContinueTip, the position
                            // adds the ToolTipPos offset.
                            itemUIM.ShowToolTip(
                            I2.Loc.ScriptLocalization.UI_Faith.HpTitle,
                            string.Format(
                            I2.Loc.ScriptLocalization.UI_Faith.HpInfo,
                            params_.HpUp,
                            endlessUnlock.AbiLevel[0] < params_.LevelUnlock ? faithUIM.FaithColorHigher : faithUIM.FaithColorLower,
                            params_.LevelUnlock,
                            params_.HpUnlockAb[0]), pos + itemUIM.ToolTipPos);
                        }
                        break;
                    case EndlessUp.Attack:
                        {
                            itemUIM.ShowToolTip(
                            I2.Loc.ScriptLocalization.UI_Faith.AttackTitle,
                            string.Format(
                            I2.Loc.ScriptLocalization.UI_Faith.AttackInfo,
                            params_.AttackUp, endlessUnlock.AbiLevel[1] < params_.LevelUnlock ? faithUIM.FaithColorHigher : faithUIM.FaithColorLower, params_.LevelUnlock, params_.AttackUnlockAb[0]), pos + itemUIM.ToolTipPos);
                        }
                        break;
                    case EndlessUp.Armor:
                        {
                            itemUIM.ShowToolTip(
                            I2.Loc.ScriptLocalization.UI_Faith.ArmorTitle,
                            string.Format(
                            I2.Loc.ScriptLocalization.UI_Faith.ArmorInfo,
                            params_.ArmorUpP, endlessUnlock.AbiLevel[2] < params_.LevelUnlock ? faithUIM.FaithColorHigher : faithUIM.FaithColorLower, params_.LevelUnlock, params_.ArmorUnlockAb[0]), pos + itemUIM.ToolTipPos);
                        }
                        break;
                    case EndlessUp.Crit:
                        {
                            itemUIM.ShowToolTip(
                            I2.Loc.ScriptLocalization.UI_Faith.CritTitle,
                            string.Format(
                            I2.Loc.ScriptLocalization.UI_Faith.CritInfo,
                            params_.CritUpP,
                            endlessUnlock.AbiLevel[3] < params_.LevelUnlock ? faithUIM.FaithColorHigher : faithUIM.FaithColorLower,
                            params_.LevelUnlock,
                            params_.CritUnlockAb[0]), pos + itemUIM.ToolTipPos);
                        }
                        break;
                }
            }
            else if (gesture.State == DigitalRubyShared.GestureRecognizerState.Ended)
            {
                itemUIM.HideToolTip();
            }
        }
    }
}
