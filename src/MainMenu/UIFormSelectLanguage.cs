/*
 * A language-selection form on the main menu. Its toggle stores a hide preference in PlayerPrefs,
 * and entering and leaving the form switch the main menu's buttons through ShowButtons. Its
 * main-menu step opens the start tips and, when the menu manager asks for it, the warning form.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;
namespace RensaNix.SyreTia.MainMenu
{
    public class UIFormSelectLanguage : MainMenuUIForm
    {
        [SerializeField]
        private Toggle _toggleHide;

        public override string FormName
        {
            get
            {
                return
                    MainMenuConsts.UIFormName.SelectLanguage;
            }
        }

        public override void Init()
        {
            _toggleHide.onValueChanged.AddListener(HandleHideSetting);
        }

        private void HandleHideSetting(bool isHide)
        {
            PlayerPrefs.SetInt("SelectLanguageHide", isHide ? 1 : 0);
        }

        protected override void OnEnter()
        {
            // The direct cast throws InvalidCastException if the form registered under this name
            // is not a UIFormMainMenu.
            var mainMenu =
                        (UIFormMainMenu)MainMenuUIFormManager.
                        GetUIForm(MainMenuConsts.UIFormName.MainMenu);
            mainMenu.ShowButtons(false, false);
            // Changing isOn fires onValueChanged, so if the toggle was checked, this also writes 0
            // to the stored preference.
            _toggleHide.isOn = false;
        }

        protected override void OnExit()
        {
            Debug.Log("UIFormSelectLanguage OnExit");
            var mainMenu =
                        (UIFormMainMenu)MainMenuUIFormManager.
                        GetUIForm(MainMenuConsts.UIFormName.MainMenu);
            mainMenu.ShowButtons(true, false);
        }

        public void GoNext()
        {
            Close();
        }

        void EnterMainMenu()
        {
            // The start tips are requested before the warning, and both use the same false flag.
            ShowStartTips();
            ShowWarning();
        }

        private void ShowStartTips()
        {
            MainMenuUIFormManager.OpenUIForm(MainMenuConsts.UIFormName.StartTips, false);
        }

        private void ShowWarning()
        {
            MainMenuManager mainMenuManager = GameFramework.Base.GameManagerEntry.GetManager<MainMenuManager>();
            if (mainMenuManager.ShouldShowWarning)
            {
                MainMenuUIFormManager.OpenUIForm(MainMenuConsts.UIFormName.Warning, false);
            }
        }
    }
}
