// Stand-in for FingersLite gestures (DigitalRubyShared), written from the game's use: tap and long-press
// recognizer components on a view object, whose GestureStateUpdated event gets the gesture in each state it
// passes through (Began, Ended). The person's taps and long presses reach them through Stubs.Gestures.
using System;
using UnityEngine;
using UnityEngine.Events;

namespace DigitalRubyShared
{
    public enum GestureRecognizerState
    {
        Possible,
        Began,
        Ended,
    }

    /// <summary>A gesture being recognized; State is the state it has just reached.</summary>
    public class GestureRecognizer
    {
        public GestureRecognizerState State { get; internal set; }
    }

    [Serializable]
    public class GestureRecognizerComponentStateUpdatedEvent : UnityEvent<GestureRecognizer>
    {
    }

    /// <summary>A gesture recognizer on a view object: GestureStateUpdated is raised at each state change.</summary>
    public abstract class GestureRecognizerComponentScript : MonoBehaviour
    {
        public GestureRecognizerComponentStateUpdatedEvent GestureStateUpdated = new GestureRecognizerComponentStateUpdatedEvent();

        // Typed as Object so that the scene rules do not give it a blank child; read as a GameObject.
        [SerializeField] private UnityEngine.Object _gestureView;

        internal readonly GestureRecognizer gesture = new GestureRecognizer();

        /// <summary>The object whose touches this gesture watches.</summary>
        public GameObject GestureView
        {
            get { return _gestureView as GameObject; }
            set { _gestureView = value; }
        }

        /// <summary>The gesture reaches this state: GestureStateUpdated is raised. After Ended it is Possible again.</summary>
        internal void Raise(GestureRecognizerState state)
        {
            gesture.State = state;
            try
            {
                GestureStateUpdated.Invoke(gesture);
            }
            finally
            {
                if (state == GestureRecognizerState.Ended)
                {
                    gesture.State = GestureRecognizerState.Possible;
                }
            }
        }
    }

    public class TapGestureRecognizerComponentScript : GestureRecognizerComponentScript
    {
    }

    public class LongPressGestureRecognizerComponentScript : GestureRecognizerComponentScript
    {
    }
}
