// Stand-in for UniRx's CompositeDisposable and its AddTo, written from the game's use: a tip keeps its pending
// timers in one and disposes them together when it lets go of its role.
using System;
using System.Collections.Generic;

namespace UniRx
{
    public sealed class CompositeDisposable : IDisposable
    {
        private readonly List<IDisposable> _items = new List<IDisposable>();
        private bool _disposed;

        public void Add(IDisposable item)
        {
            if (_disposed)
            {
                item.Dispose();
                return;
            }
            _items.Add(item);
        }

        /// <summary>Disposes every member and empties the container, which stays in use.</summary>
        public void Clear()
        {
            IDisposable[] items = _items.ToArray();
            _items.Clear();
            foreach (IDisposable item in items)
            {
                item.Dispose();
            }
        }

        public void Dispose()
        {
            _disposed = true;
            Clear();
        }
    }

    public static class DisposableExtensions
    {
        public static T AddTo<T>(this T disposable, CompositeDisposable container) where T : IDisposable
        {
            container.Add(disposable);
            return disposable;
        }
    }
}
