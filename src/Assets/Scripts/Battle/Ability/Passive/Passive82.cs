/*
 * After points are compared, adds the two sides' total points and applies one of two outcomes to
 * the chosen target: an attack modifier for an even sum, a true effect of _hp for an odd sum. The
 * cast effect is awaited before the outcome is applied, and the animation is awaited last.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    public class Passive82 : BasePassiveAbility
    {
        private int _attack;
        private int _hp;
        private AbilityTarget _target;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive82;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(3);
            _target = (AbilityTarget) parameters[0];
            _hp = (int) parameters[1];
            _attack = (int) parameters[2];
        }

        protected override IEnumerator AfterComparePoint()
        {
            // Example: totals 7 and 5 give 12, an even sum, so the attack branch runs; 7 and 4
            // give 11, and the hp branch runs.
            var point = Owner.TotalPoint + Owner.Enemy.TotalPoint;
            // Only Self maps to the owner; any other target value maps to the enemy.
            var targetEntity = _target == AbilityTarget.Self ? Owner : Owner.Enemy;
            var castAnimation = PlayCastAnimation();
            yield return CastParseEffect();
            if (point % 2 == 0)
            {
                var attackAttr = targetEntity.RoleState.GetAttribute(AttributeName.Attack);
                var modifier =
                    new AttributeModifier(_attack,
                        0,
                        Modifier.Persistent);
                attackAttr.AddModifier(ModifierType.Round, modifier);
            }
            else
            {
                // _hp is passed with its sign, while the description shows only its absolute
                // value.
                targetEntity.TakeTrueEffect(_hp);
            }

            yield return castAnimation;
        }

        public override string Description => ConstructDesc(ToAbsInt(_hp), ToAbsInt(_attack));
    }
}
