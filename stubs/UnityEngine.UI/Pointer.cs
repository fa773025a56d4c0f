// Stand-in for the person's pointer on Unity's UI (the EventSystem's input module), written from the game's use:
// pressing on an object selects its control and sends pointer enter/exit; a click reaches an active,
// interactable Button that is shown (not under a canvas whose camera is off). Namespace Stubs: for the player's
// commands and tests.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Stubs
{
    public static class Pointer
    {
        /// <summary>Clicks a Button; null when done, else why nothing happened.</summary>
        public static string Click(GameObject go)
        {
            return Use<Button>(go, button => button.Press());
        }

        /// <summary>Uses the control of type T on the object as a person would: presses it, acts if the control is
        /// enabled and interactable, and lifts. Null when done, else why nothing happened.</summary>
        public static string Use<T>(GameObject go, Action<T> act) where T : Selectable
        {
            T control = go.GetComponents<T>().FirstOrDefault();
            if (control == null)
            {
                return $"{go.name} has no {typeof(T).Name}";
            }
            string unseen = Unseen(go);
            if (unseen != null)
            {
                return unseen;
            }
            Press(go);
            string why = !control.enabled ? "is disabled" : !control.interactable ? "is not interactable" : null;
            if (why == null)
            {
                Safely(() => act(control));
            }
            Release(go);
            return why == null ? null : $"{go.name} {why}";
        }

        /// <summary>Why the object can't be reached: it is not active, or a canvas above it whose camera (Screen Space -
        /// Camera) is off is neither drawn nor raycast. Null when nothing hides it.</summary>
        internal static string Unseen(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return $"{go.name} is not active";
            }
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                foreach (Canvas canvas in t.gameObject.GetComponents<Canvas>())
                {
                    if (canvas.worldCamera != null && !canvas.worldCamera.isActiveAndEnabled)
                    {
                        return $"{go.name} is under canvas {canvas.name}, whose camera {canvas.worldCamera.name} is off";
                    }
                }
            }
            return null;
        }

        /// <summary>A finger down on the object: on a UI object (a Graphic, or under a Canvas) the pointer is over UI
        /// for the coming frame, the control under it (if usable) becomes the selected object, and pointer-enter
        /// handlers on it and its parents are told.</summary>
        public static void Press(GameObject go)
        {
            EventSystem system = EventSystem.current;
            if (system != null)
            {
                if (go.GetComponents<Graphic>().Length > 0 || go.GetComponentInParent<Canvas>() != null)
                {
                    system.pointerOverFrame = Time.frameCount + 1;
                }
                Selectable selectable = go.GetComponentInParent<Selectable>();
                system.currentSelectedGameObject = selectable != null && selectable.Usable ? selectable.gameObject : null;
            }
            var data = new PointerEventData(system);
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                foreach (IPointerEnterHandler handler in t.gameObject.GetComponents<IPointerEnterHandler>())
                {
                    Safely(() => handler.OnPointerEnter(data));
                }
            }
        }

        /// <summary>The finger lifted: pointer-exit handlers on the object and its parents are told.</summary>
        public static void Release(GameObject go)
        {
            var data = new PointerEventData(EventSystem.current);
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                foreach (IPointerExitHandler handler in t.gameObject.GetComponents<IPointerExitHandler>())
                {
                    Safely(() => handler.OnPointerExit(data));
                }
            }
        }

        /// <summary>Runs game code as the EventSystem does: an exception is logged and the frame goes on.</summary>
        public static void Safely(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Engine.Report(e);
            }
        }
    }
}
