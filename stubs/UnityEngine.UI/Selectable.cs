// Stand-in for UnityEngine.UI's Selectable and Button, written from the game's use: whether a control can be
// used, and the button's click event, raised by a click only while the button is active and interactable.
using System;
using System.Linq;
using Stubs;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>A control the person can use while it is interactable.</summary>
    public class Selectable : UIBehaviour, IDescribed
    {
        [SerializeField] private bool _interactable = true;

        /// <summary>A control made not interactable loses the selection, as in Unity.</summary>
        public bool interactable
        {
            get { return _interactable; }
            set
            {
                _interactable = value;
                EventSystem system = EventSystem.current;
                if (!value && system != null && system.currentSelectedGameObject == gameObject)
                {
                    system.currentSelectedGameObject = null;
                }
            }
        }

        /// <summary>Whether the person can use it now: active, enabled and interactable.</summary>
        internal bool Usable
        {
            get { return isActiveAndEnabled && _interactable; }
        }

        /// <summary>What the player's dump shows: the control's value, then whether it can't be used.</summary>
        internal virtual string Description()
        {
            return "";
        }

        string IDescribed.Describe()
        {
            return string.Join(", ", new[] {Description(), _interactable ? "" : "interactable=false"}.Where(s => s.Length > 0));
        }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] private ButtonClickedEvent _onClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return _onClick; }
        }

        /// <summary>A click: raises onClick only while the button is active and interactable.</summary>
        internal void Press()
        {
            if (Usable)
            {
                _onClick.Invoke();
            }
        }
    }
}
