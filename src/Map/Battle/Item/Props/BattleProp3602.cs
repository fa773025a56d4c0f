/*
 * Makes the enemy discard a configured number of cards at random from its card deck; the count is
 * the first parameter truncated to int, and nothing is awaited.
 */
using System.Collections;
using RensaNix.SyreTia.Ability.Effects;
using RensaNix.SyreTia.Map.Battle.Item.Props;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Map.Battle.Item.Props
{
    public class BattleProp3602 : BaseProp
    {
        private int _cardCount;
        private int _id = 3602;
        public override int Id => _id;

        public override void ParseParameters()
        {
            CheckParameters(1);
            _cardCount = (int) Parameters[0];
        }
        
        protected override IEnumerator UseCoroutine()
        {
            Enemy.CardDeck.RandomDiscard(_cardCount);
            yield break;
        }
    }
}
