using DG.Tweening;
using TMPro;
using UnityEngine;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.UI
{
    /// <summary>
    /// Total point of a role's site dice. The number can be set at once or counted up to a new
    /// value, and a highlight marks the total while it is being settled.
    /// </summary>
    public class UITotalPointText : UIBaseTips
    {
        /// <summary>
        /// Seconds the count takes to reach a new total.
        /// </summary>
        private const float _AnimateDuration = 0.5f;

        private TextMeshProUGUI _text;
        private Animator _animator;
        private GameObject _highlight;
        private Animator _highlightAnimator;

        /// <summary>
        /// Number currently shown, where the next count starts from.
        /// </summary>
        private int _currentValue;

        /// <summary>
        /// Requested highlight state. A hide animation that ends after the highlight was asked for
        /// again leaves it on.
        /// </summary>
        private bool _highlightVisible;

        public Transform Root => transform;

        private void Awake()
        {
            _text = transform.RecursiveFind("TotalPoint").GetComponent<TextMeshProUGUI>();
            _animator = GetComponent<Animator>();
            _highlight = transform.RecursiveFind("HighLight").gameObject;
            _highlightAnimator = _highlight.GetComponent<Animator>();
            _highlightVisible = _highlight.activeSelf;
        }

        protected override string[] GetTipsInfos()
        {
            return new[] { I2.Loc.ScriptLocalization.CodeText_BattleTips.TotalPoint_Desc };
        }

        /// <summary>
        /// Stops a running count. A text that is a whole number also becomes the start of the next
        /// count.
        /// </summary>
        public void SetText(string text)
        {
            DOTween.Kill(_text);
            _text.text = text;
            if (int.TryParse(text, out var value))
            {
                _currentValue = value;
            }
        }

        /// <summary>
        /// Counts from the shown number to value. A newer call stops the running count and starts
        /// from the number it had reached.
        /// </summary>
        public void AnimateIntText(int value)
        {
            DOTween.Kill(_text);
            var tmpValue = _currentValue;
            DOTween.To(() => tmpValue,
                point =>
                {
                    tmpValue = point;
                    _currentValue = tmpValue;
                    _text.text = tmpValue.ToString();
                },
                value, _AnimateDuration).SetEase(Ease.OutCubic).SetId(_text);
        }

        public Coroutine PlayAnimation(string animationName)
        {
            return _animator.PlayAnimation(animationName);
        }

        /// <summary>
        /// Showing is immediate; hiding plays Hide on the highlight and deactivates it when the clip
        /// ends. A request that matches the current state does nothing.
        /// </summary>
        public void Highlight(bool visible)
        {
            if (_highlightVisible == visible)
            {
                return;
            }

            _highlightVisible = visible;
            if (visible)
            {
                _highlight.SetActive(true);
            }
            else
            {
                _highlightAnimator.PlayAnimation("Hide", () =>
                {
                    if (!_highlightVisible)
                    {
                        _highlight.SetActive(false);
                    }
                });
            }
        }

        /// <summary>
        /// Sets the highlight at once, without the hide animation.
        /// </summary>
        public void ForceHighlight(bool visible)
        {
            _highlightVisible = visible;
            _highlight.SetActive(visible);
        }
    }
}
