using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.MainMenu
{
    /// <summary>
    /// Archive selection: shows the saved run, if any, and loads it when its slot is pressed. With
    /// no save the slot shows the empty-archive text and cannot be pressed.
    /// </summary>
    public class UIFormSelectArchive : MainMenuUIForm
    {
        public override string FormName { get; } = MainMenuConsts.UIFormName.SelectArchive;

        private Button _buttonArchive;
        private GameObject _archiveInfo;
        private TextMeshProUGUI _textArchiveNull;
        private Button _buttonBack;

        public override void Init()
        {
            _buttonArchive = transform.RecursiveFind("ButtonArchive").GetComponent<Button>();
            _archiveInfo = _buttonArchive.transform.RecursiveFind("ArchiveInfo").gameObject;
            _textArchiveNull = _buttonArchive.transform.RecursiveFind("TextNull").GetComponent<TextMeshProUGUI>();
            _buttonBack = transform.RecursiveFind("ButtonBack").GetComponent<Button>();

            _buttonArchive.onClick.AddListener(LoadArchive);
            _buttonBack.onClick.AddListener(Close);
        }

        protected override void OnEnter()
        {
            base.OnEnter();
            var mainMenu = MainMenuUIFormManager.GetUIForm(MainMenuConsts.UIFormName.MainMenu) as UIFormMainMenu;
            mainMenu.ShowButtons(false, true);
            MainMenuUIFormManager.ShowDarkEffect();
        }

        protected override void OnExit()
        {
            base.OnExit();
            MainMenuUIFormManager.HideDrakEffect();
            var mainMenu = MainMenuUIFormManager.GetUIForm(MainMenuConsts.UIFormName.MainMenu) as UIFormMainMenu;
            mainMenu.ShowButtons(true, true);
        }

        /// <summary>
        /// Runs after OnEnter and on Refresh, so the slot follows the save and the current
        /// language.
        /// </summary>
        protected override void OnRefresh()
        {
            var hasArchive = !SingletonBehaviour<GameFramework.LoadSave.LoadSave>.Instance.IfNewGame();

            _buttonArchive.interactable = hasArchive;
            _archiveInfo.SetActive(hasArchive);
            _textArchiveNull.gameObject.SetActive(!hasArchive);
            _textArchiveNull.text = ScriptLocalization.UI_Start_SelectArchive.Null;
        }

        /// <summary>
        /// Goes the main menu's continue way: this form is cleared, the Loading form opens and the
        /// Main scene loads.
        /// </summary>
        private void LoadArchive()
        {
            var mainMenu = MainMenuUIFormManager.GetUIForm(MainMenuConsts.UIFormName.MainMenu) as UIFormMainMenu;
            mainMenu.ContinueGame();
        }
    }
}
