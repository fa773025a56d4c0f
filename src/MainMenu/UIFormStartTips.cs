/*
 * A start-tips form that switches the main menu's buttons off on entry and back on at exit. Its
 * CheckUserName opens the name-input form when no user name is stored.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace RensaNix.SyreTia.MainMenu
{
    public class UIFormStartTips : MainMenuUIForm
    {

        public override string FormName
        {
            get
            {
                return MainMenuConsts.UIFormName.StartTips;
            }
        }

        protected override void OnEnter()
        {
            UIFormMainMenu mainMenu = MainMenuUIFormManager.GetUIForm(MainMenuConsts.UIFormName.MainMenu) as UIFormMainMenu;
            mainMenu.ShowButtons(false, false);
        }

        protected override void OnExit()
        {
            UIFormMainMenu mainMenu = MainMenuUIFormManager.GetUIForm(MainMenuConsts.UIFormName.MainMenu) as UIFormMainMenu;
            mainMenu.ShowButtons(true, false);
        }

        public void CheckUserName()
        {
            // GetString treats a missing key like a saved empty name, so both open the input form.
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("UserName")))
            {
                MainMenuUIFormManager.OpenUIForm(MainMenuConsts.UIFormName.InputName, false);
            }
        }
    }
}
