/*
 * Lets a card return random cards from its owner's hand to the deck and then draw replacements,
 * armed by a chance roll when it enters the hand. CastCoroutine works on a snapshot of the hand.
 * It removes the chosen cards, refreshes the hand UI, recycles each card into the deck at a random
 * position through its own effect, and finally draws _drawCards. With an empty hand it only
 * unhighlights.
 */
using System.Collections;
using System.Collections.Generic;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Battle.Utility;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Utility;
using System.Linq;
using UnityEngine;
using RensaNix.SyreTia.UI;
using UniRx;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    /// <summary>
    /// 流砂
    /// x%几率将n张手牌回置，抽m张牌
    /// </summary>
    public class DiceAbility215 : BaseDiceAbility
    {
        public override DiceAbilityType Type => DiceAbilityType.DiceAbility215;

        private float _prob;
        private int _recycleCards;
        private int _drawCards;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(3);

            _prob = parameters[0];
            _recycleCards = (int)parameters[1];
            _drawCards = (int)parameters[2];
        }

        public override void OnAddHand()
        {
            // IsCastable is true when ZzRandom.Value does not exceed _prob. With _prob 0.3, a roll
            // of 0.25 arms the card.
            IsCastable = ZzRandom.Value <= _prob;
        }


        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            // ToList copies the hand, so removing cards below does not change the list the picks
            // came from.
            var tmpDices = Owner.HandDices.ToList();
            if(!tmpDices.Any())
            {
                yield return AnimateUnhighlight();
                yield break;
            }

            var animateCast = AnimateCast();
            var recycleCards = RandomUtility.RandomGetElements(tmpDices, _recycleCards);
            // Effect roots are read while the cards are still in the hand, before it is rebuilt.
            var effectRoots = recycleCards.Select(card => card.GetEffectRoot()).ToList();

            foreach (var card in recycleCards)
            {
                // Cards leave the hand with consume type Ability, so any consume hook sees Ability
                // rather than Destroy.
                Owner.RemoveHandDice(card, DiceEntity.DiceConsumeType.Ability);
            }

            yield return Owner.UpdateHandDicesUI();

            ObservableYieldInstruction<Unit> task = null;
            for (var index = 0; index < recycleCards.Count; index++)
            {
                // A for-loop variable is shared by every closure made in the loop, so the index is
                // copied for each recycle callback.
                var ind = index;
                task = CastParseEffect(effectRoots[index],
                    () => Owner.CardDeck.RecycleCards(new List<DiceEntity> { recycleCards[ind] }, CardDeck.AddCardPos.Random)).ToYieldInstruction();
            }

            // Waits only on the last recycle effect. The earlier ones were started when they were
            // converted.
            yield return task;

            // The draw runs only after the recycle effects have been waited on.
            yield return Owner.ReplenishDices(_drawCards, DrawCardType.Ability);
            
            yield return animateCast;
        }

        public override string Desc => ConstructDesc(ToAbsPercent(_prob), _recycleCards, _drawCards);

        public override string CompareInfo<T>(T other, BaseAbility.CompareType type)
        {
            var d = other as DiceAbility215;
            return ConstructDesc(
                CompareAbsPercent(type, _prob, d._prob),
                CompareInt(type, _recycleCards, d._recycleCards),
                CompareInt(type, _drawCards, d._drawCards));
        }
    }
}
