/*
 * Opens or closes the options menu through OptionMenuManager.ToggleOptions when a tap gesture on
 * this element ends.
 */
using DigitalRubyShared;
using UnityEngine;
using UnityEngine.UI;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.OptionMenu;

namespace RensaNix.SyreTia.UI
{
    public class UIBattleMenu : MonoBehaviour
    {

        public void OnTap(GestureRecognizer gesture)
        {
            // Other gesture states are ignored, so one tap toggles only once.
            if (gesture.State == GestureRecognizerState.Ended)
            {
                ToggleMenu();
            }
        }

        private void ToggleMenu()
        {
            OptionMenuManager optionMenuManager = GameManagerEntry.GetManager<OptionMenuManager>();
            optionMenuManager.ToggleOptions();
        }
    }
}
