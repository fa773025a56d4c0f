// Stand-in for the UniRx operators the game chains: Where, DistinctUntilChanged, Throttle, Timeout,
// DelaySubscription, Merge, DoOnSubscribe, DoOnCompleted and DoOnError, written from the game's use; time runs on
// scaled game time.
using System;
using System.Collections.Generic;

namespace UniRx
{
    public static partial class Observable
    {
        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate)
        {
            return Create<T>(observer => source.Subscribe(new AnonymousObserver<T>(value =>
            {
                bool pass;
                try
                {
                    pass = predicate(value);
                }
                catch (Exception e)
                {
                    observer.OnError(e);
                    return;
                }
                if (pass)
                {
                    observer.OnNext(value);
                }
            }, observer.OnError, observer.OnCompleted)));
        }

        /// <summary>Passes a value only when it differs from the one before it.</summary>
        public static IObservable<T> DistinctUntilChanged<T>(this IObservable<T> source)
        {
            return Create<T>(observer =>
            {
                bool hasLast = false;
                T last = default(T);
                return source.Subscribe(new AnonymousObserver<T>(value =>
                {
                    if (hasLast && EqualityComparer<T>.Default.Equals(last, value))
                    {
                        return;
                    }
                    hasLast = true;
                    last = value;
                    observer.OnNext(value);
                }, observer.OnError, observer.OnCompleted));
            });
        }

        /// <summary>Passes a value only once no newer one has come for dueTime; on completion a value still
        /// waiting is passed at once.</summary>
        public static IObservable<T> Throttle<T>(this IObservable<T> source, TimeSpan dueTime)
        {
            return Create<T>(observer =>
            {
                bool hasValue = false;
                T latest = default(T);
                IDisposable timer = null;
                var subscription = new CompositeDisposable();
                subscription.Add(new ActionDisposable(() => timer?.Dispose()));
                subscription.Add(source.Subscribe(new AnonymousObserver<T>(value =>
                {
                    hasValue = true;
                    latest = value;
                    timer?.Dispose();
                    timer = MainThreadDispatcher.Schedule(dueTime, () =>
                    {
                        if (hasValue)
                        {
                            hasValue = false;
                            observer.OnNext(latest);
                        }
                    });
                }, error =>
                {
                    timer?.Dispose();
                    hasValue = false;
                    observer.OnError(error);
                }, () =>
                {
                    timer?.Dispose();
                    if (hasValue)
                    {
                        hasValue = false;
                        observer.OnNext(latest);
                    }
                    observer.OnCompleted();
                })));
                return subscription;
            });
        }

        /// <summary>Fails with a TimeoutException when no value or completion comes within dueTime of the
        /// subscription or of the last value.</summary>
        public static IObservable<T> Timeout<T>(this IObservable<T> source, TimeSpan dueTime)
        {
            return Create<T>(observer =>
            {
                IDisposable timer = null;
                Action startTimer = () =>
                {
                    timer?.Dispose();
                    timer = MainThreadDispatcher.Schedule(dueTime, () =>
                        observer.OnError(new TimeoutException("The observable timed out after " + dueTime + ".")));
                };
                var subscription = new CompositeDisposable();
                subscription.Add(new ActionDisposable(() => timer?.Dispose()));
                startTimer();
                subscription.Add(source.Subscribe(new AnonymousObserver<T>(value =>
                {
                    startTimer();
                    observer.OnNext(value);
                }, error =>
                {
                    timer?.Dispose();
                    observer.OnError(error);
                }, () =>
                {
                    timer?.Dispose();
                    observer.OnCompleted();
                })));
                return subscription;
            });
        }

        /// <summary>Subscribes to the source only once dueTime has passed (a coroutine source starts then).</summary>
        public static IObservable<T> DelaySubscription<T>(this IObservable<T> source, TimeSpan dueTime)
        {
            return Create<T>(observer =>
            {
                var subscription = new CompositeDisposable();
                subscription.Add(MainThreadDispatcher.Schedule(dueTime, () => subscription.Add(source.Subscribe(observer))));
                return subscription;
            });
        }

        /// <summary>Subscribes to every source at once and passes all their values; completes when all have.</summary>
        public static IObservable<T> Merge<T>(this IEnumerable<IObservable<T>> sources)
        {
            return Create<T>(observer =>
            {
                var subscription = new CompositeDisposable();
                bool failed = false;
                int running = 1;
                Action sourceDone = () =>
                {
                    running--;
                    if (running == 0)
                    {
                        observer.OnCompleted();
                    }
                };
                Action<Exception> sourceFailed = error =>
                {
                    failed = true;
                    observer.OnError(error);
                };
                foreach (IObservable<T> source in sources)
                {
                    if (failed)
                    {
                        return subscription;
                    }
                    running++;
                    subscription.Add(source.Subscribe(new AnonymousObserver<T>(observer.OnNext, sourceFailed, sourceDone)));
                }
                // The list itself counts as one source until every member is subscribed.
                sourceDone();
                return subscription;
            });
        }

        public static IObservable<T> Merge<T>(this IObservable<T> first, params IObservable<T>[] seconds)
        {
            var sources = new List<IObservable<T>> {first};
            sources.AddRange(seconds);
            return sources.Merge();
        }

        /// <summary>Calls the action each time the observable is subscribed, before subscribing the source.</summary>
        public static IObservable<T> DoOnSubscribe<T>(this IObservable<T> source, Action onSubscribe)
        {
            return Create<T>(observer =>
            {
                onSubscribe();
                return source.Subscribe(observer);
            });
        }

        /// <summary>Calls the action when the source completes, before passing the completion on.</summary>
        public static IObservable<T> DoOnCompleted<T>(this IObservable<T> source, Action onCompleted)
        {
            return Create<T>(observer => source.Subscribe(new AnonymousObserver<T>(observer.OnNext, observer.OnError, () =>
            {
                try
                {
                    onCompleted();
                }
                catch (Exception e)
                {
                    observer.OnError(e);
                    return;
                }
                observer.OnCompleted();
            })));
        }

        /// <summary>Calls the action when the source fails, before passing the error on.</summary>
        public static IObservable<T> DoOnError<T>(this IObservable<T> source, Action<Exception> onError)
        {
            return Create<T>(observer => source.Subscribe(new AnonymousObserver<T>(observer.OnNext, error =>
            {
                try
                {
                    onError(error);
                }
                catch (Exception e)
                {
                    observer.OnError(e);
                    return;
                }
                observer.OnError(error);
            }, observer.OnCompleted)));
        }
    }
}
