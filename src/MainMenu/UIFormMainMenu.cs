/*
 * Main menu form that opens the other menu forms as its children and reflects saved state: the
 * user name, the saved game mode and whether Continue is available. Most navigation methods play a
 * menu animation, clear existing child forms only when the target is not already one of them, then
 * open the target through MainMenuUIFormManager. On entering, it shows the version text and fades
 * an opaque block image out while an external UI root plays its animation. Hide and Show switch
 * that external root together with the form, and other forms call ShowButtons and RefreshUserName
 * to change what it shows.
 */
using DG.Tweening;
using I2.Loc;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.IAP;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Load;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.MainMenu
{
    public class UIFormMainMenu : MainMenuUIForm
    {
        /// <summary>
        /// Kept in step with the form's visibility by Hide and Show.
        /// </summary>
        [SerializeField] private GameObject _externalUIRoot;
        [SerializeField] private TextMeshProUGUI _textVersion;
        [SerializeField] private Animator _animator;
        [SerializeField] private TextMeshProUGUI _textUserName;

        [SerializeField] private Image _imageBlock;

        [SerializeField] private Animator _animatorSwitchPage;
        [SerializeField] private Animator _animatorMainPanel;

        [SerializeField] private Button _btnSelectLanguage;

        private Button _buttonContinue;
        private Button _buttonGameMode;
        private Button[] _allButtons;

        private Image _imageLogo;

        private string _formName = MainMenuConsts.UIFormName.MainMenu;

        public override string FormName => _formName;

        private void Awake()
        {
            _buttonContinue = transform.RecursiveFind("ButtonContinue").GetComponent<Button>();
            _buttonGameMode = transform.RecursiveFind("Buttonmode").GetComponent<Button>();
            _imageLogo = transform.RecursiveFind("Logo").GetComponent<Image>();

            // Collected once; GetComponentsInChildren skips inactive objects, so ShowButtons only
            // toggles buttons that were active at this point.
            _allButtons = GetComponentsInChildren<Button>();

            _btnSelectLanguage.onClick.AddListener(OpenSelectLanguagePage);
        }

        private void OpenSelectLanguagePage()
        {
            MainMenuUIFormManager.OpenUIForm(MainMenuConsts.UIFormName.SelectLanguage, false);
        }

        protected override void OnEnter()
        {
            base.OnEnter();
            Debug.Log("MainMenu Enter");

            // Needs a TextAsset named Version under a Resources folder; its text is shown as it
            // is.
            var versionFile = Resources.Load<TextAsset>("Version");
            _textVersion.text = versionFile.text;

            // The block starts fully opaque. On the next frame the external root plays Enter while
            // the block fades to transparent over 0.75 seconds and is then deactivated.
            _imageBlock.gameObject.SetActive(true);
            var blockColor = _imageBlock.color;
            blockColor.a = 1;
            _imageBlock.color = blockColor;
            Observable.NextFrame().Subscribe(_ =>
            {
                _externalUIRoot.GetComponent<Animator>().Play("Enter");
                var endColor = _imageBlock.color;
                endColor.a = 0;
                DOTween.To(() => _imageBlock.color,
                        (Color color) => { _imageBlock.color = color; },
                        endColor, 0.75f)
                    .OnComplete(
                        () => { _imageBlock.gameObject.SetActive(false); });
            });
        }

        protected override void OnRefresh()
        {
            RefreshUserName();
            RefreshGameMode();

            // Continue is disabled while LoadSave reports a new game.
            _buttonContinue.interactable =
                !SingletonBehaviour<GameFramework.LoadSave.LoadSave>.Instance.IfNewGame();
        }

        /// <summary>
        /// Unlike the other navigation methods, this one always clears child forms before opening
        /// ChooseClass.
        /// </summary>
        public void StartNewGame()
        {
            _animatorMainPanel.Play("Hide");
            _animatorSwitchPage.Play("ToChooseClass");
            MainMenuUIFormManager.CleanChildUIForm(this);
            MainMenuUIFormManager.OpenUIForm(MainMenuConsts.UIFormName.ChooseClass, false);
        }

        public void OpenSelectArchiveUI()
        {
            PlayAnimation("MainMenuStart");

            // Clearing only when SelectArchive is not already a child keeps an open instance
            // instead of rebuilding it; OpenSettingsUI, ShowGameMode and OpenUIForm follow the
            // same pattern.
            if (!MainMenuUIFormManager.ContainUIForm(MainMenuConsts.UIFormName.SelectArchive))
            {
                MainMenuUIFormManager.CleanChildUIForm(this);
            }

            MainMenuUIFormManager.OpenUIForm(MainMenuConsts.UIFormName.SelectArchive, false);
        }

        public void OpenSettingsUI()
        {
            PlayAnimation("MainMenuSettings");

            if (!MainMenuUIFormManager.ContainUIForm(MainMenuConsts.UIFormName.Settings))
            {
                MainMenuUIFormManager.CleanChildUIForm(this);
            }

            MainMenuUIFormManager.OpenUIForm(MainMenuConsts.UIFormName.Settings, false);
        }

        public void QuitGame()
        {
            // The confirmation form opens only after the quit animation reports completion.
            PlayAnimation("MainMenuQuit", OpenConfirmQuit);
        }

        private void OpenConfirmQuit()
        {
            MainMenuUIFormManager.OpenUIForm(MainMenuConsts.UIFormName.ConfirmQuit, false);
        }

        /// <summary>
        /// Layer -1 and time 0 restart the named state from its beginning.
        /// </summary>
        private void PlayAnimation(string animationName)
        {
            _animator.Play(animationName, -1, 0f);
        }

        private void PlayAnimation(string animationName, AnimationHelper.OnAnimationComplete onComplete)
        {
            _animator.PlayAnimation(animationName, onComplete);
        }

        /// <summary>
        /// The activeSelf checks skip redundant SetActive calls on the external root.
        /// </summary>
        public override void Hide(bool force = false)
        {
            base.Hide(force);
            if (_externalUIRoot.activeSelf)
            {
                _externalUIRoot.SetActive(false);
            }
        }

        public override void Show()
        {
            base.Show();
            if (!_externalUIRoot.activeSelf)
            {
                _externalUIRoot.SetActive(true);
            }
        }

        public void RefreshUserName()
        {
            // Reads the key that UIFormInputName writes.
            _textUserName.text = PlayerPrefs.GetString("UserName");
        }

        /// <summary>
        /// Opens the loading form as a child, then loads the Main scene through LoadManager.
        /// </summary>
        public void ContinueGame()
        {
            OpenUIForm(MainMenuConsts.UIFormName.Loading);
            SingletonBehaviour<LoadManager>.Instance.Load("Main");
        }

        /// <summary>
        /// With includeLogo false, the logo keeps its current state.
        /// </summary>
        public void ShowButtons(bool visible, bool includeLogo = true)
        {
            foreach (var button in _allButtons)
            {
                button.gameObject.SetActive(visible);
            }

            if (includeLogo)
            {
                _imageLogo.gameObject.SetActive(visible);
            }
        }

        public void ShowStartTips()
        {
            MainMenuUIFormManager.CleanChildUIForm(this);
            MainMenuUIFormManager.OpenUIForm(MainMenuConsts.UIFormName.StartTips, false);
        }

        /// <summary>
        /// Shows the wait-login form before starting purchasing setup on IAPManager.
        /// </summary>
        public void StartLogin()
        {
            MainMenuUIFormManager.CleanChildUIForm(this);
            MainMenuUIFormManager.OpenUIForm(MainMenuConsts.UIFormName.WaitLogin, false);
            
            SingletonBehaviour<IAPManager>.Instance.InitializePurchasing();
        }

        public void ShowGameMode()
        {
            PlayAnimation("MainMenuMode");

            if (!MainMenuUIFormManager.ContainUIForm(MainMenuConsts.UIFormName.GameMode))
            {
                MainMenuUIFormManager.CleanChildUIForm(this);
            }

            MainMenuUIFormManager.OpenUIForm(MainMenuConsts.UIFormName.GameMode, false);
        }

        public void RefreshGameMode()
        {
            var buttonText = _buttonGameMode.GetComponentInChildren<TextMeshProUGUI>();

            // The label follows the saved mode, and Hard appends the saved level, so level 3 shows
            // the Hard label followed by " 3". An unknown mode number throws.
            switch ((Map.Mode)SingletonBehaviour<GameFramework.LoadSave.LoadSave>.Instance.ReadMode())
            {
                case Map.Mode.Simple:
                    buttonText.text = ScriptLocalization.UI_Start_GameMode.Mode_Easy;
                    break;
                case Map.Mode.Hard:
                    buttonText.text = ScriptLocalization.UI_Start_GameMode.Mode_Hard + " " +
                                      SingletonBehaviour<GameFramework.LoadSave.LoadSave>.Instance.LoadUnlock()
                                          .HardLevel;
                    break;
                case Map.Mode.Endless:
                    buttonText.text = ScriptLocalization.UI_Start_GameMode.Mode_Infinite;
                    break;
                default:
                    throw new System.IndexOutOfRangeException();
            }
        }

        public void ShowStatistics()
        {
            PlayAnimation("MainMenuStatistics");
            OpenUIForm(MainMenuConsts.UIFormName.Statistics);
        }

        /// <summary>
        /// Opens uiForm as a child form, clearing the other children first unless uiForm is already
        /// among them.
        /// </summary>
        private void OpenUIForm(string uiForm)
        {
            if (!MainMenuUIFormManager.ContainUIForm(uiForm))
            {
                MainMenuUIFormManager.CleanChildUIForm(this);
            }

            MainMenuUIFormManager.OpenUIForm(uiForm, false);
        }

        public void ShowLogo(bool visible)
        {
            _imageLogo.gameObject.SetActive(visible);
        }
    }
}
