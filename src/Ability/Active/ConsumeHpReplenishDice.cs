/*
 * Converts a level-scaled share of maximum HP into replenished dice. It can be cast repeatedly
 * within a turn as long as the HP percent stays above the cost, and it is rechecked after each
 * cast.
 */
using System.Collections;
using UniRx;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Ability.Active
{
    public class ConsumeHpReplenishDice : BaseActiveAbility
    {
        public override ActiveAbilityType Type { get; } = ActiveAbilityType.ConsumeHpReplenishDice;

        /// <summary>
        /// Parameter order is HP cost fraction, dice count, and cost gain per level.
        /// </summary>
        float _hpPercent;
        int _diceCount;
        float _hpPercentUpgrade;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(3);
            _hpPercent = parameters[0];
            _diceCount = (int)parameters[1];
            _hpPercentUpgrade = parameters[2];
        }

        protected override void CheckCanActivate( bool forceCheck = false)
        {
            // The comparison is strict: with a cost of 0.2 and HP at exactly 20%, the ability is
            // unavailable. There is no once-per-turn flag.
            _canActivate = CanUse 
                        && Owner.RoleState.HpPercent > GetCurrentHpPercent();
            NotifyCanActivateEvent();
        }

        protected override IEnumerator OnTurnStart()
        {
            yield return null;
            NotifyUsageEvent();
        }

        public override void Cast(Role.RoleEntity receiver)
        {
            // The cast truncates toward zero; for example, MaxHp 55 at 0.1 gives 5. A cost of 0
            // skips the HP effect entirely.
            var hpConsume = (int)(Owner.RoleState.MaxHp * GetCurrentHpPercent());
            if (hpConsume != 0)
            {
                Owner.TakeTrueEffect(-hpConsume);
            }
            // Turning the result into a yield instruction starts the replenishment, but Cast does
            // not wait for it to finish.
            Owner.ReplenishDices(_diceCount, DrawCardType.Ability).ToYieldInstruction();
            _PoolManager.Spawn("ActiveAbility_1_a", Owner.UIForm.EffectRoot);
            CheckCanActivate();
            NotifyUsageEvent();
        }

        private float GetHpPercent(int level)
        {
            // Cost grows linearly; for example, 0.1 base with 0.05 gain gives 0.2 at level 3.
            return _hpPercent + (level - 1) * _hpPercentUpgrade;
        }

        private float GetCurrentHpPercent()
        {
            return GetHpPercent(CurrentLevel);
        }

        public override string NextLevelCompareDesc
        {
            get
            {
                float nextHpPercent = GetHpPercent(CurrentLevel + 1);
                return ConstructUpgradeDesc(new[] { true },
                    GetCompareValue(ToAbsPercent(nextHpPercent), ToAbsPercent(GetCurrentHpPercent())));
            }
        }

        public override string CurrentLevelCompareDesc
        {
            get
            {
                float previousHpPercent = GetHpPercent(CurrentLevel - 1);
                return ConstructUpgradeDesc(new[] { true }, GetCompareValue(ToAbsPercent(GetCurrentHpPercent())
                    , ToAbsPercent(previousHpPercent)));
            }
        }

        public override string Description
        {
            get
            {
                // Both values are shown as absolute numbers.
                return ConstructDescription(ToAbsPercent(GetCurrentHpPercent()),_diceCount.ToAbs());
            }
        }
    }
}
