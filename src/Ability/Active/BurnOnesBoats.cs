/*
 * Once per turn, selects random hand dice _tossCount times and adds modifiers to the owner's
 * physical damage and physical damage taken, with the attack bonus scaling by level. Availability
 * is rechecked at turn start, after each cast and whenever hand or site dice change, using
 * listeners added in OnBattleStart and removed in OnBattleEnd. A cast spawns two pooled effects.
 * The second stays until OnRoundEndClear plays its Disappear animation and despawns it, or until
 * OnBattleEnd despawns it directly.
 */
using System;
using System.Collections;
using UniRx;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;
using UnityEngine;

namespace RensaNix.SyreTia.Ability.Active
{
    public class BurnOnesBoats : BaseActiveAbility
    {
        public override ActiveAbilityType Type { get; } = ActiveAbilityType.BurnOnesBoats;

        /// <summary>
        /// Parameter order is toss count, base attack factor, damage-taken factor, and attack
        /// factor gain per level.
        /// </summary>
        int _tossCount;
        float _attackFactor;
        float _damageTakenFactor;
        float _attackFactorUpgrade;

        /// <summary>
        /// Set by Cast and cleared in OnTurnStart, which limits the ability to one cast per turn.
        /// </summary>
        bool _hasUsed;

        Transform _effect3B;
        /// <summary>
        /// Holds the Disappear animation subscription so that OnBattleEnd can dispose of it if the
        /// battle ends mid-animation.
        /// </summary>
        IDisposable _disappearSubscriber;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(4);
            _tossCount = (int)parameters[0];
            _attackFactor = parameters[1];
            _damageTakenFactor = parameters[2];
            _attackFactorUpgrade = parameters[3];
        }

        protected override void CheckCanActivate(bool forceCheck = false)
        {
            // Needs at least _tossCount dice both in hand and in the supplier's toss capacity; for
            // example, _tossCount 2 with one hand die gives false.
            _canActivate = CanUse
                           && !_hasUsed
                           && Owner.HandDices.Count >= _tossCount
                           && Owner.DiceSupplier.CanTossCount() >= _tossCount;
            NotifyCanActivateEvent();
        }

        public override void Cast(RoleEntity receiver)
        {
            _hasUsed = true;
            for (int i = 0; i < _tossCount; i++)
            {
                // HandDices.Count is reread on every pass, so each pick uses the hand's current
                // size.
                Owner.SelectDiceByProgram(ZzRandom.Range(0, Owner.HandDices.Count));
            }

            var attackAttr = Owner.RoleState.GetAttribute(AttributeName.PhysicalDamage);
            // The attack modifier uses the level-scaled factor, while the damage-taken modifier
            // uses the flat parameter.
            attackAttr.AddModifier(ModifierType.Round, new AttributeModifier(0, GetCurrentAttackFactor(), Modifier.CurrentRound));

            var attackTakenAttr = Owner.RoleState.GetAttribute(AttributeName.PhysicalDamageTaken);
            attackTakenAttr.AddModifier(ModifierType.Round, new AttributeModifier(0, _damageTakenFactor, Modifier.CurrentRound));

            // Runs the effect sequence as a UniRx observable without waiting, so Cast returns
            // before the 0.8 second delay ends.
            ShowEffect().ToObservable().Subscribe();
            Owner.UpdateUIAfterSelectDice();
            // _hasUsed is now true, so this recheck disables the button.
            CheckCanActivate();
            NotifyUsageEvent();
        }

        IEnumerator ShowEffect()
        {
            _PoolManager.Spawn("ActiveAbility_3(4)_a", Owner.UIForm.EffectRoot);
            yield return new WaitForSeconds(0.8f);
            _effect3B = _PoolManager.Spawn("ActiveAbility_3_b", Owner.UIForm.EffectRoot);
        }

        protected override IEnumerator OnTurnStart()
        {
            // Waits one frame before resetting, so the availability check sees state as of the
            // following frame.
            yield return null;
            _hasUsed = false;
            CheckCanActivate();
            NotifyUsageEvent();
        }

        protected override IEnumerator OnRoundEndClear()
        {
            if (_effect3B != null)
            {
                var animator = _effect3B.GetComponentInChildren<Animator>();
                // Waits for the Disappear animation; on completion the effect is despawned and
                // both fields are cleared.
                yield return _disappearSubscriber = animator.PlayAnimationCoroutine("Disappear").ToObservable().DoOnCompleted(() =>
                {
                    _PoolManager.Despawn(_effect3B);
                    _effect3B = null;
                    _disappearSubscriber = null;
                }).ToYieldInstruction();
            }
        }

        protected override void OnBattleStart()
        {
            // Clears any effect references carried over from a previous battle.
            _effect3B = null;
            _disappearSubscriber = null;
            Owner.SiteDicesChangeListener += HandleSiteDicesChange;
            Owner.HandDicesChangeListener += HandleHandDicesChange;
        }

        private void HandleHandDicesChange(object sender, int amount)
        {
            CheckCanActivate();
            NotifyUsageEvent();
        }

        private void HandleSiteDicesChange(object sender, int amount)
        {
            CheckCanActivate();
            NotifyUsageEvent();
        }

        public override void OnBattleEnd()
        {
            if (_effect3B != null)
            {
                _PoolManager.Despawn(_effect3B);
                _effect3B = null;
            }
            _disappearSubscriber?.Dispose();
            Owner.SiteDicesChangeListener -= HandleSiteDicesChange;
            Owner.HandDicesChangeListener -= HandleHandDicesChange;
        }

        private float GetCurrentAttackFactor()
        {
            return GetAttackFactor(CurrentLevel);
        }

        private float GetAttackFactor(int level)
        {
            // Linear scaling: with base 0.3 and gain 0.1, level 3 gives 0.3 + 2 * 0.1 = 0.5.
            return _attackFactor + (level - 1) * _attackFactorUpgrade;
        }

        public override string NextLevelCompareDesc
        {
            get
            {
                var nextAttackFactor = GetAttackFactor(CurrentLevel + 1);
                return ConstructUpgradeDesc(new[] { true}
                    ,GetCompareValue(ToAbsPercent(nextAttackFactor), ToAbsPercent(GetCurrentAttackFactor())));
            }
        }

        public override string CurrentLevelCompareDesc
        {
            get
            {
                // At level 1 this evaluates level 0, so with the example numbers above the shown
                // previous value is 0.2.
                var previousAttackFactor = GetAttackFactor(CurrentLevel - 1);
                return ConstructUpgradeDesc(new[] { true }, GetCompareValue(ToAbsPercent(GetCurrentAttackFactor())
                    , ToAbsPercent(previousAttackFactor)));
            }
        }

        public override string Description
        {
            get
            {
                // The argument order must match the template's placeholders: toss count, damage
                // taken, then attack factor.
                return ConstructDescription(_tossCount,ToAbsPercent(_damageTakenFactor),ToAbsPercent(GetCurrentAttackFactor()));
            }
        }
    }
}
