/*
 * At round end, if the owner's compare point is below zero, grants a flat attack bonus of _attack
 * for the current round and plays the cast animation and effect. CompareDesc builds a description
 * that contrasts the bonuses of two instances.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    public class Passive89 : BasePassiveAbility
    {
        private int _attack;
        private PassiveAbilityType _type = PassiveAbilityType.Passive89;
        public override PassiveAbilityType Type => _type;
        
        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);

            _attack = (int) parameters[0];
        }

        protected override IEnumerator OnRoundEnd()
        {
            // Zero does not trigger the bonus; only a strictly negative compare point does.
            if (Owner.GetComparePoint() < 0)
            {
                var attackAttr = Owner.RoleState.GetAttribute(AttributeName.Attack);
                // This is a flat bonus only; the percentage argument is zero.
                var modifier = new AttributeModifier(_attack, 0, Modifier.CurrentRound);
                attackAttr.AddModifier(ModifierType.Round, modifier);
                var castAnimation = PlayCastAnimation();
                yield return CastParseEffect();
                yield return castAnimation;
            }
        }
        public override string Description => ConstructDesc(ToAbsInt(_attack));
        public override string CompareDesc(BasePassiveAbility other, CompareType type)
        {
            // The cast assumes the compared ability is also a Passive89; any other type throws
            // InvalidCastException.
            Passive89 otherAbility = (Passive89) other;
            // Passes this instance's bonus first and the other's second, and the compare type
            // decides how they are shown.
            return ConstructDesc(CompareAbsInt(type, _attack, otherAbility._attack));
        }
    }
}
