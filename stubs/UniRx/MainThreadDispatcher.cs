// Stand-in for UniRx's MainThreadDispatcher and main-thread scheduler, written from the game's use: timers and
// coroutine observables run as coroutines of a hidden object kept across scene loads, on the engine's frames and
// scaled game time. The object is made on first use, and made again if it was destroyed.
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UniRx
{
    internal sealed class MainThreadDispatcher : MonoBehaviour
    {
        // Frame times add up in floats: 30 frames of 1/30 s must reach one second.
        private const float TimeTolerance = 1e-4f;

        private static MainThreadDispatcher _instance;

        private static MainThreadDispatcher Instance
        {
            get
            {
                if (_instance == null)
                {
                    var go = new GameObject("MainThreadDispatcher");
                    Object.DontDestroyOnLoad(go);
                    _instance = go.AddComponent<MainThreadDispatcher>();
                }
                return _instance;
            }
        }

        /// <summary>Starts a routine at once (its first step runs now); it checks the flag to stop.</summary>
        internal static void StartRoutine(IEnumerator routine)
        {
            Instance.StartCoroutine(routine);
        }

        /// <summary>Calls the action once this much scaled game time has passed, counted from the next frame on;
        /// disposing the result cancels it.</summary>
        internal static IDisposable Schedule(TimeSpan dueTime, Action action)
        {
            var cancel = new CancelFlag();
            StartRoutine(Delay((float) dueTime.TotalSeconds, action, cancel));
            return cancel;
        }

        /// <summary>Calls the action after this many frames (at least one); disposing the result cancels it.</summary>
        internal static IDisposable ScheduleFrames(int frames, Action action)
        {
            var cancel = new CancelFlag();
            StartRoutine(DelayFrames(frames, action, cancel));
            return cancel;
        }

        private static IEnumerator Delay(float seconds, Action action, CancelFlag cancel)
        {
            float elapsed = 0f;
            do
            {
                yield return null;
                if (cancel.IsDisposed)
                {
                    yield break;
                }
                elapsed += Time.deltaTime;
            }
            while (elapsed + TimeTolerance < seconds);
            action();
        }

        private static IEnumerator DelayFrames(int frames, Action action, CancelFlag cancel)
        {
            int passed = 0;
            do
            {
                yield return null;
                if (cancel.IsDisposed)
                {
                    yield break;
                }
                passed++;
            }
            while (passed < frames);
            action();
        }
    }
}
