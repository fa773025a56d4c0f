using System;
using DigitalRubyShared;
using UnityEngine;
using UnityEngine.EventSystems;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.UI.Widget
{
    /// <summary>
    /// Battle button that lights up while the pointer is over it. A finished tap raises OnClick
    /// when the button is interactable; the highlight shows only while EnableHighLight is set.
    /// </summary>
    public class UIHighLightButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        private GameObject _highlight;
        private Animator _animator;

        public Action OnClick;

        public bool Interactable { get; set; }

        public bool EnableHighLight { get; set; }

        private void Awake()
        {
            _highlight = transform.RecursiveFind("HighLight").gameObject;
            _animator = GetComponent<Animator>();
        }

        /// <summary>
        /// Turning the highlight on is ignored while EnableHighLight is off; turning it off always
        /// works. SetActive runs only on an actual change.
        /// </summary>
        public void HighLight(bool enable)
        {
            if (enable && !EnableHighLight)
            {
                return;
            }

            if (_highlight.activeSelf ^ enable)
            {
                _highlight.SetActive(enable);
            }
        }

        public void PlayAnimation(string animationName)
        {
            _animator.Play(animationName);
        }

        public bool IsVisible()
        {
            return gameObject.activeSelf;
        }

        public void OnTap(GestureRecognizer gesture)
        {
            // Only a finished tap counts.
            if (gesture.State != GestureRecognizerState.Ended)
            {
                return;
            }

            if (!Interactable || OnClick == null)
            {
                return;
            }

            OnClick();
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            HighLight(true);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            HighLight(false);
        }
    }
}
