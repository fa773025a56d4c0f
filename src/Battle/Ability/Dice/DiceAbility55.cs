/*
 * Destroys up to _cardCount enemy site dice of a chosen loader type, playing an effect on each
 * before removal. It then refreshes the enemy site UI once and waits for the cast animation.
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
    public class DiceAbility55 : BaseDiceAbility
    {
        private int _cardCount;

        private DiceLoaderType _loaderType;

        public override DiceAbilityType Type => DiceAbilityType.DiceAbility55;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _cardCount = (int)parameters[0];
            _loaderType = (DiceLoaderType)parameters[1];
        }

        public override void CheckProbabilityAfterToss()
        {
            IsCastable = true;
        }

        protected override IEnumerator CastCoroutine(Role.RoleEntity caster, Role.RoleEntity receiver)
        {
            // Take caps the list at _cardCount in site order. A count of zero or less leaves the
            // list empty and ends the cast.
            List<DiceEntity> dices = Owner.Enemy.SiteDices.Where(dice => dice.LoaderType == _loaderType).Take(_cardCount)
                .ToList();
            if (dices.Count == 0)
            {
                yield return AnimateUnhighlight();
                yield break;
            }

            Coroutine animateCast = AnimateCast();

            ObservableYieldInstruction<Unit> yieldInstruction = null;
            // Every effect is started, but only the last instruction is kept, so the wait below
            // covers the last one started.
            foreach (DiceEntity dice in dices)
                yieldInstruction = CastParseEffect(dice.GetEffectRoot()).ToYieldInstruction();

            yield return yieldInstruction;

            // Removal comes after that wait and iterates the separate list, so the enemy site
            // collection is not changed while it is being read.
            foreach (DiceEntity dice in dices)
                Owner.Enemy.RemoveSiteDice(dice, DiceEntity.DiceConsumeType.Destroy);

            // One refresh of the enemy site UI covers all the removals.
            yield return Owner.Enemy.UIForm.UpdateSiteUI();
            yield return animateCast;
        }

        public override string Desc => ConstructDesc(_cardCount, GetLoaderTypeDesc(_loaderType));
    }
}
