// Stand-in for DG.Tweening.DOTween, written from the game's use: To (a float, int, Vector3 or Color from a getter to
// an end value through a setter), Sequence, and Kill of the tweens with an id or target.
using System;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new ValueTweener<float>(() => getter(), value => setter(value), endValue, duration,
                (from, to, t) => from + (to - from) * t);
        }

        /// <summary>An int moves through the rounded values on the way.</summary>
        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return new ValueTweener<int>(() => getter(), value => setter(value), endValue, duration,
                (from, to, t) => (int) Math.Round(from + (to - from) * (double) t));
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return new ValueTweener<Vector3>(() => getter(), value => setter(value), endValue, duration,
                Vector3.LerpUnclamped);
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return new ValueTweener<Color>(() => getter(), value => setter(value), endValue, duration,
                Color.LerpUnclamped);
        }

        /// <summary>An empty sequence, playing; tweens go in with Append and Join.</summary>
        public static Sequence Sequence()
        {
            return new Sequence();
        }

        /// <summary>Kills the tweens whose id or target this is (completing them first if asked); returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            if (targetOrId == null)
            {
                return 0;
            }
            int killed = 0;
            foreach (Tween tween in DOTweenComponent.Playing())
            {
                if (Equals(tween.id, targetOrId) || ReferenceEquals(tween.target, targetOrId))
                {
                    tween.DoKill(complete);
                    killed++;
                }
            }
            return killed;
        }
    }
}
