/*
 * Turns this die into a copy of the first enemy site die of a chosen loader type, taking that
 * die's point range and current point. The die's own modifiers are dropped, and the site UI
 * refresh overlaps the parsed effect.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;

namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    public class DiceAbility54 : BaseDiceAbility
    {
        private DiceLoaderType _loaderType;

        public override DiceAbilityType Type => DiceAbilityType.DiceAbility54;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _loaderType = (DiceLoaderType)parameters[0];
        }

        public override void CheckProbabilityAfterToss()
        {
            IsCastable = true;
        }

        protected override IEnumerator CastCoroutine(Role.RoleEntity caster, Role.RoleEntity receiver)
        {
            // The first match in site order is copied; there is no random choice.
            List<DiceEntity> diceEntities = Owner.Enemy.SiteDices.Where(dice => dice.LoaderType == _loaderType)
                .ToList();
            if (diceEntities.Count == 0)
            {
                yield return AnimateUnhighlight();
                yield break;
            }

            Coroutine animateCast = AnimateCast();

            DiceEntity targetDice = diceEntities[0];
            // The range is copied before the point, and modifiers are cleared before the new base
            // point is set. The die ends with the copied range and point and none of its earlier
            // modifiers.
            _diceEntity.MaxPoint = targetDice.MaxPoint;
            _diceEntity.MinPoint = targetDice.MinPoint;
            _diceEntity.CleanModifiers();
            _diceEntity.SetBasePoint(targetDice.Point, true);

            // ToYieldInstruction subscribes at once, so the effect runs while the site UI update
            // below is awaited. Both finish before the animation is awaited.
            var yieldInstruction =
                CastParseEffect().ToYieldInstruction();

            yield return Owner.UIForm.UpdateSiteUI();
            yield return yieldInstruction;
            yield return animateCast;
        }

        public override string Desc => ConstructDesc(GetLoaderTypeDesc(_loaderType));
    }
}
