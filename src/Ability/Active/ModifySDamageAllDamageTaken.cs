/*
 * Plays a fixed number of random hand dice for the owner and raises the owner's attack for the
 * current round. At round end it may punish a losing point total. Cast selects the dice through
 * SelectDiceByProgram, adds a round-scoped attack modifier and starts an effect coroutine that
 * finishes by leaving a lingering _4_b particle in _effect4B. At OnRoundEnd, the ability may have
 * been used and the owner may trail by more than the threshold while holding site dice. In that
 * case ProjectileCoroutine first fades that particle, then fires a projectile that deals damage
 * scaled by attack and site-dice count. _effect4B and _disappearSubscriber are shared by the
 * effect, clean-up and battle-end paths.
 */
using System;
using System.Collections;
using DG.Tweening;
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;
using Random = UnityEngine.Random;

namespace RensaNix.SyreTia.Ability.Active
{
    /// <summary>
    /// 随机打出若干手牌骰子并增加攻击力，回合结束时如果点数差超过阈值，按场上骰子数量造成伤害
    /// </summary>
    public class ModifySDamageAllDamageTaken : BaseActiveAbility
    {
        /// <summary>
        /// Number of dice Cast plays, and also the minimum hand size for activation.
        /// </summary>
        private int _playCards;
        /// <summary>
        /// Point gap the owner must exceed while behind to trigger the round-end damage.
        /// </summary>
        private int _pointThreshold;
        private float _attackModify;
        private float _upgradeAttackModify;

        /// <summary>
        /// Set by Cast and cleared at turn start; it blocks reuse and enables the round-end check.
        /// </summary>
        private bool _hasUsed;

        private Transform _effect4B;
        /// <summary>
        /// Subscription of the fade running in CleanEffect, disposed at battle end.
        /// </summary>
        private IDisposable _disappearSubscriber;

        public override ActiveAbilityType Type => ActiveAbilityType.ModifySDamageAllDamageTaken;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(4);

            _playCards = (int)parameters[0];
            _attackModify = parameters[1];
            _pointThreshold = (int)parameters[2];
            _upgradeAttackModify = parameters[3];
        }

        protected override void CheckCanActivate(bool forceCheck = false)
        {
            // Requires at least _playCards hand dice, so every random selection in Cast has a die
            // to pick.
            _canActivate = CanUse
                           && !_hasUsed
                           && Owner.HandDices.Count >= _playCards;
            NotifyCanActivateEvent();
        }

        public override void Cast(RoleEntity receiver)
        {
            _hasUsed = true;

            for (var i = 0; i < _playCards; i++)
            {
                // Count is read again on every pass, so each pick draws from the current hand
                // size.
                Owner.SelectDiceByProgram(ZzRandom.Range(0, Owner.HandDices.Count));
            }

            var attack = Owner.RoleState.GetAttribute(AttributeName.Attack);
            // Added as a round modifier tied to the current round, carrying the level-scaled value
            // from GetAttackModify.
            var modifier = new AttributeModifier(0, GetCurrentAttackModify(), Modifier.CurrentRound);
            attack.AddModifier(ModifierType.Round, modifier);

            ShowEffect().ToObservable().Subscribe();
            Owner.UpdateUIAfterSelectDice(true);
            CheckCanActivate();
            NotifyUsageEvent();
        }

        private IEnumerator ShowEffect()
        {
            _PoolManager.Spawn("ActiveAbility_3(4)_a", Owner.UIForm.EffectRoot);
            // The lingering particle appears 0.8 s after the cast and is stored so CleanEffect can
            // fade it later.
            yield return new WaitForSeconds(.8f);

            //4B特效不取消，用于技能4
            _effect4B = _PoolManager.Spawn("ActiveAbility_4_b", Owner.UIForm.EffectRoot);
        }

        protected override IEnumerator OnTurnStart()
        {
            _hasUsed = false;

            CheckCanActivate();
            NotifyUsageEvent();

            yield break;
        }

