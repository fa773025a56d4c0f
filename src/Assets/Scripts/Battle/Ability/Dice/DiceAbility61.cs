/*
 * Gives the die a chance, rolled when it enters the hand, to raise its own base point to its
 * maximum when it is cast.
 */
using System.Collections;
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    public class DiceAbility61 : BaseDiceAbility
    {
        private float _prob;

        public override DiceAbilityType Type => DiceAbilityType.DiceAbility61;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _prob = parameters[0];
        }

        public override void OnAddHand()
        {
            // Rolled on each entry into the hand rather than after the toss. The die is castable
            // when ZzRandom.Value is not above _prob.
            IsCastable = ZzRandom.Value <= _prob;
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            Coroutine animateCast = AnimateCast();
            yield return CastParseEffect(null, () =>
            {
                // Runs inside the effect callback. The die's base point becomes its MaxPoint, so a
                // 2 on a die with maximum 6 becomes 6, and the caster's site UI is then refreshed.
                _diceEntity.SetBasePoint(_diceEntity.MaxPoint, false);
                caster.UIForm.UpdateSiteUI();
            }).ToYieldInstruction();
            yield return animateCast;
        }

        public override string Desc => ConstructDesc(ToPercent(_prob));

        /// <summary>
        /// other must be a DiceAbility61; any other type makes the cast yield null and the field
        /// access throw.
        /// </summary>
        public override string CompareInfo<T>(T other, CompareType type)
        {
            var otherAbility = other as DiceAbility61;
            return ConstructDesc(ComparePercent(type, _prob, otherAbility._prob));
        }
    }
}
