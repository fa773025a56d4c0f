/*
 * Rolls a probability when the dice enters the hand. If it held, then at turn end on the site the
 * enemy is made to draw up to a set number of trap cards from its own deck.
 */
using System.Collections;
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    /// <summary>
    /// 摸X个Trap卡
    /// </summary>
    public class DiceAbility201 : BaseDiceAbility
    {
        public override DiceAbilityType Type => DiceAbilityType.DiceAbility201;

        private float _prob;
        private int _drawTrap;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _prob = parameters[0];
            // The float count is truncated to an int.
            _drawTrap = (int) parameters[1];
        }

        public override void OnAddHand()
        {
            IsCastable = ZzRandom.Value <= _prob;
        }

        public override IEnumerator OnTurnEndInSite()
        {
            if (IsCastable)
            {
                IsCastable = false;
                // The draw is capped by the enemy's hand room and then by its trap card count: 3
                // wanted, room for 2, 5 traps gives 2.
                var count = Mathf.Min(_drawTrap, Enemy.MaxCountAddHandCard());
                count = Mathf.Min(count, Enemy.CardDeck.TrapCardCount());
                if (count > 0)
                {
                    // Moves the traps to the head of the enemy's deck so the following replenish
                    // draws exactly them.
                    Enemy.CardDeck.MoveTrapCardToHead(count);
                    // Animation and effect are started before the draw and awaited after it, so
                    // all three overlap.
                    var animateCast = AnimateCast();
                    var coroutine = CastParseEffect().ToYieldInstruction();
                    yield return Enemy.ReplenishDices(count, DrawCardType.Ability);
                    yield return animateCast;
                    yield return coroutine;
                }
                else
                {
                    Debug.Log("Enemy don't has trap card or can't draw card");
                    // Zero draws means nothing is cast, and the highlight is removed instead.
                    yield return AnimateUnhighlight();
                }
            }
        }

        public override string Desc => ConstructDesc(ToAbsPercent(_prob), ToAbsInt(_drawTrap));

        public override string CompareInfo<T>(T other, CompareType type)
        {
            var temp = other as DiceAbility201;
            return ConstructDesc(CompareAbsPercent(type, _prob, temp._prob),
                CompareAbsInt(type, _drawTrap, temp._drawTrap));
        }
    }
}
