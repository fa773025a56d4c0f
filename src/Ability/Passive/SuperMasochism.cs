/*
 * Passive ability that draws dice each time the owner's accumulated Hp change reaches a set share
 * of max Hp. The sign of the percent parameter picks whether losses or gains count. The handler
 * listens to Hp changes through FocusedAttributes, and adds up the matching change between calls
 * in _hpChangeAggregate. That total is reset at each battle start, and the remainder is kept after
 * every payout.
 */
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Ability.Passive
{
    public class SuperMasochism : BasePassiveAbility
    {
        private float _hpPercent;
        private int _diceCount;

        /// <summary>
        /// Hp counted toward the next payout, always kept below one step size after a payout.
        /// </summary>
        private int _hpChangeAggregate;

        public override PassiveAbilityType Type { get; } = PassiveAbilityType.SuperMasochism;
        protected override AttributeName[] FocusedAttributes { get; } = { AttributeName.Hp };

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);

            CheckParameters(2);

            _hpPercent = parameters[0];
            _diceCount = (int)parameters[1];
        }

        protected override void HandleAttributeChange(object sender, AttributeChangeEventArgs args)
        {
            // The delta is truncated to int, so fractional Hp changes count as their whole part
            // only.
            int delta = (int)(args.CurrentValue - args.LastValue);
            // A negative _hpPercent counts damage and a positive one counts healing. With a zero
            // _hpPercent, nothing is ever counted.
            if ((_hpPercent < 0 && delta < 0) ||
                (_hpPercent > 0 && delta > 0))
            {
                _hpChangeAggregate += Mathf.Abs(delta);
                // One step is |_hpPercent| of MaxHp, clamped to at least 1 so the division below
                // cannot be by zero. For example, MaxHp 200 and -0.1 give a step of 20, and a
                // 45-point hit then gives a multiple of 2, leaving 5.
                int baseNum = (int)(Owner.RoleState.MaxHp * Mathf.Abs(_hpPercent));
                baseNum = baseNum == 0 ? 1 : baseNum;
                int multiple = _hpChangeAggregate / baseNum;
                if (multiple != 0)
                {
                    // The handler is not a coroutine and cannot yield. The replenish is handed to
                    // the CoroutineTaskManager to run later, and it draws multiple times
                    // _diceCount dice in one call.
                    var replenish = Owner.ReplenishDices(multiple * _diceCount, DrawCardType.Ability).ToYieldInstruction();
                    CoroutineTaskManager taskManager = GameManagerEntry.GetManager<CoroutineTaskManager>();
                    taskManager.AddTask(replenish);
                    PlayCastAnimation();
                    // Only whole steps are spent. The remainder carries forward, so repeated small
                    // hits add up across events.
                    _hpChangeAggregate = _hpChangeAggregate % baseNum;
                }
            }
        }

        /// <summary>
        /// Clears the carried Hp so that progress from a previous battle does not count toward the
        /// first payout.
        /// </summary>
        protected override void InitOnBattleStart()
        {
            _hpChangeAggregate = 0;
        }

        public override string Description => ConstructDesc(ToAbsPercent(_hpPercent), _diceCount);

        public override string CompareDesc(BasePassiveAbility other, BaseAbility.CompareType type)
        {
            SuperMasochism otherAbility = (SuperMasochism)other;

            return ConstructDesc(CompareAbsPercent(type, _hpPercent, otherAbility._hpPercent), CompareInt(type, _diceCount, otherAbility._diceCount));
        }
    }
}
