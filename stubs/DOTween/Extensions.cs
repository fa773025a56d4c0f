// Stand-in for DOTween's TweenSettingsExtensions and TweenExtensions, written from the game's use: settings chained
// on a new tween (SetEase, SetId, SetDelay, SetLoops, OnComplete), a sequence's Append and Join, and Kill, IsPlaying,
// Play and WaitForCompletion on a tween.
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.easeType = ease;
            return t;
        }

        /// <summary>An id (a string, or any object) that DOTween.Kill finds the tween by.</summary>
        public static T SetId<T>(this T t, object objectId) where T : Tween
        {
            t.id = objectId;
            return t;
        }

        /// <summary>Waits this many seconds before the tween starts (and reads its start value).</summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        /// <summary>Plays the tween this many times, restarting each time; -1 loops for ever.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops < 0 ? -1 : loops;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>Puts the tween at the end of the sequence.</summary>
        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Insert(s.Duration, t);
            return s;
        }

        /// <summary>Puts the tween at the same time as the last one added.</summary>
        public static Sequence Join(this Sequence s, Tween t)
        {
            s.Insert(s.LastStart, t);
            return s;
        }

        internal static T SetTarget<T>(this T t, object target) where T : Tween
        {
            t.target = target;
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Stops the tween for good; no OnComplete is called unless complete is true, which first sends it
        /// to its end (not for endless loops).</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            t.DoKill(complete);
        }

        public static bool IsPlaying(this Tween t)
        {
            return t.active && t.isPlaying && !t.isComplete;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t.active)
            {
                t.isPlaying = true;
            }
            return t;
        }

        /// <summary>A coroutine to yield: it ends once the tween is complete or killed.</summary>
        public static YieldInstruction WaitForCompletion(this Tween t)
        {
            return DOTweenComponent.WaitFor(t);
        }
    }
}
