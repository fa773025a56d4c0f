// Stand-in for Unity's coroutines and yield instructions, written from the game's use: a coroutine resumes
// after the frame's Updates, and waits on seconds of game time, the end of the frame, a nested coroutine or
// IEnumerator, and an AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;
using Stubs;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// Step has no case for this, so yielding it waits one frame like any other unknown value,
    /// while Unity resumes the coroutine after the next FixedUpdate.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }

        internal void Complete()
        {
            isDone = true;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        private enum WaitKind
        {
            Frame,
            Seconds,
            EndOfFrame,
            Coroutine,
            Operation,
        }

        private readonly MonoBehaviour _owner;
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        private WaitKind _waitKind;
        private float _waitUntilTime;
        private Coroutine _waitCoroutine;
        private AsyncOperation _waitOperation;
        private int _waitFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _stack.Push(routine);
        }

        internal bool finished { get; private set; }

        internal void Stop()
        {
            finished = true;
            _stack.Clear();
            _owner.coroutines.Remove(this);
        }

        /// <summary>True when the coroutine waits for this phase of the frame and its wait is over.</summary>
        internal bool IsReady(bool endOfFrame)
        {
            if (finished)
            {
                return false;
            }
            switch (_waitKind)
            {
                case WaitKind.EndOfFrame:
                    return endOfFrame;
                case WaitKind.Frame:
                    return !endOfFrame && Time.frameCount > _waitFrame;
                case WaitKind.Seconds:
                    return !endOfFrame && Time.time >= _waitUntilTime;
                case WaitKind.Coroutine:
                    return !endOfFrame && _waitCoroutine.finished;
                case WaitKind.Operation:
                    return !endOfFrame && _waitOperation.isDone;
            }
            return false;
        }

        /// <summary>Runs the routine until its next yield, entering nested routines at once.</summary>
        internal void Step()
        {
            while (!finished)
            {
                if (_stack.Count == 0)
                {
                    Stop();
                    return;
                }
                IEnumerator top = _stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Engine.Report(e);
                    Stop();
                    return;
                }
                if (finished)
                {
                    return;
                }
                if (!moved)
                {
                    _stack.Pop();
                    continue;
                }
                object current = top.Current;
                _waitFrame = Time.frameCount;
                switch (current)
                {
                    case IEnumerator nested:
                        _stack.Push(nested);
                        continue;
                    case WaitForSeconds seconds:
                        _waitKind = WaitKind.Seconds;
                        _waitUntilTime = Time.time + seconds.seconds;
                        return;
                    case WaitForEndOfFrame _:
                        _waitKind = WaitKind.EndOfFrame;
                        return;
                    case Coroutine coroutine:
                        _waitKind = WaitKind.Coroutine;
                        _waitCoroutine = coroutine;
                        return;
                    case AsyncOperation operation:
                        _waitKind = WaitKind.Operation;
                        _waitOperation = operation;
                        return;
                    default:
                        _waitKind = WaitKind.Frame;
                        return;
                }
            }
        }
    }
}
