// Stand-in for UnityEngine.UI's Toggle, Slider and Dropdown, written from the game's use: each holds its value
// and raises onValueChanged when the value changes, as Unity does.
using System;
using Stubs;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField] private bool _isOn;
        [SerializeField] private ToggleEvent _onValueChanged = new ToggleEvent();

        public ToggleEvent onValueChanged
        {
            get { return _onValueChanged; }
        }

        /// <summary>Raises onValueChanged when the value changes.</summary>
        public bool isOn
        {
            get { return _isOn; }
            // Unity's Toggle also tells its ToggleGroup when it is switched on, which turns the
            // group's other toggles off; this stub has no group, so no other toggle changes.
            set
            {
                if (_isOn == value)
                {
                    return;
                }
                _isOn = value;
                _onValueChanged.Invoke(value);
            }
        }

        internal override string Description()
        {
            return _isOn ? "isOn" : "isOn=false";
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField] private float _minValue;
        [SerializeField] private float _maxValue = 1f;
        [SerializeField] private float _value;
        [SerializeField] private SliderEvent _onValueChanged = new SliderEvent();

        public SliderEvent onValueChanged
        {
            get { return _onValueChanged; }
        }

        /// <summary>Clamped to the slider's range; raises onValueChanged when it changes.</summary>
        public float value
        {
            get { return _value; }
            set
            {
                float clamped = Mathf.Clamp(value, _minValue, _maxValue);
                if (_value == clamped)
                {
                    return;
                }
                _value = clamped;
                _onValueChanged.Invoke(clamped);
            }
        }

        /// <summary>A new maximum clamps the value again, raising onValueChanged if that moves it.</summary>
        public float maxValue
        {
            get { return _maxValue; }
            set
            {
                if (_maxValue == value)
                {
                    return;
                }
                _maxValue = value;
                this.value = _value;
            }
        }

        internal override string Description()
        {
            return FormattableString.Invariant($"value {_value} of {_minValue}..{_maxValue}");
        }
    }

    public class Dropdown : DropdownBase<Dropdown.OptionData>
    {
        [Serializable]
        public class OptionData
        {
            [SerializeField] private string _text;
            [SerializeField] private Sprite _image;

            public string text
            {
                get { return _text; }
                set { _text = value; }
            }

            public Sprite image
            {
                get { return _image; }
                set { _image = value; }
            }
        }

        /// <summary>Shows the chosen option's image (set in the scene).</summary>
        public Image captionImage;

        protected override string TextOf(OptionData option)
        {
            return option.text;
        }

        protected override void ShowImage(OptionData option)
        {
            if (captionImage != null)
            {
                // Unity's Dropdown also enables the caption image only when the chosen option has
                // a sprite; this stub sets the sprite alone and leaves the image enabled or
                // disabled as it was.
                captionImage.sprite = option?.image;
            }
        }
    }
}
