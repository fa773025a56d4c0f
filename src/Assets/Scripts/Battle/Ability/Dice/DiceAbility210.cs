/*
 * When drawn, randomly discards as many cards as the first parameter from the owner's own deck,
 * with nothing awaited.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    public class DiceAbility210 : BaseDiceAbility
    {
        public override DiceAbilityType Type => DiceAbilityType.DiceAbility210;

        private int _discard;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _discard = (int)parameters[0];
        }

        public override IEnumerator OnCardDraw()
        {
            // Acts on the owner's deck, not the enemy's; the description shows the count as an
            // absolute value.
            Owner.CardDeck.RandomDiscard(_discard);
            yield break;
        }
        public override string Desc => ConstructDesc(ToAbsInt(_discard));

        public override string CompareInfo<T>(T other, CompareType type)
        {
            var diceAbility210 = other as DiceAbility210;
            return ConstructDesc(CompareAbsInt(type, _discard, diceAbility210._discard));
        }
    }
}
