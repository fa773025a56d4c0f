/*
 * A chance-based ability that makes the enemy discard random cards at the end of a turn while it
 * is on the site. The chance is rolled when it enters the hand, with the same rule as
 * DiceAbility211.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    public class DiceAbility213 : BaseDiceAbility
    {
        public override DiceAbilityType Type => DiceAbilityType.DiceAbility213;

        private float _prob;
        private int _discard;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _prob = parameters[0];
            _discard = (int)parameters[1];
        }

        public override void OnAddHand()
        {
            IsCastable = ZzRandom.Value <= _prob;
        }

        public override IEnumerator OnTurnEndInSite()
        {
            if (IsCastable)
            {
                // Cleared first, so one successful roll triggers only one discard until the next
                // OnAddHand roll.
                IsCastable = false;
                // Targets the enemy's deck, unlike DiceAbility210, which discards from the
                // owner's.
                Enemy.CardDeck.RandomDiscard(_discard);
                var animateCast = AnimateCast();
                yield return CastParseEffect();
                yield return animateCast;
            }
        }
        public override string Desc => ConstructDesc(ToAbsPercent(_prob), ToAbsInt(_discard));

        public override string CompareInfo<T>(T other, CompareType type)
        {
            var diceAbility213 = other as DiceAbility213;
            return ConstructDesc(CompareAbsPercent(type, _prob, diceAbility213._prob),
                                 CompareAbsInt(type, _discard, diceAbility213._discard));
        }
    }
}
