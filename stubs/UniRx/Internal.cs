// Stand-in for UniRx's inner plumbing (observers, disposables, the observable every operator builds), written from
// what the game's operators need: a subscription passes values until it ends or is disposed, then nothing more.
using System;

namespace UniRx
{
    /// <summary>Runs an action once, on the first Dispose.</summary>
    internal sealed class ActionDisposable : IDisposable
    {
        internal static readonly IDisposable Empty = new ActionDisposable(null);

        private Action _dispose;

        internal ActionDisposable(Action dispose)
        {
            _dispose = dispose;
        }

        public void Dispose()
        {
            Action dispose = _dispose;
            _dispose = null;
            dispose?.Invoke();
        }
    }

    /// <summary>A flag the running timers and coroutines check: once disposed they stop at their next step.</summary>
    internal sealed class CancelFlag : IDisposable
    {
        internal bool IsDisposed { get; private set; }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }

    internal sealed class AnonymousObserver<T> : IObserver<T>
    {
        private readonly Action<T> _onNext;
        private readonly Action<Exception> _onError;
        private readonly Action _onCompleted;

        internal AnonymousObserver(Action<T> onNext, Action<Exception> onError, Action onCompleted)
        {
            _onNext = onNext;
            _onError = onError;
            _onCompleted = onCompleted;
        }

        public void OnNext(T value)
        {
            _onNext(value);
        }

        public void OnError(Exception error)
        {
            _onError(error);
        }

        public void OnCompleted()
        {
            _onCompleted();
        }
    }

    /// <summary>An observable from a subscribe function. Each subscription passes messages on until the first
    /// OnError or OnCompleted or until it is disposed; ending or disposing also disposes what it subscribed to.</summary>
    internal sealed class AnonymousObservable<T> : IObservable<T>
    {
        private readonly Func<IObserver<T>, IDisposable> _subscribe;

        internal AnonymousObservable(Func<IObserver<T>, IDisposable> subscribe)
        {
            _subscribe = subscribe;
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            if (observer == null)
            {
                throw new ArgumentNullException(nameof(observer));
            }
            var sink = new Sink(observer);
            IDisposable upstream = _subscribe(sink);
            sink.SetUpstream(upstream);
            return sink;
        }

        private sealed class Sink : IObserver<T>, IDisposable
        {
            private readonly IObserver<T> _observer;
            private IDisposable _upstream;
            private bool _stopped;

            internal Sink(IObserver<T> observer)
            {
                _observer = observer;
            }

            internal void SetUpstream(IDisposable upstream)
            {
                if (_stopped)
                {
                    // Ended while subscribing (a source that completes at once).
                    upstream?.Dispose();
                }
                else
                {
                    _upstream = upstream;
                }
            }

            public void OnNext(T value)
            {
                if (!_stopped)
                {
                    _observer.OnNext(value);
                }
            }

            public void OnError(Exception error)
            {
                if (_stopped)
                {
                    return;
                }
                _stopped = true;
                try
                {
                    _observer.OnError(error);
                }
                finally
                {
                    ReleaseUpstream();
                }
            }

            public void OnCompleted()
            {
                if (_stopped)
                {
                    return;
                }
                _stopped = true;
                try
                {
                    _observer.OnCompleted();
                }
                finally
                {
                    ReleaseUpstream();
                }
            }

            public void Dispose()
            {
                _stopped = true;
                ReleaseUpstream();
            }

            private void ReleaseUpstream()
            {
                IDisposable upstream = _upstream;
                _upstream = null;
                upstream?.Dispose();
            }
        }
    }
}
