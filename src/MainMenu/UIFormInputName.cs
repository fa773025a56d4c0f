/*
 * Asks for a player name and stores it in PlayerPrefs under UserName, the key
 * UIFormMainMenu.RefreshUserName reads; the main menu buttons stay hidden while this form is open.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.MainMenu
{
    public class UIFormInputName : MainMenuUIForm
    {
        private TMP_InputField _inputField;
        private Button _buttonConfirm;

        private string _formName = MainMenuConsts.UIFormName.InputName;

        public override string FormName => _formName;

        public override void Init()
        {
            _inputField = transform.RecursiveFind("InputField").GetComponent<TMP_InputField>();
            _buttonConfirm = transform.RecursiveFind("ButtonConfirm").GetComponent<Button>();
            _buttonConfirm.onClick.AddListener(ConfirmName);
        }

        protected override void OnEnter()
        {
            var mainMenu = MainMenuUIFormManager.GetUIForm(MainMenuConsts.UIFormName.MainMenu) as UIFormMainMenu;
            mainMenu.ShowButtons(false);
        }

        protected override void OnExit()
        {
            var mainMenu = MainMenuUIFormManager.GetUIForm(MainMenuConsts.UIFormName.MainMenu) as UIFormMainMenu;
            mainMenu.ShowButtons(true);
        }

        private void ConfirmName()
        {
            // Empty input is ignored and the form stays open; whitespace-only text still passes
            // this check.
            if (!string.IsNullOrEmpty(_inputField.text))
            {
                PlayerPrefs.SetString("UserName", _inputField.text);
                // Written to disk at once; the main menu label is then updated from the stored
                // value before the form closes.
                PlayerPrefs.Save();

                var mainMenu =
                    MainMenuUIFormManager.GetUIForm(MainMenuConsts.UIFormName.MainMenu) as UIFormMainMenu;
                mainMenu.RefreshUserName();

                Close();
            }
        }
    }
}