        public override IEnumerator OnRoundEnd()
        {
            if (_hasUsed)
            {
                var pointDiff = Owner.GetComparePoint();
                // pointDiff must be negative and its size strictly above the threshold: with
                // threshold 3, -5 triggers and -3 does not.
                if (pointDiff < 0 && Mathf.Abs(pointDiff) > _pointThreshold && Owner.SiteDices.Count > 0)
                {
                    var originalTrans = Owner.UIForm.EffectRoot;
                    var targetTrans = Owner.Enemy.UIForm.EffectRoot;

                    yield return ProjectileCoroutine(originalTrans, targetTrans, "ActiveAbility_4_c", "ActiveAbility_4_d", () =>
                    {
                        // Computed when the projectile lands; attack 4 with 3 site dice gives -12.
                        var value = -(Owner.RoleState.Attack * Owner.SiteDices.Count);
                        Owner.CastPhysicalEffect(Owner.Enemy, value);
                    });
                }
            }
        }

        protected IEnumerator ProjectileCoroutine(Transform originalTrans, Transform targetTrans, string projectile,
            string takenEffect, Action callback)
        {
            // The first delay covers the projectile flight before the hit and callback; the second
            // lets the hit effect play out.
            var delays = new[] { .78f, 1.5f };

            // Fades the lingering particle before the projectile is fired.
            yield return CleanEffect();
            _PoolManager.Spawn(projectile, originalTrans);
            yield return WaitForSeconds(delays[0]);
            _PoolManager.Spawn(takenEffect, targetTrans);
            callback?.Invoke();
            yield return WaitForSeconds(delays[1]);
        }

        private IEnumerator WaitForSeconds(float time)
        {
            // Zero or negative times skip the wait instead of yielding a zero-length
            // WaitForSeconds.
            if (time > 0)
                yield return new WaitForSeconds(time);
        }

        protected override IEnumerator OnRoundEndClear()
        {
            // The same fade also runs at round-end clean-up when no projectile was fired.
            yield return CleanEffect();
        }

        private IEnumerator CleanEffect()
        {
            if (_effect4B != null)
            {
                var animator = _effect4B.GetComponentInChildren<Animator>();
                // The yield waits for the Disappear animation, and only after it finishes is the
                // particle returned to the pool and both fields cleared.
                yield return _disappearSubscriber = animator.PlayAnimationCoroutine("Disappear")
                    .ToObservable()
                    .DoOnCompleted(() =>
                    {
                        _PoolManager.Despawn(_effect4B);
                        _effect4B = null;
                        _disappearSubscriber = null;
                    })
                    .ToYieldInstruction();
            }
        }

        protected override void OnBattleStart()
        {
            //不要删除4B
            _effect4B = null;
            // Only the fields are reset here; no particle is despawned.
            _disappearSubscriber = null;

            Owner.SiteDicesChangeListener += HandleSiteDiceChange;
        }

        private void HandleSiteDiceChange(object sender, int e)
        {
            CheckCanActivate();
            NotifyUsageEvent();
        }

        public override void OnBattleEnd()
        {
            if (_effect4B != null)
            {
                // Battle end despawns the particle at once, without the fade animation.
                _PoolManager.Despawn(_effect4B);
                _effect4B = null;
            }

            Owner.SiteDicesChangeListener -= HandleSiteDiceChange;
            _disappearSubscriber?.Dispose();
        }

        float GetCurrentAttackModify()
        {
            return GetAttackModify(CurrentLevel);
        }

        float GetAttackModify(int level)
        {
            // Linear in level: base 0.5 with upgrade 0.1 gives 0.7 at level 3.
            return _attackModify + ((level - 1) * _upgradeAttackModify);
        }

        public override string NextLevelCompareDesc
        {
            get
            {
                // The upgrade preview compares the next level's bonus with the current one;
                // CurrentLevelCompareDesc uses the previous level instead.
                var nextlevelAttackModify = GetAttackModify(CurrentLevel + 1);
                return ConstructUpgradeDesc(
                    new[] { true },
                    GetCompareValue(ToAbsPercent(nextlevelAttackModify), ToAbsPercent(GetCurrentAttackModify())));
            }
        }

        public override string CurrentLevelCompareDesc
        {
            get
            {
                var previousLevelAttackModify = GetAttackModify(CurrentLevel - 1);
                return ConstructUpgradeDesc(
                    new[] { true },
                    GetCompareValue(ToAbsPercent(GetCurrentAttackModify()), ToAbsPercent(previousLevelAttackModify)));
            }
        }

        public override string Description
        {
            // The description receives, in order, the dice count, the current attack bonus as a
            // percent and the point threshold.
            get { return ConstructDescription(_playCards, ToAbsPercent(GetCurrentAttackModify()), _pointThreshold); }
        }
    }
}
