/*
 * At the owner's turn end, this passive ability raises attack by a flat amount when the owner
 * holds more dice in hand than a threshold. Both values come from two parameters and are truncated
 * to int. When it triggers, the cast animation starts first and the modifier is added. The
 * coroutine then waits on the parsed effect and after that on the animation.
 */
using System.Collections;
using System.Diagnostics;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Ability.Passive
{
    /// <summary>
    /// 当手牌中骰子数目多于阈值时
    /// 回合结束 攻击上升
    /// </summary>
    public class AttackUpHandMore : BasePassiveAbility
    {
        private int _diceThreshold;
        private int _attack;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PassiveAbilityType _type = PassiveAbilityType.AttackUpHandMore;

        public override PassiveAbilityType Type { get { return _type; } }

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _diceThreshold = (int)parameters[0];
            _attack = (int)parameters[1];
        }

        protected override IEnumerator OnTurnEnd()
        {
            // Strictly more dice are required. A threshold of 3 with 4 dice gives a diff of 1 and
            // triggers, while 3 dice give 0 and do nothing.
            int diff = Owner.HandDices.Count - _diceThreshold;
            if (diff > 0)
            {
                var castAnimation = PlayCastAnimation();
                // Flat bonus _attack with a zero percent part, filed under the Round modifier
                // type.
                AttributeModifier attributeModifier = new AttributeModifier(_attack, 0, Modifier.Persistent);
                RoleAttribute attribute = Owner.RoleState.GetAttribute(AttributeName.Attack);
                attribute.AddModifier(ModifierType.Round, attributeModifier);
                yield return CastParseEffect();
                yield return castAnimation;
            }
            yield break;
        }

        public override string Description
        {
            get { return ConstructDesc(_diceThreshold, _attack); }
        }

        public override string CompareDesc(BasePassiveAbility other, CompareType type)
        {
            var target = (AttackUpHandMore)other;
            return ConstructDesc(CompareInt(type, _diceThreshold, target._diceThreshold),
                CompareInt(type, _attack, target._attack));
        }
    }
}
