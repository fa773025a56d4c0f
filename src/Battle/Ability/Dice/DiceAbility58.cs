/*
 * Applies a true effect to either the enemy or the owner, scaled by the number of dice on both
 * sites together. The count is taken when the cast starts, and the effect is applied in the effect
 * callback while the cast animation plays.
 */
using System.Collections;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    public class DiceAbility58 : BaseDiceAbility
    {
        private int _hpEachCard;

        private AbilityTarget _target;

        public override DiceAbilityType Type => DiceAbilityType.DiceAbility58;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _target = (AbilityTarget)parameters[0];
            _hpEachCard = (int)parameters[1];
        }

        public override void CheckProbabilityAfterToss()
        {
            IsCastable = true;
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            // Counted when the cast starts, before any effect runs: 3 own and 2 enemy site dice
            // give 5.
            var count = Owner.SiteDices.Count + Owner.Enemy.SiteDices.Count;
            // Any target value other than Enemy resolves to the owner.
            RoleEntity targetEntity = _target == AbilityTarget.Enemy ? Owner.Enemy : Owner;

            Coroutine animateCast = AnimateCast();

            // The amount is applied inside the effect callback. 5 dice with _hpEachCard -2 pass
            // -10, while Desc shows only 2.
            yield return CastParseEffect(null, () => { targetEntity.TakeTrueEffect(count * _hpEachCard); });

            yield return animateCast;
        }

        public override string Desc => ConstructDesc(ToAbsInt(_hpEachCard));

        public override string CompareInfo<T>(T other, CompareType type)
        {
            var otherAbility = other as DiceAbility58;
            // other must be a DiceAbility58, and the values are compared by absolute size.
            return ConstructDesc(CompareAbsInt(type, _hpEachCard, otherAbility._hpEachCard));
        }
    }
}
