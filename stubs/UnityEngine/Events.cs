// Stand-in for UnityEngine.Events (UnityAction, UnityEvent), written from the game's use.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>
    /// Listeners added at run time, called in the order they were added. No serialized
    /// (inspector-set) listeners exist here.
    /// </summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        private readonly List<Delegate> _listeners = new List<Delegate>();

        /// <summary>Removes every listener added at run time.</summary>
        public void RemoveAllListeners()
        {
            _listeners.Clear();
        }

        internal void AddDelegate(Delegate listener)
        {
            if (listener != null) _listeners.Add(listener);
        }

        /// <summary>Removes every registration equal to the listener (same method and target).</summary>
        internal void RemoveDelegate(Delegate listener)
        {
            if (listener != null) _listeners.RemoveAll(d => d.Equals(listener));
        }

        /// <summary>
        /// A snapshot, so listeners added or removed while the event runs take effect from the
        /// next Invoke on.
        /// </summary>
        internal Delegate[] Snapshot() => _listeners.ToArray();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => AddDelegate(call);

        public void RemoveListener(UnityAction call) => RemoveDelegate(call);

        /// <summary>Calls each listener in order; an exception from a listener propagates and stops the rest.</summary>
        public void Invoke()
        {
            foreach (var listener in Snapshot())
                ((UnityAction)listener)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => AddDelegate(call);

        public void RemoveListener(UnityAction<T0> call) => RemoveDelegate(call);

        /// <summary>Calls each listener in order; an exception from a listener propagates and stops the rest.</summary>
        public void Invoke(T0 arg0)
        {
            foreach (var listener in Snapshot())
                ((UnityAction<T0>)listener)(arg0);
        }
    }
}
