/*
 * Dice ability that, when it triggers, raises the caster's attack by a fixed amount for the
 * current round. Whether it triggers is rolled when the dice enters the hand. The evaluation hooks
 * report the gain only when IsCastable is set, or always in the nondeterministic case.
 */
using System.Collections;
using UnityEngine;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Ability.Entity
{
    public class AttackUpAbility : BaseDiceAbility
    {
        private int _value;
        private float _probability;

        public override DiceAbilityType Type => DiceAbilityType.AttackUp;

        /// <summary>
        /// Expects parameters[0] as the trigger probability and parameters[1] as the attack bonus,
        /// truncated to int by the cast.
        /// </summary>
        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _probability = parameters[0];
            _value = (int) parameters[1];
        }
        
        public override void OnAddHand()
        {
            // Rolled once per entry into the hand: the ability is castable when the draw is at
            // most _probability.
            IsCastable = Utility.ZzRandom.Value <= _probability;
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            // The animation enumerator is obtained first but only yielded after the effect has
            // played and the attack has been raised.
            var animateCast = AnimateCast();
            yield return CastParseEffect();
            caster.ModifyAttack(_value, Modifier.CurrentRound);
            yield return animateCast;
        }

        public override string Desc => ConstructDesc(ToPercent(_probability), ToAbsInt(_value));

        /// <summary>
        /// other must be an AttackUpAbility; its probability and bonus are shown beside this one's
        /// in the same description template.
        /// </summary>
        public override string CompareInfo<T>(T other, CompareType type)
        {
            var temp = other as AttackUpAbility;
            var comparePercent = ComparePercent(type, _probability, temp._probability);
            var compareAbsInt = CompareAbsInt(type, _value, temp._value);

            return ConstructDesc(comparePercent, compareAbsInt);
        }
        
        public override void DeterminacyEvaluate()
        {
            // The deterministic estimate counts the bonus only if the roll already succeeded,
            // while the nondeterministic one below assumes it will.
            Evaluation.SelfAttack = IsCastable ? _value : 0;
        }

        public override void NondeterminacyEvaluate()
        {
            Evaluation.SelfAttack = _value;
        }
    }
}
