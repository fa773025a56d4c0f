using System;
using System.Collections.Generic;
using UniRx;

namespace RensaNix.SyreTia.Utility
{
    public static class RxExtension
    {
        /// <summary>
        /// 最小间隔
        /// Passes every value on, but at least interval apart (scaled game time, as UniRx's
        /// timers): a value that comes while the last one is younger than interval waits its turn,
        /// so a burst of values comes out one after another instead of being dropped. Values keep
        /// their order. Completion waits until the values still queued are out; an error is passed
        /// at once and drops them. Each subscription has its own queue.
        /// </summary>
        public static IObservable<T> MinInterval<T>(this IObservable<T> source, TimeSpan interval)
        {
            return new MinIntervalObservable<T>(source, interval);
        }

        private class MinIntervalObservable<T> : IObservable<T>
        {
            private readonly IObservable<T> _source;
            private readonly TimeSpan _interval;

            public MinIntervalObservable(IObservable<T> source, TimeSpan interval)
            {
                _source = source;
                _interval = interval;
            }

            public IDisposable Subscribe(IObserver<T> observer)
            {
                var sink = new MinIntervalSink<T>(observer, _interval);
                sink.Run(_source);
                return sink;
            }
        }

        private class MinIntervalSink<T> : IObserver<T>, IDisposable
        {
            private readonly IObserver<T> _observer;
            private readonly TimeSpan _interval;
            private readonly Queue<T> _pending = new Queue<T>();

            private IDisposable _sourceSubscription;
            private IDisposable _timer;
            // True from a value going out until interval has passed after it.
            private bool _waiting;
            private bool _completed;
            private bool _stopped;

            public MinIntervalSink(IObserver<T> observer, TimeSpan interval)
            {
                _observer = observer;
                _interval = interval;
            }

            public void Run(IObservable<T> source)
            {
                var subscription = source.Subscribe(this);
                if (_stopped)
                {
                    subscription.Dispose();
                }
                else
                {
                    _sourceSubscription = subscription;
                }
            }

            public void OnNext(T value)
            {
                if (_stopped || _completed)
                {
                    return;
                }
                if (_waiting)
                {
                    _pending.Enqueue(value);
                }
                else
                {
                    Emit(value);
                }
            }

            public void OnError(Exception error)
            {
                if (_stopped)
                {
                    return;
                }
                Stop();
                _observer.OnError(error);
            }

            public void OnCompleted()
            {
                if (_stopped || _completed)
                {
                    return;
                }
                _completed = true;
                if (_pending.Count == 0)
                {
                    Stop();
                    _observer.OnCompleted();
                }
            }

            public void Dispose()
            {
                Stop();
            }

            private void Emit(T value)
            {
                // Marked first, so a value sent back in from inside OnNext queues behind this one.
                _waiting = true;
                _observer.OnNext(value);
                if (_stopped)
                {
                    return;
                }
                _timer = Observable.Timer(_interval).Subscribe(_ => OnIntervalPassed());
            }

            private void OnIntervalPassed()
            {
                if (_stopped)
                {
                    return;
                }
                _timer = null;
                _waiting = false;
                if (_pending.Count > 0)
                {
                    Emit(_pending.Dequeue());
                    if (_completed && _pending.Count == 0 && !_stopped)
                    {
                        Stop();
                        _observer.OnCompleted();
                    }
                }
            }

            private void Stop()
            {
                _stopped = true;
                _pending.Clear();
                _timer?.Dispose();
                _timer = null;
                _sourceSubscription?.Dispose();
                _sourceSubscription = null;
            }
        }
    }
}
