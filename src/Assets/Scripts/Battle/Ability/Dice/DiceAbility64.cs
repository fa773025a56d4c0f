/*
 * At the end of a turn while the die is on the site, draws as many dice as the current round
 * count, at most once per toss.
 */
using System.Collections;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Battle;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    public class DiceAbility64 : BaseDiceAbility
    {
        public override DiceAbilityType Type => DiceAbilityType.DiceAbility64;

        public override void CheckProbabilityAfterToss()
        {
            IsCastable = true;
        }

        public override IEnumerator OnTurnEndInSite()
        {
            if (!IsCastable)
                yield break;
            // Clearing the flag makes later turn ends do nothing until the next toss sets it
            // again.
            IsCastable = false;

            Coroutine animateCast = AnimateCast();

            yield return CastParseEffect();

            var battleManager = GameFramework.Base.GameManagerEntry.GetManager<BattleManager>();
            // Round 3 draws 3 dice. The draw starts only after the parsed effect has finished.
            yield return Owner.ReplenishDices(battleManager.RoundCount, DrawCardType.Ability);

            yield return animateCast;
        }
    }
}
