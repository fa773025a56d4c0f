/*
 * Applies a timed modifier to the owner's physical-damage-taken attribute for a set number of
 * rounds. It then plays a parse effect with no target, followed by the cast animation, and always
 * casts without checking any condition.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;
using UniRx;
using UnityEngine;

namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    // X回合物理伤害减少X%
    public class DiceAbility49 : BaseDiceAbility
    {
        public override DiceAbilityType Type { get; } = DiceAbilityType.DiceAbility49;

        private float _damageTakenPercent;
        private int _round;
        
        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);

            // Unlike the other parameters, this one stays a float because it is a percentage; the
            // round count truncates to an int.
            _damageTakenPercent = parameters[0];
            _round = (int) parameters[1];
        }

        public override void CheckProbabilityAfterToss()
        {
            IsCastable = true;
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            var physicalDamageTaken = Owner.RoleState.GetAttribute(AttributeName.PhysicalDamageTaken);
            // The percentage goes in the second argument with a flat part of 0, the reverse of the
            // total-point modifiers. The third argument is the duration, here _round instead of
            // the current round.
            var modifier = new AttributeModifier(0, _damageTakenPercent, _round);
            physicalDamageTaken.AddModifier(ModifierType.Round, modifier);
            
            var animateCast = AnimateCast();
            
            yield return CastParseEffect(null, null);
            
            yield return animateCast;
        }
        
        public override string Desc => ConstructDesc(ToAbsPercent(_damageTakenPercent), _round);
        
        public override string CompareInfo<T>(T other, CompareType type)
        {
            // The other ability must be a DiceAbility49; otherwise the as-cast yields null, and
            // reading its fields throws.
            var ability = other as DiceAbility49;
            return ConstructDesc(
                CompareAbsPercent(type, _damageTakenPercent, ability._damageTakenPercent),
                CompareInt(type, _round, ability._round)
            );
        }
    }
}
