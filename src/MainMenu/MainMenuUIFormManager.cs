/*
 * Manages the main menu's forms as a navigation stack and fades a shared dark overlay. Every form
 * is listed in the serialized _uiForms. OpenUIForm pushes a form and shows it, optionally hiding
 * the form beneath it, while CloseUIForm and CleanChildUIForm pop back down and re-show or hide
 * forms. Overlay requests go through a throttled subject created in Awake, so a burst of Show/Hide
 * calls collapses into one DOTween alpha fade that starts only after the calls pause.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

namespace RensaNix.SyreTia.MainMenu
{
    public class MainMenuUIFormManager : GameFramework.Base.GameManagerComponent
    {
        #region CONSTANTS

        /// <summary>
        /// Seconds for the overlay fade back to its starting alpha; passed to DOTween as the
        /// duration.
        /// </summary>
        protected const float _CameraAnimationFadeIn = 1f;

        /// <summary>
        /// Seconds for the overlay fade to alpha 0.
        /// </summary>
        protected const float _CameraAnimationFadeOut = 1f;
        #endregion

        #region MEMBERS

        /// <summary>
        /// Forms currently open, with the visible one on top. A form appears at most once because
        /// OpenUIForm skips forms already on the stack.
        /// </summary>
        Stack<MainMenuUIForm> _uiStack = new Stack<MainMenuUIForm>();

        [SerializeField] List<MainMenuUIForm> _uiForms;
        [SerializeField] Image _imageDarkEffect;

        /// <summary>
        /// Overlay alpha captured in Start; it is the target alpha when the overlay is shown again.
        /// </summary>
        float _brightnessStart;

        enum DarkEffectCommand
        {
            Show,
            Hide,
        }

        /// <summary>
        /// Carries overlay requests from the public Show/Hide methods to the throttled subscription
        /// set up in Awake.
        /// </summary>
        Subject<DarkEffectCommand> _darkEffectSubject;

        #endregion

        #region MONO_BEHAVIOUR_METHOD
        protected override void Awake()
        {
            base.Awake();

            _darkEffectSubject = new Subject<DarkEffectCommand>();

            // Throttle passes on a command only after 0.1 s with no newer one, and passes only the
            // latest. For example, Show then Hide within 0.1 s runs just the hide fade.
            _darkEffectSubject
                .Throttle(TimeSpan.FromSeconds(0.1f))
                .Subscribe((DarkEffectCommand command) =>
                {
                    switch (command)
                    {
                        case DarkEffectCommand.Show:
                            ExecuteShowDarkEffect();
                            break;
                        case DarkEffectCommand.Hide:
                            ExecuteHideDrakEffect();
                            break;
                        default:
                            break;
                    }
                });
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Releases the subject created in Awake, so this relies on Awake having run first.
            _darkEffectSubject.Dispose();
        }

        // Use this for initialization
        void Start()
        {
            // Start runs after Awake, so the overlay's alpha as set up in the scene becomes the
            // fade-in target.
            _brightnessStart = _imageDarkEffect.color.a;
        }
        #endregion

        #region PUBLIC_METHOD
        /// <summary>
        /// Inits each registered form, then hides it with Hide(true); the stack is left untouched.
        /// </summary>
        public void InitAllUIForm()
        {
            foreach (var form in _uiForms)
            {
                form.Init();
                form.Hide(true);
            }
        }

        public bool ContainUIForm(string uiFormName)
        {
            // GetUIForm uses Single, so an unknown or duplicated name throws here rather than
            // returning false.
            return _uiStack.Contains(GetUIForm(uiFormName));
        }

        public void OpenUIForm(string uiFormName, bool hideCurrentUI = false)
        {
            Debug.Log("OpenUIForm:" + uiFormName);

            // Looks up the name with FirstOrDefault, so an unknown name logs an error and returns
            // instead of throwing. If names repeat, the first match wins.
            var targetUIForm = _uiForms.FirstOrDefault(uiForm => uiForm.FormName.Equals(uiFormName));
            if (targetUIForm == null)
            {
                Debug.LogError("Can not find " + uiFormName);
                return;
            }

            if (_uiStack.Count > 0)
            {
                // Only hides the current top form. It stays on the stack, and CloseUIForm later
                // shows it again.
                if (hideCurrentUI)
                {
                    //隐藏当前界面
                    var curUIForm = _uiStack.Peek();
                    curUIForm.Hide();
                }
            }

            // A form already on the stack is neither pushed again nor shown, even when
            // hideCurrentUI has just hidden the top form.
            if (_uiStack.Contains(targetUIForm) == false)
            {
                _uiStack.Push(targetUIForm);

                //显示打开界面
                targetUIForm.Show();
            }
        }

        public MainMenuUIForm GetCurrentUIForm()
        {
            // Stack.Peek throws InvalidOperationException when no form is open.
            return _uiStack.Peek();
        }

        /// <summary>
        /// 关闭当前界面. 有父界面则显示, 没有则不处理
        /// </summary>
        public void CloseUIForm()
        {
            // An empty stack does nothing. Otherwise the top form is hidden and popped, and the
            // new top form, if any, is shown again.
            if (_uiStack.Count > 0)
            {
                var curUIForm = _uiStack.Peek();
                curUIForm.Hide();

                _uiStack.Pop();

                if (_uiStack.Count > 0)
                {
                    _uiStack.Peek().Show();
                }
            }
        }

        public MainMenuUIForm GetUIForm(string uiFormName)
        {
            return _uiForms.Single(uiForm => uiForm.FormName == uiFormName);
        }

        public void CleanChildUIForm(MainMenuUIForm uiForm)
        {
            // Pops and hides every form above uiForm, leaving it on top. If uiForm is not on the
            // stack, the whole stack is emptied.
            while (_uiStack.Count > 0 && _uiStack.Peek() != uiForm)
            {
                _uiStack.Pop().Hide(false);
            }
        }

        public void ShowDarkEffect()
        {
            // Queues the request; the fade itself starts from the throttled subscription at least
            // 0.1 s later.
            _darkEffectSubject.OnNext(DarkEffectCommand.Show);
        }
        private void ExecuteShowDarkEffect()
        {
            float brightness = _imageDarkEffect.color.a;
            // Skips the tween when the alpha already approximately equals the starting value.
            if (Mathf.Approximately(brightness, _brightnessStart) == false)
            {
                // Both ids are killed so that a running fade in either direction cannot keep
                // writing alpha alongside the new one.
                DOTween.Kill("FadeOut");
                DOTween.Kill("FadeIn");

                // Tweens only the alpha channel, reading the colour on each step so the other
                // channels stay as they are.
                DOTween.To(() => _imageDarkEffect.color.a, value =>
                {
                    var color = _imageDarkEffect.color;
                    color.a = value;
                    _imageDarkEffect.color = color;
                }, _brightnessStart, _CameraAnimationFadeIn).SetId("FadeIn");
            }
        }

        public void HideDrakEffect()
        {
            _darkEffectSubject.OnNext(DarkEffectCommand.Hide);
        }

        private void ExecuteHideDrakEffect()
        {
            float brightness = _imageDarkEffect.color.a;
            // Skips the tween when the overlay is already approximately fully transparent.
            if (Mathf.Approximately(brightness, 0f) == false)
            {
                DOTween.Kill("FadeOut");
                DOTween.Kill("FadeIn");

                // Same alpha-only tween, but towards 0, tagged FadeOut so that the next show or
                // hide can kill it.
                DOTween.To(() => _imageDarkEffect.color.a, value =>
                {
                    var color = _imageDarkEffect.color;
                    color.a = value;
                    _imageDarkEffect.color = color;
                }, 0f, _CameraAnimationFadeOut).SetId("FadeOut");

                #endregion
            }
        }
    }
}
