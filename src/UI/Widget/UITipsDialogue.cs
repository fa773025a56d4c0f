using System;
using DigitalRubyShared;
using TMPro;
using UnityEngine;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.UI.Widget
{
    /// <summary>
    /// Speech bubble of a role, used for monster lines and tutorial tips. A finished tap on it
    /// raises OnClick.
    /// </summary>
    public class UITipsDialogue : MonoBehaviour
    {
        private TextMeshProUGUI _textContent;
        private Animator _animator;

        /// <summary>
        /// True from AnimateHideDialogue until the bubble is hidden or shown again; a bubble shown
        /// again meanwhile stays visible when the hide clip ends.
        /// </summary>
        private bool _hiding;

        public Action OnClick;

        private void Awake()
        {
            _textContent = transform.RecursiveFind("Content").GetComponent<TextMeshProUGUI>();
            _animator = GetComponent<Animator>();
        }

        /// <summary>
        /// Showing restarts the Show clip; hiding is immediate.
        /// </summary>
        public void Show(bool visible)
        {
            _hiding = false;
            gameObject.SetActive(visible);
            if (visible)
            {
                _animator.Play("Show", -1, 0);
            }
        }

        public void SetContent(string content)
        {
            _textContent.text = content;
        }

        /// <summary>
        /// Plays Hide, deactivates the bubble and then calls endAction, which may be null. An
        /// already hidden bubble calls endAction at once and returns null.
        /// </summary>
        public Coroutine AnimateHideDialogue(Action endAction)
        {
            if (!gameObject.activeInHierarchy)
            {
                endAction?.Invoke();
                return null;
            }

            _hiding = true;
            return _animator.PlayAnimation("Hide", () =>
            {
                if (_hiding)
                {
                    Show(false);
                }

                endAction?.Invoke();
            });
        }

        public void OnTap(GestureRecognizer gesture)
        {
            if (gesture.State != GestureRecognizerState.Ended)
            {
                return;
            }

            OnClick?.Invoke();
        }
    }
}
