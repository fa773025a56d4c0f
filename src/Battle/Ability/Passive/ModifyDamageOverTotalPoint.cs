/*
 * After the point comparison, if the owner's compare point reaches a parsed step, adds attack
 * equal to a parsed amount times the number of whole steps covered. The attack is added as a
 * CurrentRound modifier in the Round slot, and then the cast animation and effect play.
 */
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    /// <summary>
    /// 胜利超过 n 点时，额外加 x 点伤害
    /// </summary>
    public class ModifyDamageOverTotalPoint : BasePassiveAbility
    {
        public override PassiveAbilityType Type => PassiveAbilityType.ModifyDamageOverTotalPoint;

        private int _point;
        private int _attack;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _point = (int)parameters[0];
            _attack = (int)parameters[1];
        }

        protected override System.Collections.IEnumerator AfterComparePoint()
        {
            // Example: with a step of 3 and an amount of 2, a compare point of 7 gives multiple 2
            // and 4 attack, while a point of 2 adds nothing.
            if (Owner.GetComparePoint() >= _point)
            {
                int multiple = Owner.GetComparePoint() / _point;
                RoleAttribute attackAttr = Owner.RoleState.GetAttribute(AttributeName.Attack);
                // This uses Modifier.CurrentRound, whereas the other Round-slot additions shown
                // use Persistent.
                AttributeModifier modifier = new AttributeModifier(multiple * _attack, 0f, Modifier.CurrentRound);
                attackAttr.AddModifier(ModifierType.Round, modifier);
                Coroutine castAnimation = PlayCastAnimation();
                yield return CastParseEffect();
                yield return castAnimation;
            }
        }

        /// <summary>
        /// The step is shown as is and the attack amount as an absolute value.
        /// </summary>
        public override string Description => ConstructDesc(_point, ToAbsInt(_attack));

        public override string CompareDesc(BasePassiveAbility other, BaseAbility.CompareType type)
        {
            var castedOther = (ModifyDamageOverTotalPoint) other;
            return ConstructDesc(
                CompareInt(type, _point, castedOther._point),
                CompareAbsInt(type, _attack, castedOther._attack));
        }
    }
}
