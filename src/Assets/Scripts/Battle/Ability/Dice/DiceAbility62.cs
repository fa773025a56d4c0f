/*
 * Grows the maximum point of one random enemy hand die of a chosen loader type, and destroys that
 * die once its new maximum passes a threshold. The scaling happens in the effect callback. The
 * threshold test runs only after the effect has been waited on, so it reads MaxPoint after the
 * effect has been applied.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    public class DiceAbility62 : BaseDiceAbility
    {
        private DiceLoaderType _loaderType;
        private float _percent;
        private int _pointThreshold;
        public override DiceAbilityType Type => DiceAbilityType.DiceAbility62;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            // Reads three values in order: loader type, a fractional percent (0.5 means plus
            // half), and a point threshold truncated to int.
            CheckParameters(3);
            _loaderType = (DiceLoaderType)parameters[0];
            _percent = parameters[1];
            _pointThreshold = (int)parameters[2];
        }

        public override void CheckProbabilityAfterToss()
        {
            IsCastable = true;
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            // With no matching enemy hand die, the cast ends after unhighlighting.
            if (Owner.Enemy.HandDices.Count(dice => dice.LoaderType == _loaderType) == 0)
            {
                yield return AnimateUnhighlight();
                yield break;
            }

            Coroutine animateCast = AnimateCast();

            List<DiceEntity> dices = Owner.Enemy.HandDices.Where(dice => dice.LoaderType == _loaderType).ToList();
            // Takes a random index into the filtered list, which the check above guarantees is not
            // empty.
            DiceEntity diceEntity = dices[ZzRandom.Range(0, dices.Count)];

            // Scales by 1 + _percent and truncates. MaxPoint 6 gives 9 with _percent 0.5, and 7
            // with 0.3 (7.8 cut down).
            yield return CastParseEffect(diceEntity.GetEffectRoot(),
                () => { diceEntity.MaxPoint = (int)(diceEntity.MaxPoint * (1 + _percent)); });

            // The comparison is strictly greater, so a MaxPoint equal to _pointThreshold keeps the
            // die. A removal is followed by an awaited hand UI refresh.
            if (diceEntity.MaxPoint > _pointThreshold)
            {
                receiver.RemoveHandDice(diceEntity, DiceEntity.DiceConsumeType.Destroy);
                yield return receiver.UpdateHandDicesUI(true);
            }

            yield return animateCast;
        }

        public override string Desc => ConstructDesc(GetLoaderTypeDesc(_loaderType), ToPercent(_percent),
            _pointThreshold);
    }
}
