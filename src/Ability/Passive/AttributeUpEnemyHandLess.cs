/*
 * At turn end, this passive ability checks the hand size of a role picked by a target selector.
 * When that size is below a threshold, it gives the owner both a flat attack bonus and a crit
 * bonus. Four parameters feed it: the selector as an integer enum value, the threshold, the attack
 * bonus, and the crit bonus, which is kept as a float. Both modifiers are added before the cast
 * animation starts. The coroutine then waits on the parsed effect and on the animation.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Dice;

namespace RensaNix.SyreTia.Ability.Passive
{
    /// <summary>
    /// 目标手牌中骰子数目小于阈值时
    /// 回合结束 攻击与暴击上升
    /// </summary>
    public class AttributeUpEnemyHandLess : BasePassiveAbility
    {
        /// <summary>
        /// Resolved through GetAbilityTarget at each turn end to pick the role whose hand is
        /// counted.
        /// </summary>
        private AbilityTarget _checkTarget;
        private int _diceThreshold;
        private int _attackUp;
        private float _critUp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PassiveAbilityType _type = PassiveAbilityType.AttributeUpEnemyHandLess;

        public override PassiveAbilityType Type { get { return _type; } }

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(4);
            // The float is converted to int first and then to the enum, so 1.0 becomes enum value
            // 1.
            _checkTarget = (AbilityTarget)(int)parameters[0];
            _diceThreshold = (int)parameters[1];
            _attackUp = (int)parameters[2];
            _critUp = parameters[3];
        }

        protected override IEnumerator OnTurnEnd()
        {
            var target = GetAbilityTarget(_checkTarget);
            // Strictly fewer dice are required. A threshold of 2 triggers with 1 die but not with
            // 2.
            if (target.HandDices.Count < _diceThreshold)
            {
                AttributeModifier attackModifier = new AttributeModifier(_attackUp, 0, Modifier.Persistent);
                RoleAttribute attack = Owner.RoleState.GetAttribute(AttributeName.Attack);
                attack.AddModifier(ModifierType.Round, attackModifier);

                // Unlike the attack bonus, the crit bonus is not truncated.
                AttributeModifier critModifier = new AttributeModifier(_critUp, 0, Modifier.Persistent);
                RoleAttribute crit = Owner.RoleState.GetAttribute(AttributeName.Crit);
                crit.AddModifier(ModifierType.Round, critModifier);
                var castAnimation = PlayCastAnimation();
                yield return CastParseEffect();
                yield return castAnimation;
            }
        }

        public override string Description
        {
            get { return ConstructDesc(_diceThreshold, ToAbsInt(_attackUp), ToAbsPercent(_critUp)); }
        }

        public override string CompareDesc(BasePassiveAbility other, CompareType type)
        {
            var target = (AttributeUpEnemyHandLess)other;
            return ConstructDesc(CompareInt(type, _diceThreshold, target._diceThreshold),
                CompareAbsInt(type, _attackUp, target._attackUp), CompareAbsPercent(type, _critUp, target._critUp));
        }
    }
}
