// Stand-in for UnityEngine.EventSystems, written from the game's use: the EventSystem that knows the selected
// object and whether the pointer is over UI, the base of UI components, the pointer enter/exit handlers, and the
// EventTrigger that sends a pointer-enter to its PointerEnter entries.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    /// <summary>The base of every UI component.</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public enum EventTriggerType
    {
        PointerEnter = 0,
    }

    /// <summary>Sends the pointer's events to the entries set in the inspector for them.</summary>
    public class EventTrigger : MonoBehaviour, IPointerEnterHandler
    {
        [Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerEnter;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        public void OnPointerEnter(PointerEventData eventData)
        {
            foreach (Entry entry in triggers)
            {
                if (entry.eventID == EventTriggerType.PointerEnter)
                {
                    entry.callback.Invoke(eventData);
                }
            }
        }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }
    }

    /// <summary>
    /// Holds the selected object and the pointer's state. The first enabled one is current, as in Unity.
    /// The person's clicks and taps reach it through Stubs.Pointer.
    /// </summary>
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> Systems = new List<EventSystem>();

        // The last frame in which the pointer was over a UI object (pressed on it by the person).
        internal int pointerOverFrame = -1;

        public static EventSystem current
        {
            get { return Systems.Count > 0 ? Systems[0] : null; }
        }

        public GameObject currentSelectedGameObject { get; internal set; }

        /// <summary>True while the person's pointer is on a UI object: the frame of a click or tap on one.</summary>
        public bool IsPointerOverGameObject()
        {
            return pointerOverFrame >= 0 && Time.frameCount <= pointerOverFrame;
        }

        private void OnEnable()
        {
            Systems.Add(this);
        }

        private void OnDisable()
        {
            Systems.Remove(this);
        }
    }
}
