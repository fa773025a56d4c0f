// Stand-in for UnityEngine.Input, written from the game's use: the keys and touches of the current frame are
// fed by the player (Stubs.Engine.PressKey, Stubs.Engine.Touch).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Return = 13,
        Escape = 27,
        Space = 32,
        A = 97,
        D = 100,
        I = 105,
        M = 109,
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }

    public struct Touch
    {
        public int fingerId { get; set; }

        public Vector2 position { get; set; }

        public Vector2 deltaPosition { get; set; }

        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static readonly HashSet<string> keysDown = new HashSet<string>();
        internal static readonly List<Touch> touches = new List<Touch>();

        public static bool anyKeyDown
        {
            get { return keysDown.Count > 0; }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key.ToString().ToLowerInvariant());
        }

        /// <summary>Takes Unity's key names: "a", "escape", "space", "return".</summary>
        public static bool GetKeyDown(string name)
        {
            return keysDown.Contains(name.ToLowerInvariant());
        }

        public static int touchCount
        {
            get { return touches.Count; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }
    }
}
