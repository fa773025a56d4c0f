/*
 * Once per turn, when the owner has armor and no site dice, deals physical damage to the enemy
 * equal to a level-scaled share of the owner's armor. Cast marks the ability as used and hands an
 * animated coroutine to CoroutineTaskManager. The coroutine's subscribe hook ends the player's
 * turn and locks the ability button, and its completion hook unlocks it. Armor and site-dice
 * listeners added at battle start trigger rechecks and are removed at battle end.
 */
using System;
using System.Collections;
using DG.Tweening;
using UniRx;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Battle;
using UnityEngine;

namespace RensaNix.SyreTia.Ability.Active
{
    public class DamageByRemoveArmor : BaseActiveAbility
    {
        public override ActiveAbilityType Type { get; } = ActiveAbilityType.DamageByRemoveArmor;

        float _percent;
        float _upgradePercent;

        /// <summary>
        /// Set by Cast and reset in OnTurnStart, which limits the ability to one cast per turn.
        /// </summary>
        bool _hasUsed;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _percent = parameters[0];
            _upgradePercent = parameters[1];
        }

        protected override void CheckCanActivate(bool forceCheck = false)
        {
            // Requires positive armor and an empty site dice list, in addition to the turn and
            // once-per-turn checks.
            _canActivate = CanUse
                        && !_hasUsed
                        && Owner.RoleState.Armor > 0
                        && Owner.SiteDices.Count == 0;
            NotifyCanActivateEvent();
        }

        protected override void OnBattleStart()
        {
            var armorAttr = Owner.RoleState.GetAttribute(AttributeName.Armor);
            // The listener is removed again in OnBattleEnd, so each battle registers it exactly
            // once.
            armorAttr.AddListener(HandleArmorChange, true);
            Owner.SiteDicesChangeListener += HandleSiteDicesChange;
        }

        private void HandleSiteDicesChange(object sender, int i)
        {
            CheckCanActivate();
            NotifyUsageEvent();
        }

        private void HandleArmorChange(object sender, AttributeChangeEventArgs attributeChangeEventArgs)
        {
            CheckCanActivate();
            NotifyUsageEvent();
        }

        public override void OnBattleEnd()
        {
            var armorAttr = Owner.RoleState.GetAttribute(AttributeName.Armor);
            armorAttr.RemoveListener(HandleArmorChange);
            Owner.SiteDicesChangeListener -= HandleSiteDicesChange;
        }

        protected override IEnumerator OnTurnStart()
        {
            yield return null;
            _hasUsed = false;
            CheckCanActivate();
            NotifyUsageEvent();
        }

        public override void Cast(RoleEntity receiver)
        {
            // The flag is set and listeners are notified before any animation, so the button turns
            // off immediately.
            _hasUsed = true;
            CheckCanActivate();
            NotifyUsageEvent();
            // The start and end hooks wrap the coroutine, so the button lock spans the whole
            // animation and damage step.
            var castSubscriber = CastCoroutine().ToObservable()
                .DoOnSubscribe(OnCastStart)
                .DoOnCompleted(OnCastEnd)
                .ToYieldInstruction();
            Debug.Log("Active6 Add Task");
            var coroutineTaskManager = GameManagerEntry.GetManager<CoroutineTaskManager>();
            coroutineTaskManager.AddTask(castSubscriber);

        }

        private void OnCastStart()
        {
            Owner.UIForm.UIActiveAbilityButton.LockInteractable = true;
            ((PlayerEntity)Owner).EndTurn();
        }

        private void OnCastEnd()
        {
            Owner.UIForm.UIActiveAbilityButton.LockInteractable = false;
        }

        protected override IEnumerator CastCoroutine()
        {
            // Armor is read before the 1.8 seconds of animation, so later armor changes do not
            // affect the hit. Example: armor 40 at 0.5 gives (int)(-40 * 0.5) = -20, which is
            // passed to CastPhysicalEffect.
            var damage = -Owner.RoleState.Armor;
            _PoolManager.Spawn("ActiveAbility_5(6)_a",Owner.UIForm.EffectRoot);
            yield return new WaitForSeconds(0.8f);
            var effect6B = _PoolManager.Spawn("ActiveAbility_6_b", Owner.UIForm.EffectRoot);
            // Waits for the one-second tween toward the enemy; the impact effect spawns on
            // completion, before damage is applied.
            yield return effect6B.DOMove(Owner.Enemy.UIForm.EffectRoot.position,1).OnComplete(()=>
            {
                _PoolManager.Spawn("ActiveAbility_6_c", Owner.Enemy.UIForm.EffectRoot);
            }).WaitForCompletion();
            Owner.CastPhysicalEffect(Owner.Enemy, (int)(damage * GetCurrentArmorPercent()));
        }

        private float GetCurrentArmorPercent()
        {
            return GetArmorPercent(CurrentLevel);
        }

        private float GetArmorPercent(int level)
        {
            // Scales linearly; for example, 0.5 base with 0.1 gain gives 0.7 at level 3 and 0.4 at
            // level 0.
            return _percent + (level - 1) * _upgradePercent;
        }

        public override string NextLevelCompareDesc
        {
            get
            {
                float nextArmorPercent = GetArmorPercent(CurrentLevel + 1);
                return ConstructUpgradeDesc(new[] { true },
                    GetCompareValue(ToAbsPercent(nextArmorPercent), ToAbsPercent(GetCurrentArmorPercent())));
            }
        }

        public override string CurrentLevelCompareDesc
        {
            get
            {
                float previousArmorPercent = GetArmorPercent(CurrentLevel - 1);
                return ConstructUpgradeDesc(new[] { true }, GetCompareValue(ToAbsPercent(GetCurrentArmorPercent())
                    , ToAbsPercent(previousArmorPercent)));
            }
        }

        public override string Description
        {
            get
            {
                return ConstructDescription(ToAbsPercent(GetCurrentArmorPercent()));
            }
        }
    }
}
