/*
 * A language button. Clicking it sets the I2 Localization language code from LanguageCode,
 * refreshes the main menu form's text, and then advances the language selection form with GoNext.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using RensaNix.SyreTia.GameFramework.Base;

namespace RensaNix.SyreTia.MainMenu
{
    public class UIButtonLanguage : MonoBehaviour
    {
        public string LanguageCode;

        private Button _button;

        private void Awake()
        {
            _button = GetComponent<Button>();
            _button.onClick.AddListener(SetLanguage);
        }

        public void SetLanguage()
        {
            LocalizationManager.CurrentLanguageCode = LanguageCode;

            MainMenuUIFormManager uiFormManager = GameManagerEntry.GetManager<MainMenuUIFormManager>();
            // The as cast yields null for any other form type, which skips Refresh. GetUIForm
            // still throws for a missing name.
            UIFormMainMenu mainMenu = uiFormManager.GetUIForm(MainMenuConsts.UIFormName.MainMenu) as UIFormMainMenu;
            mainMenu?.Refresh();

            UIFormSelectLanguage selectLanguageForm = (UIFormSelectLanguage)uiFormManager.GetUIForm(MainMenuConsts.UIFormName.SelectLanguage);
            selectLanguageForm.GoNext();
        }
    }
}
