// Stand-in for UniRx.ObservableYieldInstruction<T>, written from the game's use: an IEnumerator a coroutine yields
// to wait (the engine steps it each frame) until the observable completes. It is done (IsDone) on completion, on
// error (which MoveNext then throws into the waiting coroutine) or once disposed, which also unsubscribes.
using System;
using System.Collections;
using System.Runtime.ExceptionServices;

namespace UniRx
{
    public class ObservableYieldInstruction<T> : IEnumerator, IDisposable
    {
        private readonly IDisposable _subscription;
        private bool _completed;
        private bool _canceled;
        private Exception _error;

        internal ObservableYieldInstruction(IObservable<T> source)
        {
            _subscription = source.Subscribe(new AnonymousObserver<T>(value => { }, error => _error = error,
                () => _completed = true));
        }

        public bool IsDone
        {
            get { return _completed || _error != null || _canceled; }
        }

        object IEnumerator.Current
        {
            // Waiting a frame at a time.
            get { return null; }
        }

        bool IEnumerator.MoveNext()
        {
            if (!IsDone)
            {
                return true;
            }
            if (_error != null)
            {
                ExceptionDispatchInfo.Capture(_error).Throw();
            }
            return false;
        }

        void IEnumerator.Reset()
        {
            throw new NotSupportedException();
        }

        public void Dispose()
        {
            if (IsDone)
            {
                return;
            }
            _canceled = true;
            _subscription.Dispose();
        }
    }
}
