/*
 * Adds a fixed value to the owner's crit calculation when cast, using a probability rolled as the
 * dice enters the hand.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    /// <summary>
    /// 骰子暴击倍率修正
    /// </summary>
    public class CritModify : BaseDiceAbility
    {
        public override DiceAbilityType Type => DiceAbilityType.CritModify;

        private float _prob;
        private float _value;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _prob = parameters[0];
            // Parameters are [probability, crit value].
            _value = parameters[1];
        }

        public override void OnAddHand()
        {
            IsCastable = ZzRandom.Value <= _prob;
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            // The crit value is added before the visuals; the animation is started first and the
            // effect is awaited before the animation.
            Owner.RoleState.CritCalc.AddCrit(_value);
            var animateCast = AnimateCast();
            yield return CastParseEffect();
            yield return animateCast;
        }

        /// <summary>
        /// The probability is shown as a signed percent and the crit value as an absolute percent.
        /// </summary>
        public override string Desc => ConstructDesc(ToPercent(_prob), ToAbsPercent(_value));

        public override string CompareInfo<T>(T other, BaseAbility.CompareType type)
        {
            var temp = other as CritModify;
            // Assumes other is a CritModify; any other type makes temp null.
            return ConstructDesc(ComparePercent(type, _prob, temp._prob), CompareAbsPercent(type, _value, temp._value));
        }
    }
}
