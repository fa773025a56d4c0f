// Stand-in for TextMesh Pro (TMPro), written from the game's use: UI texts that hold their string, a dropdown
// that holds its options and value and raises onValueChanged, and an input field that holds what was typed.
using System;
using System.Collections.Generic;
using Stubs;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>A text element: its string (nothing is laid out or drawn).</summary>
    public abstract class TMP_Text : MaskableGraphic, IDescribed
    {
        [SerializeField] private string _text = "";

        public string text
        {
            get { return _text; }
            set { _text = value; }
        }

        string IDescribed.Describe()
        {
            return $"text \"{_text?.Replace("\n", "\\n")}\"";
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TMP_Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            [SerializeField] private string _text;

            // For Unity's serialization (Instantiate's copy).
            private OptionData()
            {
            }

            public OptionData(string text)
            {
                _text = text;
            }

            internal string text
            {
                get { return _text; }
            }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }

        [SerializeField] private List<OptionData> _options = new List<OptionData>();
        [SerializeField] private int _value;
        [SerializeField] private string _caption = "";
        [SerializeField] private DropdownEvent _onValueChanged = new DropdownEvent();

        public List<OptionData> options
        {
            get { return _options; }
            set
            {
                _options = value;
                RefreshShownValue();
            }
        }

        public DropdownEvent onValueChanged
        {
            get { return _onValueChanged; }
        }

        /// <summary>The chosen option's index, clamped to the options; raises onValueChanged when it changes.
        /// With no options it does not change.</summary>
        public int value
        {
            get { return _value; }
            set
            {
                if (value == _value || _options.Count == 0)
                {
                    return;
                }
                _value = Mathf.Clamp(value, 0, _options.Count - 1);
                RefreshShownValue();
                _onValueChanged.Invoke(_value);
            }
        }

        /// <summary>Shows the chosen option's text in the caption.</summary>
        public void RefreshShownValue()
        {
            _caption = _value >= 0 && _value < _options.Count ? _options[_value].text ?? "" : "";
        }

        internal override string Description()
        {
            return $"value {_value} \"{_caption}\" of {_options.Count}";
        }
    }

    /// <summary>A text box: holds what the person typed.</summary>
    public class TMP_InputField : Selectable
    {
        [SerializeField] private string _text = "";

        public string text
        {
            get { return _text; }
            set { _text = value ?? ""; }
        }

        internal override string Description()
        {
            return $"text \"{_text?.Replace("\n", "\\n")}\"";
        }
    }
}
