// Stand-in for UniRx's Observable factories, written from the game's use: Timer, TimerFrame and NextFrame on the
// engine's frames and scaled game time, Empty, and ToObservable / ToYieldInstruction of a coroutine (an IEnumerator
// run on the hidden dispatcher, that emits Unit and completes when it ends, or reports its exception as OnError).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UniRx
{
    public enum FrameCountType
    {
        Update,
    }

    public static partial class Observable
    {
        internal static IObservable<T> Create<T>(Func<IObserver<T>, IDisposable> subscribe)
        {
            return new AnonymousObservable<T>(subscribe);
        }

        /// <summary>Emits 0 once the time has passed in scaled game time, then completes.</summary>
        public static IObservable<long> Timer(TimeSpan dueTime)
        {
            return Create<long>(observer => MainThreadDispatcher.Schedule(dueTime, () =>
            {
                observer.OnNext(0L);
                observer.OnCompleted();
            }));
        }

        /// <summary>Emits 0 after this many frames, then completes.</summary>
        public static IObservable<long> TimerFrame(int dueTimeFrameCount, FrameCountType frameCountType = FrameCountType.Update)
        {
            return Create<long>(observer => MainThreadDispatcher.ScheduleFrames(dueTimeFrameCount, () =>
            {
                observer.OnNext(0L);
                observer.OnCompleted();
            }));
        }

        /// <summary>Emits Unit on the next frame, then completes.</summary>
        public static IObservable<Unit> NextFrame(FrameCountType frameCountType = FrameCountType.Update)
        {
            return Create<Unit>(observer => MainThreadDispatcher.ScheduleFrames(1, () =>
            {
                observer.OnNext(Unit.Default);
                observer.OnCompleted();
            }));
        }

        /// <summary>Completes as soon as it is subscribed.</summary>
        public static IObservable<T> Empty<T>()
        {
            return Create<T>(observer =>
            {
                observer.OnCompleted();
                return ActionDisposable.Empty;
            });
        }

        /// <summary>Runs the coroutine on the dispatcher when subscribed (its first step at once). It emits Unit
        /// and completes when the coroutine ends (with publishEveryYield, Unit at each of its yields instead), and
        /// reports an exception thrown by it, or by an IEnumerator it yields, as OnError. Disposing stops it.</summary>
        public static IObservable<Unit> ToObservable(this IEnumerator coroutine, bool publishEveryYield = false)
        {
            return Create<Unit>(observer =>
            {
                var cancel = new CancelFlag();
                MainThreadDispatcher.StartRoutine(RunCoroutine(coroutine, observer, cancel, publishEveryYield));
                return cancel;
            });
        }

        /// <summary>Starts the coroutine now and gives an instruction that a coroutine can yield to wait for it.</summary>
        public static ObservableYieldInstruction<Unit> ToYieldInstruction(this IEnumerator coroutine)
        {
            return coroutine.ToObservable().ToYieldInstruction();
        }

        /// <summary>Subscribes now and gives an instruction that a coroutine can yield to wait for completion.</summary>
        public static ObservableYieldInstruction<T> ToYieldInstruction<T>(this IObservable<T> source)
        {
            return new ObservableYieldInstruction<T>(source);
        }

        // Steps the coroutine and the IEnumerators it yields as the engine would (entering a nested one at once),
        // so that an exception anywhere in it reaches the observer; other yielded values go to the engine.
        private static IEnumerator RunCoroutine(IEnumerator coroutine, IObserver<Unit> observer, CancelFlag cancel,
            bool publishEveryYield)
        {
            var stack = new Stack<IEnumerator>();
            stack.Push(coroutine);
            while (stack.Count > 0)
            {
                if (cancel.IsDisposed)
                {
                    yield break;
                }
                IEnumerator top = stack.Peek();
                bool moved;
                object current = null;
                try
                {
                    moved = top.MoveNext();
                    if (moved)
                    {
                        current = top.Current;
                    }
                }
                catch (Exception e)
                {
                    observer.OnError(e);
                    yield break;
                }
                if (!moved)
                {
                    stack.Pop();
                    continue;
                }
                if (current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                if (publishEveryYield)
                {
                    observer.OnNext(Unit.Default);
                }
                yield return current;
            }
            if (cancel.IsDisposed)
            {
                yield break;
            }
            if (!publishEveryYield)
            {
                observer.OnNext(Unit.Default);
            }
            observer.OnCompleted();
        }
    }
}
