/*
 * Plays a named state on an Animator and calls back once that state finishes, as a singleton. Both
 * PlayAnimation overloads start the same coroutine on this component. The wait therefore ends
 * early, and no callback fires, if this object is deactivated or destroyed.
 */
using System.Collections;
using UnityEngine;
using RensaNix.SyreTia.GameFramework.Template;

namespace RensaNix.SyreTia.GameFramework.Base
{
    public class AnimationHelper : SingletonBehaviour<AnimationHelper>
    {
        public delegate void OnAnimationComplete();

        public Coroutine PlayAnimation(Animator animator, string animationName,
            OnAnimationComplete onAnimationComplete)
        {
            return StartCoroutine(PlayAnimationCoroutine(animator, animationName, onAnimationComplete));
        }

        public Coroutine PlayAnimation(Animator animator, string animationName)
        {
            return StartCoroutine(PlayAnimationCoroutine(animator, animationName, null));
        }

        public IEnumerator PlayAnimationCoroutine(Animator animator, string animationName,
            OnAnimationComplete onAnimationComplete)
        {
            animator.Play(animationName);
            // 等待动画开始
            while (!animator.GetCurrentAnimatorStateInfo(0).IsName(animationName)){
                yield return null;
            }
            // Only layer 0 is checked. The wait is the clip length times the unplayed part of the
            // current loop: a 2-second state at normalizedTime 1.25 waits 2 × 0.75 = 1.5 seconds.
            AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
            // 获取当前动画的时长（秒）
            var waitTime = stateInfo.length*(1-stateInfo.normalizedTime%1);
            yield return new WaitForSeconds(waitTime);
            onAnimationComplete?.Invoke();
        }
    }
}
