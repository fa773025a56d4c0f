using System.Collections;
using UnityEngine;
using RensaNix.SyreTia.GameFramework.Base;

namespace RensaNix.SyreTia.Utility
{
    public static class AnimatorExtension
    {
        /// <summary>
        /// 播放动画
        /// Plays the state and returns the coroutine that waits for the end of its current loop,
        /// so callers can yield on it. The coroutine runs on the AnimationHelper singleton, not on
        /// the animator's object, so it still finishes when that object is hidden or disabled
        /// meanwhile.
        /// </summary>
        public static Coroutine PlayAnimation(this Animator animator, string animationName)
        {
            return AnimationHelper.Instance.PlayAnimation(animator, animationName);
        }

        /// <summary>
        /// Same as above, and onAnimationComplete (which may be null) is called once the loop has
        /// ended.
        /// </summary>
        public static Coroutine PlayAnimation(this Animator animator, string animationName,
            AnimationHelper.OnAnimationComplete onAnimationComplete)
        {
            return AnimationHelper.Instance.PlayAnimation(animator, animationName, onAnimationComplete);
        }

        /// <summary>
        /// The waiting routine itself, not started: it plays the state when first stepped and ends
        /// with the state's current loop. Callers run it themselves, e.g. through ToObservable.
        /// </summary>
        public static IEnumerator PlayAnimationCoroutine(this Animator animator, string animationName)
        {
            return AnimationHelper.Instance.PlayAnimationCoroutine(animator, animationName, null);
        }
    }
}
