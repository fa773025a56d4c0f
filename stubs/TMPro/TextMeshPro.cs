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

    public class TMP_Dropdown : DropdownBase<TMP_Dropdown.OptionData>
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

        protected override string TextOf(OptionData option)
        {
            return option.text;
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
