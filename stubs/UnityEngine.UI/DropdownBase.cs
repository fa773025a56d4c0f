// Stand-in for what uGUI's Dropdown and TextMesh Pro's TMP_Dropdown share, written from the game's use: the options,
// the chosen one and its event, and the list that Show opens and Hide closes. Namespace Stubs: not a library type.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Stubs
{
    public abstract class DropdownBase<TOption> : Selectable where TOption : class
    {
        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }

        [SerializeField] private List<TOption> _options = new List<TOption>();
        [SerializeField] private int _value;
        [SerializeField] private string _caption = "";
        [SerializeField] private DropdownEvent _onValueChanged = new DropdownEvent();

        protected abstract string TextOf(TOption option);

        public List<TOption> options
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

        /// <summary>Opens the list: a "Dropdown List" child, made from the list's template (art, blank here).</summary>
        public void Show()
        {
            if (transform.FindExisting("Dropdown List") == null)
            {
                Engine.MakeBlankChild(transform, "Dropdown List");
            }
        }

        /// <summary>Closes the list: its "Dropdown List" is destroyed.</summary>
        public void Hide()
        {
            Transform list = transform.FindExisting("Dropdown List");
            if (list != null)
            {
                Destroy(list.gameObject);
            }
        }

        public void ClearOptions()
        {
            _options.Clear();
            _value = 0;
            RefreshShownValue();
        }

        /// <summary>Shows the chosen option's text (and image) in the caption.</summary>
        public void RefreshShownValue()
        {
            TOption shown = _value >= 0 && _value < _options.Count ? _options[_value] : null;
            _caption = shown != null ? TextOf(shown) ?? "" : "";
            ShowImage(shown);
        }

        protected virtual void ShowImage(TOption option)
        {
        }

        internal override string Description()
        {
            return $"value {_value} \"{_caption}\" of {_options.Count}";
        }
    }
}
