// Stand-in for DOTween's Tween, Tweener and Sequence, written from the game's use: a tween plays on scaled game time
// (driven each frame by the hidden "[DOTween]" object), takes its start value when it first plays, eases, loops,
// calls OnComplete when it ends and is then killed. A Sequence plays tweens appended one after another or joined
// side by side; their own OnComplete fire as the sequence passes their ends.
using System;
using System.Collections.Generic;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        public TweenCallback onComplete;

        internal object id;
        internal object target;
        internal float delay;
        internal int loops = 1;
        internal Ease easeType = Ease.OutQuad;
        // Not killed.
        internal bool active = true;
        internal bool isPlaying = true;
        internal bool isComplete;
        internal bool isSequenced;
        internal bool startupDone;
        private float _elapsedDelay;
        // Time played over all loops, without the delay.
        private float _elapsed;

        internal Tween()
        {
            DOTweenComponent.Add(this);
        }

        /// <summary>One loop's length in seconds.</summary>
        internal abstract float Duration { get; }

        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : Duration * loops; }
        }

        /// <summary>Reads the start values: called when the tween first plays.</summary>
        internal abstract void Startup();

        /// <summary>Sets the values for this time within a loop (0 to Duration).</summary>
        internal abstract void ApplyAt(float position);

        /// <summary>Goes back to the start of a loop (what a sequence does to its tweens when it loops).</summary>
        internal virtual void RewindContent()
        {
            ApplyAt(0f);
        }

        /// <summary>A frame of a tween that plays on its own: waits out its delay, moves on, and on its end calls
        /// OnComplete and is killed.</summary>
        internal void Advance(float deltaTime)
        {
            if (!active || !isPlaying || isComplete)
            {
                return;
            }
            if (_elapsedDelay < delay)
            {
                _elapsedDelay += deltaTime;
                if (_elapsedDelay < delay)
                {
                    return;
                }
                deltaTime = _elapsedDelay - delay;
                _elapsedDelay = delay;
            }
            GotoTime(_elapsed + deltaTime);
            if (isComplete)
            {
                // Auto-kill: dead even if OnComplete throws.
                try
                {
                    onComplete?.Invoke();
                }
                finally
                {
                    DoKill(false);
                }
            }
        }

        /// <summary>Moves to this time (over all loops), finishing and rewinding each loop passed on the way.</summary>
        internal void GotoTime(float time)
        {
            if (!startupDone)
            {
                startupDone = true;
                Startup();
            }
            float duration = Duration;
            if (duration <= 0f)
            {
                _elapsed = 0f;
                ApplyAt(0f);
                isComplete = true;
                return;
            }
            float full = FullDuration;
            bool ends = time >= full;
            if (ends)
            {
                time = full;
            }
            int loop = ends ? loops - 1 : (int) (time / duration);
            int previousLoop = Math.Min((int) (_elapsed / duration), loop);
            for (int passed = previousLoop; passed < loop; passed++)
            {
                ApplyAt(duration);
                if (!active)
                {
                    // Killed by a callback on the way.
                    return;
                }
                RewindContent();
            }
            _elapsed = time;
            ApplyAt(ends ? duration : time - loop * duration);
            if (ends)
            {
                isComplete = true;
            }
        }

        /// <summary>Back to the start, not yet complete (a tween inside a looping sequence).</summary>
        internal void Rewind()
        {
            if (!startupDone)
            {
                return;
            }
            _elapsed = 0f;
            isComplete = false;
            RewindContent();
        }

        internal void DoKill(bool complete)
        {
            if (!active)
            {
                return;
            }
            try
            {
                if (complete && !isComplete && loops >= 0)
                {
                    GotoTime(FullDuration);
                    onComplete?.Invoke();
                }
            }
            finally
            {
                active = false;
                OnKilled();
            }
        }

        internal virtual void OnKilled()
        {
        }
    }

    public abstract class Tweener : Tween
    {
        private readonly float _duration;

        internal Tweener(float duration)
        {
            _duration = duration;
        }

        internal override float Duration
        {
            get { return _duration; }
        }

        internal float EasedFraction(float position)
        {
            return position >= _duration ? 1f : EaseCurves.Evaluate(easeType, position, _duration);
        }
    }

    /// <summary>A value read by a getter at startup and written by a setter, from there to the end value.</summary>
    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly Func<T> _getter;
        private readonly Action<T> _setter;
        private readonly T _endValue;
        private readonly Func<T, T, float, T> _interpolate;
        private T _startValue;

        internal ValueTweener(Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> interpolate)
            : base(duration)
        {
            _getter = getter;
            _setter = setter;
            _endValue = endValue;
            _interpolate = interpolate;
        }

        internal override void Startup()
        {
            _startValue = _getter();
        }

        internal override void ApplyAt(float position)
        {
            float fraction = EasedFraction(position);
            _setter(fraction >= 1f ? _endValue : _interpolate(_startValue, _endValue, fraction));
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<(Tween tween, float start)> _nested = new List<(Tween, float)>();
        private float _duration;
        // Where the last tween went in: Join puts the next one there too.
        private float _lastStart;

        internal Sequence()
        {
            easeType = Ease.Linear;
        }

        internal override float Duration
        {
            get { return _duration; }
        }

        internal void Insert(float start, Tween tween)
        {
            if (tween == null || tween.isSequenced || !tween.active)
            {
                return;
            }
            tween.isSequenced = true;
            _nested.Add((tween, start));
            _lastStart = start;
            _duration = Math.Max(_duration, start + tween.FullDuration);
        }

        internal float LastStart
        {
            get { return _lastStart; }
        }

        internal override void Startup()
        {
        }

        internal override void ApplyAt(float position)
        {
            if (easeType != Ease.Linear && _duration > 0f && position < _duration)
            {
                position = EaseCurves.Evaluate(easeType, position, _duration) * _duration;
            }
            foreach ((Tween tween, float start) in _nested.ToArray())
            {
                if (!active)
                {
                    return;
                }
                if (!tween.active || tween.isComplete || position < start)
                {
                    continue;
                }
                tween.GotoTime(position - start);
                if (tween.isComplete)
                {
                    tween.onComplete?.Invoke();
                }
            }
        }

        internal override void RewindContent()
        {
            for (int i = _nested.Count - 1; i >= 0; i--)
            {
                _nested[i].tween.Rewind();
            }
        }

        internal override void OnKilled()
        {
            foreach ((Tween tween, float _) in _nested)
            {
                tween.active = false;
                tween.OnKilled();
            }
        }
    }
}
