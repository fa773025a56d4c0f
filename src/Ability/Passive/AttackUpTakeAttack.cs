/*
 * This passive ability reacts after point comparison. When the owner's compare point is positive,
 * it adds a flat attack modifier and applies TakeTrueEffect to the owner with the second
 * parameter. Both parameters are truncated to int. The descriptions show them as absolute values,
 * so a negative entry reads as its magnitude.
 */
using System.Collections;
using System.Diagnostics;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Ability.Passive
{
    /// <summary>
    /// 当拼点胜利时
    /// 攻击力上升
    /// </summary>
    public class AttackUpTakeAttack : BasePassiveAbility
    {
        private int _attackUp;
        private int _damage;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PassiveAbilityType _type = PassiveAbilityType.AttackUpTakeAttack;

        public override PassiveAbilityType Type { get { return _type; } }

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _attackUp = (int)parameters[0];
            _damage = (int)parameters[1];
        }

        protected override IEnumerator AfterComparePoint()
        {
            // A zero or negative compare point skips everything, including the animation.
            if (Owner.GetComparePoint() > 0)
            {
                AttributeModifier attributeModifier = new AttributeModifier(_attackUp, 0, Modifier.Persistent);
                RoleAttribute attribute = Owner.RoleState.GetAttribute(AttributeName.Attack);
                attribute.AddModifier(ModifierType.Round, attributeModifier);
                var castAnimation = PlayCastAnimation();
                // Runs while the cast animation started just above is playing. The effect and the
                // animation are both awaited after it.
                Owner.TakeTrueEffect(_damage);
                yield return CastParseEffect();
                yield return castAnimation;
            }
            yield break;
        }

        public override string Description
        {
            get { return ConstructDesc(ToAbsInt(_attackUp), ToAbsInt(_damage)); }
        }

        public override string CompareDesc(BasePassiveAbility other, CompareType type)
        {
            var target = (AttackUpTakeAttack)other;
            return ConstructDesc(CompareAbsInt(type, _attackUp, target._attackUp),
                CompareAbsInt(type, _damage, target._damage));
        }
    }
}
