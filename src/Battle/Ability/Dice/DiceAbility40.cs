/*
 * Draws _cardAmount cards for the caster when the combined number of site dice on both sides is
 * odd. Otherwise it only unhighlights.
 */
using System.Collections;
using DG.Tweening;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Battle.Utility;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    /// <summary>
    /// 抽牌技
    /// 双方场上骰子总数为奇数个时，抽x张卡
    /// </summary>
    public class DiceAbility40 : BaseDiceAbility
    {
        private int _cardAmount;

        public override DiceAbilityType Type => DiceAbilityType.DiceAbility40;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);

            // Truncated toward zero.
            _cardAmount = (int)parameters[0];
        }

        public override void CheckProbabilityAfterToss()
        {
            // Always armed. Parity is checked at cast time.
            IsCastable = true;
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            int count = Owner.SiteDices.Count+Owner.Enemy.SiteDices.Count;
            // Site counts of 2 and 3 give 5, which is odd, so the draw happens. Counts of 2 and 2
            // give 4, and the card stops here.
            if (count % 2 != 1)
            {
                yield return AnimateUnhighlight();
                yield break;
            }

            var animateCast = AnimateCast();

            yield return CastParseEffect();

            yield return caster.ReplenishDices(_cardAmount, DrawCardType.Ability);

            yield return animateCast;
        }

        public override string Desc => ConstructDesc(_cardAmount);
    }
}
