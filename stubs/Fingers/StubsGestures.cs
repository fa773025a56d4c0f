// Stand-in for the person's touches as FingersLite sees them, written from the game's use: a tap or a long
// press on a shown view object takes every enabled recognizer of that kind watching it through Began and Ended.
// Namespace Stubs: for the player's commands and tests.
using System.Linq;
using DigitalRubyShared;
using UnityEngine;

namespace Stubs
{
    public static class Gestures
    {
        /// <summary>Taps the object; null when done, else why nothing happened.</summary>
        public static string Tap(GameObject go)
        {
            return Touch<TapGestureRecognizerComponentScript>(go, "tap");
        }

        /// <summary>Presses the object long, then lifts; null when done, else why nothing happened.</summary>
        public static string LongPress(GameObject go)
        {
            return Touch<LongPressGestureRecognizerComponentScript>(go, "long-press");
        }

        /// <summary>The recognizers of type T watching the object. One whose GestureView was never set (the
        /// inspector's settings are not here) watches its own object.</summary>
        private static string Touch<T>(GameObject go, string kind) where T : GestureRecognizerComponentScript
        {
            string unseen = Pointer.Unseen(go);
            if (unseen != null)
            {
                return unseen;
            }
            T[] recognizers = Object.FindObjectsOfType<T>()
                .Where(r => r.isActiveAndEnabled && (r.GestureView != null ? r.GestureView : r.gameObject) == go).ToArray();
            if (recognizers.Length == 0)
            {
                return $"{go.name} has no enabled {kind} recognizer";
            }
            Pointer.Press(go);
            foreach (GestureRecognizerState state in new[] {GestureRecognizerState.Began, GestureRecognizerState.Ended})
            {
                foreach (T recognizer in recognizers)
                {
                    Pointer.Safely(() => recognizer.Raise(state));
                }
            }
            Pointer.Release(go);
            return null;
        }
    }
}
