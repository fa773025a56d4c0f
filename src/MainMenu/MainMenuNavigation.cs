/*
 * Handles Escape in the main menu: on a keydown it asks MainMenuUIFormManager for the current form
 * and acts on that form's FormName. ChooseClass goes back through its own GoBack, the main menu
 * opens ConfirmQuit instead of closing, and the other listed forms close. Forms not named here,
 * such as Loading or WaitLogin, ignore Escape.
 */
using RensaNix.SyreTia.GameFramework.Base;
using UnityEngine;

namespace RensaNix.SyreTia.MainMenu
{
    public class MainMenuNavigation : MonoBehaviour
    {
        private void Update()
        {
            if (!Input.GetKeyDown(KeyCode.Escape))
            {
                return;
            }
            var mainMenuUIFormManager = GameManagerEntry.GetManager<MainMenuUIFormManager>();
            var currentUIForm = mainMenuUIFormManager.GetCurrentUIForm();
            
            if (currentUIForm.FormName == MainMenuConsts.UIFormName.ChooseClass)
            {
                // The form named ChooseClass must be a UIFormChooseClass or this cast throws.
                var chooseClassUIForm = (UIFormChooseClass) currentUIForm;
                chooseClassUIForm.GoBack();
            }
            else if (currentUIForm.FormName == MainMenuConsts.UIFormName.Settings)
            {
                currentUIForm.Close();
            }
            else if (currentUIForm.FormName == MainMenuConsts.UIFormName.GameMode)
            {
                currentUIForm.Close();
            }
            else if (currentUIForm.FormName == MainMenuConsts.UIFormName.MainMenu)
            {
                mainMenuUIFormManager.OpenUIForm(MainMenuConsts.UIFormName.ConfirmQuit);
            }
            else if (currentUIForm.FormName == MainMenuConsts.UIFormName.ConfirmQuit)
            {
                currentUIForm.Close();
            }
            else if (currentUIForm.FormName == MainMenuConsts.UIFormName.StartTips)
            {
                currentUIForm.Close();
            }
            else if (currentUIForm.FormName == MainMenuConsts.UIFormName.SelectLanguage)
            {
                currentUIForm.Close();
            }
        }
    }
}
