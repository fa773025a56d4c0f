/*
 * Grants the caster _armor armor when the sum of both roles' points is below _pointThreshold.
 * Otherwise it only unhighlights.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    /// <summary>
    /// 幸运星
    /// 双方骰子点数和小于x时，获得y护甲
    /// </summary>
    public class DiceAbility41 : BaseDiceAbility
    {
        public override DiceAbilityType Type => DiceAbilityType.DiceAbility41;

        private int _pointThreshold;
        private int _armor;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);

            _pointThreshold = (int) parameters[0];
            _armor = (int)parameters[1];
        }

        public override void CheckProbabilityAfterToss()
        {
            // Always armed. The threshold test happens in CastCoroutine.
            IsCastable = true;
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            int sum = caster.TotalPoint + receiver.TotalPoint;
            // The bound is strict: with a threshold of 7, a sum of 5 passes but a sum of 7 fails.
            if (sum >= _pointThreshold)
            {
                yield return AnimateUnhighlight();
                yield break;
            }

            // Armor is granted before the cast animation and the effect are waited on.
            caster.GainArmor(_armor);

            var animateCast = AnimateCast();

            yield return CastParseEffect();

            yield return animateCast;
        }

        public override string Desc => ConstructDesc(_pointThreshold, ToAbsInt(_armor));
    }
}
