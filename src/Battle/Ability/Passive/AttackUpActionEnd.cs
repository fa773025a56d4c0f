/*
 * At every turn end and with no condition, this passive ability adds a flat attack modifier of the
 * first parameter to the owner. It then waits on the parsed effect and then on the cast animation.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Role;
using System.Diagnostics;

namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    /// <summary>
    /// 回合结束攻击上升
    /// </summary>
    public class AttackUpActionEnd : BasePassiveAbility
    {
        private int _attackUp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PassiveAbilityType _type = PassiveAbilityType.AttackUpActionEnd;

        public override PassiveAbilityType Type { get { return _type; } }

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _attackUp = (int)parameters[0];
        }

        protected override IEnumerator OnTurnEnd()
        {
            RoleAttribute attackAttribute = Owner.RoleState.GetAttribute(AttributeName.Attack);
            // A new modifier instance is added at each turn end, filed under Round with a
            // Persistent lifetime. With an _attackUp of 2, three turn ends add three modifiers of
            // 2 each.
            AttributeModifier modifier = new AttributeModifier(_attackUp, 0, Modifier.Persistent);
            attackAttribute.AddModifier(ModifierType.Round, modifier);
            var castAnimation = PlayCastAnimation();
            yield return CastParseEffect();
            yield return castAnimation;
        }

        public override string Description
        {
            // Shows only the magnitude, so -2 and 2 read the same.
            get { return ConstructDesc(ToAbsInt(_attackUp)); }
        }

        public override string CompareDesc(BasePassiveAbility other, CompareType type)
        {
            var target = other as AttackUpActionEnd;
            return ConstructDesc(CompareAbsInt(type, _attackUp, target._attackUp));
        }
    }
}
