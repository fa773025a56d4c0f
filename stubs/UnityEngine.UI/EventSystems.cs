// Stand-in for UnityEngine.EventSystems, written from the game's use: the EventSystem that knows the selected
// object and whether the pointer is over UI, the base of UI components, and the pointer enter/exit handlers.
using System.Collections.Generic;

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
