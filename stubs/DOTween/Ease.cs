// Stand-in for DG.Tweening.Ease and DOVirtual.EasedValue, written from the game's use: the Penner easing equations
// of the eases the game picks (Linear, InSine, OutSine, OutQuad, InCubic, OutCubic).
using System;

namespace DG.Tweening
{
    public enum Ease
    {
        // The value of an Ease field nothing has set: DOTween's default ease (OutQuad) is used.
        Unset = 0,
        Linear = 1,
        InSine = 2,
        OutSine = 3,
        OutQuad = 6,
        InCubic = 8,
        OutCubic = 9,
    }

    public static class DOVirtual
    {
        /// <summary>The value between from and to at this fraction (0 to 1) of the way, eased.</summary>
        public static float EasedValue(float from, float to, float lifetimePercentage, Ease easeType)
        {
            return from + (to - from) * EaseCurves.Evaluate(easeType, lifetimePercentage, 1f);
        }
    }

    internal static class EaseCurves
    {
        private const double HalfPi = Math.PI / 2;

        /// <summary>The eased fraction (0 at the start, 1 at the end) at this time of the duration.</summary>
        internal static float Evaluate(Ease ease, float time, float duration)
        {
            if (duration <= 0f)
            {
                return 1f;
            }
            double t = time / (double) duration;
            switch (ease)
            {
                case Ease.Linear:
                    return (float) t;
                case Ease.InSine:
                    return (float) (1 - Math.Cos(t * HalfPi));
                case Ease.OutSine:
                    return (float) Math.Sin(t * HalfPi);
                case Ease.InCubic:
                    return (float) (t * t * t);
                case Ease.OutCubic:
                    t -= 1;
                    return (float) (t * t * t + 1);
                default:
                    // OutQuad, DOTween's default ease.
                    return (float) (-t * (t - 2));
            }
        }
    }
}
