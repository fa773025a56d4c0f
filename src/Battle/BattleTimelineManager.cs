/*
 * Plays battle transition animations on animator lists assigned in the inspector: enter, exit, and
 * a shake that also shakes every passive ability icon of the player and the enemy. The enter and
 * exit methods are coroutines that start their animations at once and then wait a fixed 1.6 or 0.5
 * seconds, so callers yielding on them resume after that delay. The battle manager is looked up in
 * Start, so PlayShake needs Start to have run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.UI;

namespace RensaNix.SyreTia.Battle
{
    public class BattleTimelineManager : GameManagerComponent
    {
        [SerializeField] private List<PlayableAsset> _playableAssets;
        [SerializeField] private List<Animator> _enterBattleAnimators;
        [SerializeField] private List<Animator> _shakeAnimators;
        [SerializeField] private List<Animator> _exitBattleAnimators;


        private BattleManager _battleManager;
        void Start()
        {
            _battleManager = GameManagerEntry.GetManager<BattleManager>();
        }

        public void PlayShake()
        {
            foreach (var animator in _shakeAnimators)
            {
                animator.Play("Shake");
            }

            foreach (var uiTipsPassiveAbility in _battleManager.PlayerEntity.UIForm.UIPassiveAbilityIcons)
            {
                uiTipsPassiveAbility.PlayAnimationImmediate(AnimationNames.UIPassiveAbility.Shake);
            }
            
            foreach (var uiTipsPassiveAbility in _battleManager.EnemyEntity.UIForm.UIPassiveAbilityIcons)
            {
                uiTipsPassiveAbility.PlayAnimationImmediate(AnimationNames.UIPassiveAbility.Shake);
            }

        }
        public IEnumerator PlayEnterBattle()
        {
            foreach (var animator in _enterBattleAnimators)
            {
                animator.Play("Enter");
            }

            // The delay is fixed rather than read from the animators, so callers resume after 1.6
            // seconds whatever the clip length.
            yield return new WaitForSeconds(1.6f);
        }

        public IEnumerator PlayExitBattle()
        {
            foreach (var animator in _exitBattleAnimators)
            {
                animator.Play("Exit");
            }

            // The exit clips are likewise given a fixed 0.5 seconds, independent of their actual
            // length.
            yield return new WaitForSeconds(0.5f);
        }
    }
}
