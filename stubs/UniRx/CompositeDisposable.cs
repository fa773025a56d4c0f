// Stand-in for UniRx's CompositeDisposable and its AddTo, written from the game's use: the operators keep a
// subscription's parts in one, and a tip keeps its pending timers in one and disposes them when it lets go of its role.
using System;
using System.Collections.Generic;

namespace UniRx
{
    /// <summary>Disposes every member; one added after disposal is disposed at once.</summary>
    public sealed class CompositeDisposable : IDisposable
    {
        private readonly List<IDisposable> _items = new List<IDisposable>();
        private bool _disposed;

        public void Add(IDisposable item)
        {
            if (item == null)
            {
                return;
            }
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
            if (_disposed)
            {
                return;
            }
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
