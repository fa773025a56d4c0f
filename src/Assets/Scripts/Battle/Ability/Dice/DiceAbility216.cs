/*
 * Heals a chosen target by a percentage when this card is recycled. The target kind and the
 * percent come from the two parameters, and the target is resolved only at recycle time.
 */
using System;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    /// <summary>
    /// 门票3
    /// 本牌回收后目标恢复x%血量
    /// </summary>
    public class DiceAbility216 : BaseDiceAbility
    {
        public override DiceAbilityType Type => DiceAbilityType.DiceAbility216;

        private AbilityTarget _abilityTarget;
        private float _hpPercent;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);

            // The float is truncated to int before it becomes an AbilityTarget, so 1.9 selects the
            // same target as 1.
            _abilityTarget = (AbilityTarget)(int)parameters[0];
            _hpPercent = parameters[1];
        }

        public override void OnRecycle()
        {
            // The target is looked up at every recycle, not once at parse time.
            var target = GetAbilityTarget(_abilityTarget);

            target.TakeTrueEffectPercent(_hpPercent, true);
        }

        /// <summary>
        /// The percent is shown as an absolute value.
        /// </summary>
        public override string Desc => ConstructDesc(ToAbsPercent(_hpPercent));

        public override string CompareInfo<T>(T other, BaseAbility.CompareType type)
        {
            var d = other as DiceAbility216;
            return ConstructDesc(
                CompareAbsPercent(type, _hpPercent, d._hpPercent));
        }
    }
}
