// Stand-in for UniRx.Subject<T>, written from the game's use: a hot observable that the game pushes values into
// (OnNext), ends (OnCompleted) and frees (Dispose); subscribers chain Throttle, DistinctUntilChanged and Where on it.
using System;
using System.Collections.Generic;

namespace UniRx
{
    /// <summary>
    /// Unlike UniRx's Subject, which locks around its state changes, this stub takes no lock, so
    /// calls to OnNext, OnError, OnCompleted or Subscribe from several threads at once are not
    /// guarded.
    /// </summary>
    public sealed class Subject<T> : IObserver<T>, IObservable<T>, IDisposable
    {
        private readonly List<IObserver<T>> _observers = new List<IObserver<T>>();
        private bool _stopped;
        private Exception _error;
        private bool _disposed;

        public void OnNext(T value)
        {
            ThrowIfDisposed();
            if (_stopped)
            {
                return;
            }
            foreach (IObserver<T> observer in _observers.ToArray())
            {
                observer.OnNext(value);
            }
        }

        public void OnError(Exception error)
        {
            if (error == null)
            {
                throw new ArgumentNullException(nameof(error));
            }
            ThrowIfDisposed();
            if (_stopped)
            {
                return;
            }
            _stopped = true;
            _error = error;
            IObserver<T>[] observers = _observers.ToArray();
            _observers.Clear();
            foreach (IObserver<T> observer in observers)
            {
                observer.OnError(error);
            }
        }

        public void OnCompleted()
        {
            ThrowIfDisposed();
            if (_stopped)
            {
                return;
            }
            _stopped = true;
            IObserver<T>[] observers = _observers.ToArray();
            _observers.Clear();
            foreach (IObserver<T> observer in observers)
            {
                observer.OnCompleted();
            }
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            if (observer == null)
            {
                throw new ArgumentNullException(nameof(observer));
            }
            ThrowIfDisposed();
            if (_stopped)
            {
                // A late subscriber hears how the subject ended.
                if (_error != null)
                {
                    observer.OnError(_error);
                }
                else
                {
                    observer.OnCompleted();
                }
                return ActionDisposable.Empty;
            }
            _observers.Add(observer);
            return new ActionDisposable(() => _observers.Remove(observer));
        }

        /// <summary>Drops every subscriber; the subject can no longer be used.</summary>
        public void Dispose()
        {
            _disposed = true;
            _observers.Clear();
        }

        private void ThrowIfDisposed()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("Subject");
            }
        }
    }
}
