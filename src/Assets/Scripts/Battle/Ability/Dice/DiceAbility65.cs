/*
 * At the end of a turn while the die is on the site, draws one die for each full _attackEachCard
 * of the owner's attack, at most once per toss.
 */
using System.Collections;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Battle;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    public class DiceAbility65 : BaseDiceAbility
    {
        private int _attackEachCard;
        public override DiceAbilityType Type => DiceAbilityType.DiceAbility65;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _attackEachCard = (int)parameters[0];
        }

        public override void CheckProbabilityAfterToss()
        {
            IsCastable = true;
        }

        public override IEnumerator OnTurnEndInSite()
        {
            if (!IsCastable)
                yield break;
            // Cleared so the draw happens only once per toss.
            IsCastable = false;

            // Uses integer division: attack 7 with 3 per die gives 2, and any attack below
            // _attackEachCard gives 0, which takes the unhighlight path.
            var num = Owner.RoleState.Attack / _attackEachCard;

            if (num == 0)
            {
                yield return AnimateUnhighlight();
                yield break;
            }

            // The animation is awaited before the draw starts, so the new dice arrive after the
            // cast has finished playing.
            Coroutine animateCast = AnimateCast();

            yield return CastParseEffect();
            yield return animateCast;
            yield return Owner.ReplenishDices(num, DrawCardType.Ability);
        }

        public override string Desc => ConstructDesc(_attackEachCard);
    }
}
