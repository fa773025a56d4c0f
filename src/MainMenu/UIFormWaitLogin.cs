/*
 * Shows a waiting message while IAPManager finishes initialising and reports the outcome. OnEnter
 * hands IAPManager this form's success and failure handlers and OnExit clears them, so results
 * reach it only while it is open. A result shows its message, then one second later closes the
 * form and fires OnLoginFinish; the stop button does the same at once. OnLoginFinish is reset to
 * null after it fires, so a caller must set it again before each wait.
 */
using I2.Loc;
using System;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using RensaNix.SyreTia.GameFramework.IAP;
using RensaNix.SyreTia.GameFramework.Template;

namespace RensaNix.SyreTia.MainMenu
{
    public class UIFormWaitLogin : MainMenuUIForm
    {
        public override string FormName { get; } = MainMenuConsts.UIFormName.WaitLogin;

        [SerializeField] private TextMeshProUGUI _textLoginInfo;
        [SerializeField] private Button _buttonStop;

        /// <summary>
        /// Set by the caller before the form opens; after one finish it is null, so any later
        /// finish in the same wait has nothing to call.
        /// </summary>
        public Action OnLoginFinish;

        public override void Init()
        {
            _buttonStop.onClick.AddListener(StopWait);
        }

        protected override void OnEnter()
        {
            var mainMenuForm = (UIFormMainMenu)MainMenuUIFormManager.GetUIForm(MainMenuConsts.UIFormName.MainMenu);
            mainMenuForm.ShowButtons(false, false);
            _buttonStop.gameObject.SetActive(true);

            _textLoginInfo.text = ScriptLocalization.UI_WaitLogin.Logining;

            IAPManager.Instance.OnInitSucc = OnLoginSuccess;
            IAPManager.Instance.OnInitFail = OnLoginFail;
        }

        protected override void OnExit()
        {
            var mainMenuForm = (UIFormMainMenu)MainMenuUIFormManager.GetUIForm(MainMenuConsts.UIFormName.MainMenu);
            mainMenuForm.ShowButtons(true, false);

            IAPManager.Instance.OnInitSucc = null;
            IAPManager.Instance.OnInitFail = null;
        }

        public void OnLoginSuccess()
        {
            _buttonStop.gameObject.SetActive(false);
            _textLoginInfo.text = ScriptLocalization.UI_WaitLogin.LoginSuccess;

            // The one-second delay keeps the result message on screen before the form closes.
            Observable.Timer(TimeSpan.FromSeconds(1)).Subscribe(_ =>
            {
                Close();
                HandleLoginFinish();
            });
        }

        public void OnLoginFail()
        {
            _buttonStop.gameObject.SetActive(false);
            _textLoginInfo.text = ScriptLocalization.UI_WaitLogin.LoginFail;

            Observable.Timer(TimeSpan.FromSeconds(1)).Subscribe(_ =>
            {
                Close();
                HandleLoginFinish();
            });
        }

        private void StopWait()
        {
            Close();
            HandleLoginFinish();
        }

        private void HandleLoginFinish()
        {
            // Close runs before this call in every path; the null check covers a caller that never
            // set a callback.
            OnLoginFinish?.Invoke();
            OnLoginFinish = null;
        }
    }
}
