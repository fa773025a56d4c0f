using DG.Tweening;
using TMPro;
using UnityEngine;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.UI.Widget
{
    /// <summary>
    /// Bar with a value out of a maximum, such as a role's hp. The fill is scaled along x and slides
    /// to a new value; the text shows "value/max" at once.
    /// </summary>
    public class CustomProgressBar : MonoBehaviour
    {
        /// <summary>
        /// Seconds the fill takes to reach a new value.
        /// </summary>
        private const float _FillDuration = 0.3f;

        private Transform _fill;
        private TextMeshProUGUI _text;

        private float _maxValue;
        private float _value;

        /// <summary>
        /// Fraction the fill shows now, which lags behind the value while it slides.
        /// </summary>
        private float _fillPercent;

        public float MaxValue
        {
            get { return _maxValue; }
            set
            {
                _maxValue = value;
                Refresh();
            }
        }

        public float Value
        {
            get { return _value; }
            set
            {
                _value = value;
                Refresh();
            }
        }

        private void Awake()
        {
            _fill = transform.RecursiveFind("Fill");
            _text = transform.RecursiveFind("Text").GetComponent<TextMeshProUGUI>();
            _fillPercent = _fill.localScale.x;
        }

        /// <summary>
        /// The fill is kept within 0 and 1, and is empty when the maximum is not positive.
        /// </summary>
        private float GetPercent()
        {
            return _maxValue > 0 ? Mathf.Clamp01(_value / _maxValue) : 0f;
        }

        private void Refresh()
        {
            _text.text = $"{Mathf.RoundToInt(_value)}/{Mathf.RoundToInt(_maxValue)}";

            // A newer value stops the running slide and continues from where the fill is.
            DOTween.Kill(_fill);
            DOTween.To(() => _fillPercent,
                percent =>
                {
                    _fillPercent = percent;
                    UpdateFill();
                },
                GetPercent(), _FillDuration).SetEase(Ease.OutCubic).SetId(_fill);
        }

        private void UpdateFill()
        {
            var scale = _fill.localScale;
            scale.x = _fillPercent;
            _fill.localScale = scale;
        }
    }
}
