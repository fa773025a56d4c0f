/*
 * A quit confirmation form. While it is open, the main menu buttons are changed with
 * ShowButtons(false, true), and they are restored with ShowButtons(true, true) on exit. Yes quits
 * the application and No closes the form.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RensaNix.SyreTia.MainMenu
{
    public class UIFormConfirmQuit : MainMenuUIForm
    {
        #region CONSTS
        public override string FormName => MainMenuConsts.UIFormName.ConfirmQuit;
        #endregion

        #region MEMBERS
        [SerializeField] Button _btnYes;
        [SerializeField] Button _btnNo;
        #endregion

        #region UIFORM_BASIC_METHOD
        /// <summary>
        /// Each call adds the listeners again, so Init should run once, as it does through
        /// InitAllUIForm.
        /// </summary>
        public override void Init()
        {
            _btnYes.onClick.AddListener(Quit);
            _btnNo.onClick.AddListener(Close);
        }

        protected override void OnEnter()
        {
            UIFormMainMenu mainMenu = MainMenuUIFormManager.GetUIForm(MainMenuConsts.UIFormName.MainMenu) as UIFormMainMenu;
            mainMenu.ShowButtons(false, true);
        }

        protected override void OnExit()
        {
            UIFormMainMenu mainMenu = MainMenuUIFormManager.GetUIForm(MainMenuConsts.UIFormName.MainMenu) as UIFormMainMenu;
            mainMenu.ShowButtons(true, true);
        }
        #endregion

        #region CLASS_METHOD
        private void Quit()
        {
            // Application.Quit has no effect inside the Unity Editor.
            Application.Quit();
        }
        #endregion

    }
}
