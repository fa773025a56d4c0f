/*
 * After point comparison, makes both sides draw one card when the two roles' point totals add up
 * to an even number. Otherwise it only unhighlights.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using UniRx;

namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    /// <summary>
    /// 数字枢纽
    /// 双方骰子点数和为偶数时双方各抽1张牌
    /// </summary>
    public class DiceAbility37 : BaseDiceAbility
    {
        public override DiceAbilityType Type => DiceAbilityType.DiceAbility37;

        public override void CheckProbabilityAfterToss()
        {
            // Always armed after the toss. The parity test in AfterComparePoint decides whether
            // anything happens.
            IsCastable = true;
        }

        public override IEnumerator AfterComparePoint()
        {
            int totalPoint = Owner.TotalPoint + Owner.Enemy.TotalPoint;
            // Totals of 7 and 5 give 12, which is even, so both sides draw. Totals of 7 and 4 give
            // 11, and the card stops here.
            if (totalPoint % 2 != 0)
            {
                yield return AnimateUnhighlight();
                yield break;
            }

            var animateCast = AnimateCast();

            yield return CastParseEffect();

            // Both draws start before either is waited on, so they run together. The owner's draw
            // is awaited first.
            var ownerUpdateUI = Owner.ReplenishDices(1, DrawCardType.Ability, true).ToYieldInstruction();
            var enemyUpdateUI = Owner.Enemy.ReplenishDices(1, DrawCardType.Ability, true).ToYieldInstruction();

            yield return ownerUpdateUI;

            yield return enemyUpdateUI;
            
            yield return animateCast;
        }
    }
}
