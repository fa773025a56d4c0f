// Stand-in for UnityEngine.Events (UnityAction, UnityEvent), written from the game's use.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>
    /// Listeners set in the scene (persistent: called first, kept by RemoveAllListeners; the player's scene
    /// table sets them through Stubs.SceneWiring) and listeners added at run time, each called in the order
    /// they were added.
    /// </summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        private readonly List<Delegate> _persistent = new List<Delegate>();
        private readonly List<Delegate> _listeners = new List<Delegate>();

        internal void AddPersistent(Delegate listener)
        {
            _persistent.Add(listener);
        }

        /// <summary>A copy's inspector listeners, as Instantiate makes them: each aimed at the remapped target.</summary>
        internal void CopyPersistentTo(UnityEventBase copy, Func<Object, Object> remap)
        {
            foreach (Delegate listener in _persistent)
            {
                copy._persistent.Add(listener.Target is Object target
                    ? Delegate.CreateDelegate(listener.GetType(), remap(target), listener.Method)
                    : listener);
            }
        }

        /// <summary>Removes every listener added at run time.</summary>
        public void RemoveAllListeners()
        {
            _listeners.Clear();
        }

        internal void AddDelegate(Delegate listener)
        {
            if (listener != null) _listeners.Add(listener);
        }

        /// <summary>
        /// A snapshot, so listeners added or removed while the event runs take effect from the
        /// next Invoke on.
        /// </summary>
        internal Delegate[] Snapshot()
        {
            var all = new List<Delegate>(_persistent);
            all.AddRange(_listeners);
            return all.ToArray();
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => AddDelegate(call);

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

        /// <summary>Calls each listener in order; an exception from a listener propagates and stops the rest.</summary>
        public void Invoke(T0 arg0)
        {
            foreach (var listener in Snapshot())
                ((UnityAction<T0>)listener)(arg0);
        }
    }
}

namespace Stubs
{
    using UnityEngine.Events;

    /// <summary>What a scene file holds beside its objects: listeners set in the inspector.</summary>
    public static class SceneWiring
    {
        public static void AddPersistentListener(UnityEvent unityEvent, UnityAction call)
        {
            unityEvent.AddPersistent(call);
        }

        public static void AddPersistentListener<T0>(UnityEvent<T0> unityEvent, UnityAction<T0> call)
        {
            unityEvent.AddPersistent(call);
        }
    }
}
