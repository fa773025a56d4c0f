// Stand-in for UniRx.ObservableExtensions.Subscribe, written from the game's use: with no handler, an onNext, or an
// onNext and onError. An error with no handler is thrown again, as UniRx does; disposing the result unsubscribes.
using System;
using System.Runtime.ExceptionServices;

namespace UniRx
{
    public static class ObservableExtensions
    {
        private static readonly Action<Exception> Throw = e => ExceptionDispatchInfo.Capture(e).Throw();

        public static IDisposable Subscribe<T>(this IObservable<T> source)
        {
            return Attach(source, _ => { }, Throw, () => { });
        }

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
        {
            return Attach(source, onNext, Throw, () => { });
        }

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action<Exception> onError)
        {
            return Attach(source, onNext, onError, () => { });
        }

        // The subscription ends itself after OnError or OnCompleted, and when onNext throws (the exception goes on
        // up to whoever pushed the value).
        private static IDisposable Attach<T>(IObservable<T> source, Action<T> onNext, Action<Exception> onError, Action onCompleted)
        {
            var subscription = new CompositeDisposable();
            bool stopped = false;
            var observer = new AnonymousObserver<T>(value =>
            {
                if (stopped)
                {
                    return;
                }
                try
                {
                    onNext(value);
                }
                catch
                {
                    stopped = true;
                    subscription.Dispose();
                    throw;
                }
            }, error =>
            {
                if (stopped)
                {
                    return;
                }
                stopped = true;
                subscription.Dispose();
                onError(error);
            }, () =>
            {
                if (stopped)
                {
                    return;
                }
                stopped = true;
                subscription.Dispose();
                onCompleted();
            });
            subscription.Add(source.Subscribe(observer));
            return new ActionDisposable(() =>
            {
                stopped = true;
                subscription.Dispose();
            });
        }
    }
}
