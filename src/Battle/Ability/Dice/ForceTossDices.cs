/*
 * A dice ability that, after a passed roll on entering the hand, makes the enemy put its strongest
 * hand dice onto the site at turn end. It picks up to the parsed amount of dice, capped by the
 * room left on the enemy's site. Each pick plays its own effect. The enemy UI is refreshed once
 * after all picks. The cast animation is awaited last.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    public class ForceTossDices : BaseDiceAbility
    {
        /// <summary>
        /// Chance checked once in OnAddHand.
        /// </summary>
        private float _probability;
        /// <summary>
        /// Most dice to force onto the enemy site, truncated from the float parameter.
        /// </summary>
        private int _diceAmount;

        private DiceAbilityType _type = DiceAbilityType.ForceTossDices;

        public ForceTossDices()
        {
        }

        public override DiceAbilityType Type => _type;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);

            _probability = parameters[0];
            _diceAmount = (int)parameters[1];
        }

        public override void OnAddHand()
        {
            IsCastable = ZzRandom.Value <= _probability;
        }

        public override IEnumerator OnTurnEndInSite()
        {
            if (!IsCastable)
            {
                yield break;
            }

            // 如果敌方不能再上场骰子，那就直接返回
            if (!Owner.Enemy.CanPlayCardByAbility())
            {
                // The enemy cannot place any more dice, so the highlight is removed and nothing is
                // forced.
                yield return AnimateUnhighlight();
                yield break;
            }

            // Started now so it runs alongside the per-dice effects; it is awaited at the very
            // end.
            Coroutine animateCast = AnimateCast();

            // Holds only the last die's effect, so the method waits on the last started effect
            // rather than on each one.
            ObservableYieldInstruction<Unit> yieldInstruction = null;
            // Room left on the enemy site; with a limit of 5 and 3 dice already placed, this is 2.
            var maxCanPlay = BattleConfig.MaxSiteDiceAmount - Owner.Enemy.SiteDices.Count;
            // Sorts by MaxPoint, highest first (ties keep hand order), and takes Min(_diceAmount,
            // room): with _diceAmount 4 and room 2, the two highest dice. A room of zero or less
            // takes none.
            var dices = Owner.Enemy.HandDices
                .OrderByDescending(dice => dice.MaxPoint)
                .Take(Mathf.Min(_diceAmount, maxCanPlay))
                .ToList();

            foreach (var dice in dices)
            {
                // 让选中的骰子上场
                yieldInstruction = CastParseEffect(dice.GetEffectRoot(), () =>
                {
                    Owner.Enemy.SelectDiceByProgram(dice);
                }).ToYieldInstruction();
            }

            // If no dice were picked this is null, and yielding null waits one frame.
            yield return yieldInstruction;
            // One UI refresh after every selection, instead of one per die.
            yield return Owner.Enemy.UpdateUIAfterSelectDice(true);

            yield return animateCast;
        }

        /// <summary>
        /// The amount is passed as a plain int rather than through ToAbsInt, and CompareInfo
        /// compares it with CompareInt to match.
        /// </summary>
        public override string Desc => ConstructDesc(ToPercent(_probability), _diceAmount);

        public override string CompareInfo<T>(T other, CompareType type)
        {
            var abilityOther = other as ForceTossDices;
            var probability = ComparePercent(type, _probability, abilityOther._probability);
            var diceAmount = CompareInt(type, _diceAmount, abilityOther._diceAmount);

            return ConstructDesc(probability, diceAmount);
        }
    }
}
