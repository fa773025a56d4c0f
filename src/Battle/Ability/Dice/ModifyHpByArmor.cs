/*
 * A dice ability that rolls a chance when its die enters the hand. Its cast coroutine starts the
 * cast animation and runs a physical effect from caster to receiver, equal to the negated armor
 * the caster has when the effect runs. It waits for the effect and then the animation.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    /// <summary>
    /// 概率按自身的 Armor 值对目标造成效果
    /// </summary>
    public class ModifyHpByArmor : BaseDiceAbility
    {
        /// <summary>
        /// Chance compared against ZzRandom.Value once in OnAddHand.
        /// </summary>
        private float _prob;

        private DiceAbilityType _type = DiceAbilityType.ModifyHpByArmor;

        public ModifyHpByArmor()
        {
        }

        public override DiceAbilityType Type => _type;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);

            _prob = parameters[0];
        }

        public override void OnAddHand()
        {
            // A roll of 0.4 with _prob 0.5 sets IsCastable; this class only writes the flag and
            // never reads it.
            IsCastable = ZzRandom.Value <= _prob;
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            var animateCast = AnimateCast();
            // Armor is read inside the lambda, so it is the value when the effect runs. With armor
            // 4 the receiver gets an effect of -4; with armor 0 the effect is 0.
            yield return CastParseEffect(null, () => { caster.CastPhysicalEffect(receiver, -caster.RoleState.Armor); });
            yield return animateCast;
        }

        public override string Desc => ConstructDesc(ToPercent(_prob));

        public override string CompareInfo<T>(T other, CompareType type)
        {
            var abilityOther = other as ModifyHpByArmor;

            var comparePercent = ComparePercent(type, _prob, abilityOther._prob);

            return ConstructDesc(comparePercent);
        }
    }
}
