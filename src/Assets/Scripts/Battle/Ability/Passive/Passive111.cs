/*
 * After a point comparison the owner wins, plays the cast animation and effect to completion and
 * then swaps the whole hand. Every hand die is removed, the UI is refreshed, the removed cards go
 * back into the deck at random positions, and the same number is drawn again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Dice;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    // 16.每当玩家在结算中胜利时，立即刷新手牌，不弃牌（玩家专属）
    // 例子：无参数
    public class Passive111 : BasePassiveAbility
    {
        public override PassiveAbilityType Type => PassiveAbilityType.Passive111;

        protected override IEnumerator AfterComparePoint()
        {
            if (Owner.IsSettleWin())
            {
                var castAnimation = PlayCastAnimation();
                yield return CastParseEffect();
                yield return castAnimation;

                // Captured before removal so the redraw matches the old hand size; an empty hand
                // draws 0.
                var count = Owner.HandDices.Count;
                // Iterating a copy keeps the loop valid while RemoveHandDice changes HandDices.
                var currentCards = Owner.HandDices.ToList();
                foreach (var card in currentCards)
                {
                    Owner.RemoveHandDice(card, DiceEntity.DiceConsumeType.Ability);
                }
                yield return Owner.UpdateHandDicesUI();
                // The old cards are recycled before drawing, so they can be drawn back.
                Owner.CardDeck.RecycleCards(currentCards, CardDeck.AddCardPos.Random);
                yield return Owner.ReplenishDices(count, DrawCardType.Ability);
            }
        }
    }
}
