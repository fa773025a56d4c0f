/*
 * Turns the owner's dice plays into direct damage for the rest of the turn. Cast marks the ability
 * as used, increments the owner's SkipRound counter and starts a particle sequence over the hand
 * dice without waiting for it. After that, each BeforePlayCard call flies a particle to the enemy
 * and, when it lands, deals physical damage scaled from the owner's attack. The _hasUsed flag
 * gates both activation and the per-card damage, and it is cleared at round start and at turn
 * start. OnTurnEnd fades the marker particles left on the hand dice and later despawns them.
 */
using System;
using System.Collections;
using DG.Tweening;
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;
using Random = UnityEngine.Random;

namespace RensaNix.SyreTia.Ability.Active
{
    /// <summary>
    /// 通过丢骰子来给对手造成伤害
    /// 使用后本轮每打出一个手牌骰子，按自身攻击力的一定比例对对手造成伤害，至少1点。
    /// </summary>
    public class DamageByTossDice : BaseActiveAbility
    {
        /// <summary>
        /// Damage ratio of attack at level 1; each level above 1 adds _upgradePercent (see
        /// GetAttackPercent).
        /// </summary>
        private float _attackPercent;
        private float _upgradePercent;
        /// <summary>
        /// Set by Cast; while true the ability cannot be activated again and every played card
        /// deals damage.
        /// </summary>
        private bool _hasUsed;

        public override ActiveAbilityType Type => ActiveAbilityType.DamageByTossDice;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            // Expects two values: the base percent, then the per-level increase.
            CheckParameters(2);

            _attackPercent = parameters[0];
            _upgradePercent = parameters[1];
        }

        protected override void CheckCanActivate(bool forceCheck = false)
        {
            _canActivate = CanUse && !_hasUsed;
            NotifyCanActivateEvent();
        }

        public override void Cast(RoleEntity receiver)
        {
            _hasUsed = true;
            Owner.SkipRound += 1;

            // The effect coroutine is subscribed without keeping the subscription, so it runs on
            // its own and Cast returns at once.
            ShowEffect().ToObservable().Subscribe();

            // Rechecked after _hasUsed is set so the button reports that it can no longer be
            // activated.
            CheckCanActivate();
            NotifyUsageEvent();
        }

        protected override void BeforePlayCard(DiceEntity diceEntity)
        {
            // Cards played before the cast in this turn deal nothing.
            if (!_hasUsed)
                return;

            var particle = _PoolManager.Spawn("ActiveAbility_5_d", diceEntity.UIHandDice.EffectRoot);
            particle.SetParent(Owner.UIForm.EffectRoot);
            particle.DOMove(Owner.Enemy.UIForm.EffectRoot.position, .5f)
                .OnComplete(() =>
                {
                    _PoolManager.Spawn("ActiveAbility_5_e", Owner.Enemy.UIForm.EffectRoot);
                    // The damage is negative and the int cast truncates it toward zero. For
                    // example, attack 10 at 0.05 gives -0.5, which truncates to 0, and the next
                    // check turns that into -1, so each card deals at least 1.
                    var value = (int)(-Owner.RoleState.Attack * GetCurrentAttackPercent());
                    if (value == 0)
                        value = -1;
                    Owner.CastPhysicalEffect(Owner.Enemy, value);
                });
        }

        private IEnumerator ShowEffect()
        {
            _PoolManager.Spawn("ActiveAbility_5(6)_a", Owner.UIForm.EffectRoot);
            yield return new WaitForSeconds(.3f);

            // Each hand die gets its own particle, started i*0.1 s apart (0, 0.1, 0.2 s...). The
            // particle follows a random 10-point curve and leaves a _c marker on the die when it
            // arrives.
            for (var i = 0; i < Owner.HandDices.Count; i++)
            {
                var dice = Owner.HandDices[i];
                Observable.Timer(TimeSpan.FromSeconds(i * .1f)).Subscribe(_ =>
                {
                    var particle = _PoolManager.Spawn("ActiveAbility_5_b", Owner.UIForm.EffectRoot);
                    var curve = RandomCurve.CreateCurve(particle.position, dice.UIHandDice.Root.position, 10f);
                    var path = curve.GetPath(10);
                    particle.DOPath(path, .3f, PathType.Linear, PathMode.Full3D, 10)
                        .OnComplete(() =>
                        {
                            _PoolManager.Spawn("ActiveAbility_5_c", dice.UIHandDice.EffectRoot);
                        });
                });
            }
        }

        public override void OnRoundStart(int round)
        {
            // Cleared here and again at turn start, so the per-card damage stops at the next turn
            // start.
            _hasUsed = false;
        }

        protected override IEnumerator OnTurnStart()
        {
            _hasUsed = false;
            CheckCanActivate();
            NotifyUsageEvent();
            yield break;
        }

        protected override void OnTurnEnd()
        {
            var effects = _PoolManager.GetSpawnedItems("ActiveAbility_5_c");
            // Nothing to fade when no marker particles are spawned.
            if (effects.Count == 0)
                return;

            foreach (var effect in effects)
            {
                var animator = effect.GetComponentInChildren<Animator>();
                animator.Play("Disappear");
            }

            // The four-second delay lets the Disappear animation play before every _c marker is
            // returned to the pool.
            Observable.Timer(TimeSpan.FromSeconds(4)).Subscribe(_ =>
            {
                _PoolManager.DespawnAllOfItem("ActiveAbility_5_c");
            });
        }

        float GetCurrentAttackPercent()
        {
            return GetAttackPercent(CurrentLevel);
        }

        float GetAttackPercent(int level)
        {
            // Linear in level: base 0.2 with upgrade 0.05 gives 0.2 at level 1 and 0.3 at level 3.
            return _attackPercent + ((level - 1) * _upgradePercent);
        }

        public override string NextLevelCompareDesc
        {
            get
            {
                // The upgrade preview compares the next level's percent with the current one;
                // CurrentLevelCompareDesc does the same against the previous level.
                var nextLevelAttackPercent = GetAttackPercent(CurrentLevel + 1);
                return ConstructUpgradeDesc(
                    new[] { true },
                    GetCompareValue(nextLevelAttackPercent.ToAbsPercent(), GetCurrentAttackPercent().ToAbsPercent()));
            }
        }

        public override string CurrentLevelCompareDesc
        {
            get
            {
                var previousAttackPercent = GetAttackPercent(CurrentLevel - 1);
                return ConstructUpgradeDesc(
                    new[] { true },
                    GetCompareValue(GetCurrentAttackPercent().ToAbsPercent(), previousAttackPercent.ToAbsPercent()));
            }
        }

        public override string Description
        {
            get { return ConstructDescription(GetCurrentAttackPercent().ToAbsPercent()); }
        }
    }
}
