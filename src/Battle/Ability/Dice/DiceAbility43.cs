/*
 * Raises the owner's total point for the current round by a fixed amount per dice on both sites.
 * It then plays the total-point UI update and the cast animation. DeterminacyEvaluate gives a
 * separate estimate from the owner's site alone.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    // 双方每有1颗骰子在场上，就使自己总点数额外+X
    public class DiceAbility43 : BaseDiceAbility
    {
        public override DiceAbilityType Type { get; } = DiceAbilityType.DiceAbility43;
        
        private int _point;
        
        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            
            _point = (int) parameters[0];
        }

        public override void CheckProbabilityAfterToss()
        {
            IsCastable = true;
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            var count = caster.SiteDices.Count + receiver.SiteDices.Count;
            var totalPoint = caster.RoleState.GetAttribute(AttributeName.TotalPointPlusMinus);
            // Example: 3 dice on the caster's site and 2 on the receiver's with _point 2 give +10;
            // the modifier lasts for the current round and is added under the Round type.
            var modifier = new AttributeModifier(count * _point, 0, Modifier.CurrentRound);
            totalPoint.AddModifier(ModifierType.Round, modifier);
            
            var animateCast = AnimateCast();
            
            // The total has already changed above; this effect only refreshes its display.
            yield return CastParseEffect(null, () =>
            {
                caster.UIForm.AnimateUpdateTotalPoint();
            });

            yield return animateCast;
        }

        public override void DeterminacyEvaluate()
        {
            // Counts only the owner's site dice, so 3 own dice with _point 2 evaluate to 6
            // whatever the enemy has on its site.
            Evaluation.Point = Owner.SiteDices.Count * _point;
        }

        public override string Desc => ConstructDesc(_point);
    }
}
