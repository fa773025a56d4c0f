/*
 * At round end, if the owner's compare point is negative, adds a flat attack modifier to the owner
 * or the enemy, chosen by the target parameter. It then plays the cast effect and animation.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    public class Passive78 : BasePassiveAbility
    {
        private int _attack;
        private AbilityTarget _target;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive78;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _target = (AbilityTarget) parameters[0];
            _attack = (int) parameters[1];
        }

        protected override IEnumerator OnRoundEnd()
        {
            // Only a strictly negative value triggers; zero and positive values pass with no
            // modifier, effect or animation.
            if (Owner.GetComparePoint() < 0)
            {
                var targetEntity = GetAbilityTarget(_target);
                var attackAttr = targetEntity.RoleState.GetAttribute(AttributeName.Attack);
                // The description shows only the absolute value of _attack, so the direction of
                // the change comes from the sign of the parameter.
                var modifier =
                    new AttributeModifier(_attack,
                        0,
                        Modifier.Persistent);
                attackAttr.AddModifier(ModifierType.Round, modifier);
                var castAnimation = PlayCastAnimation();
                yield return CastParseEffect();
                yield return castAnimation;
            }
        }

        public override string Description => ConstructDesc(ToAbsInt(_attack));
    }
}
