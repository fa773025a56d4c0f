/*
 * At the end of a turn while the die is on the site, draws _cardCount dice for every full
 * _armorThreshold of the owner's armor, at most once per toss.
 */
using System.Collections;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Battle;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    public class DiceAbility66 : BaseDiceAbility
    {
        private int _armorThreshold;
        private int _cardCount;
        public override DiceAbilityType Type => DiceAbilityType.DiceAbility66;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _armorThreshold = (int)parameters[0];
            _cardCount = (int)parameters[1];
        }

        public override void CheckProbabilityAfterToss()
        {
            IsCastable = true;
        }

        public override IEnumerator OnTurnEndInSite()
        {
            if (!IsCastable)
                yield break;
            // Cleared so later turn ends do nothing until the next toss.
            IsCastable = false;

            // Divides as integers and then scales: armor 10 with threshold 4 gives 2, and with
            // _cardCount 2 that draws 4 dice.
            var num = Owner.RoleState.Armor / _armorThreshold;

            if (num == 0)
            {
                yield return AnimateUnhighlight();
                yield break;
            }

            // No parsed effect plays here; the draw runs while the cast animation is going on.
            Coroutine animateCast = AnimateCast();

            yield return Owner.ReplenishDices(num * _cardCount, DrawCardType.Ability);

            yield return animateCast;
        }

        public override string Desc => ConstructDesc(_armorThreshold, _cardCount);
    }
}
