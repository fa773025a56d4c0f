/*
 * At turn end, this passive ability adds an attack bonus proportional to the owner's TotalDice,
 * with the per-die amount taken from the first parameter truncated to int. It then waits on the
 * parsed effect and on the cast animation.
 */
using System.Collections;
using System.Diagnostics;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Role;
namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    /// <summary>
    /// 随手牌中骰子数目增加
    /// 战斗中每次攻击上升
    /// </summary>
    public class AttackUpDiceCount : BasePassiveAbility
    {
        private int _attackUpEachDice;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PassiveAbilityType _type = PassiveAbilityType.AttackUpDiceCount;

        public override PassiveAbilityType Type { get { return _type; } }

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _attackUpEachDice = (int)parameters[0];
        }

        protected override IEnumerator OnTurnEnd()
        {
            // With no dice there is no bonus, no animation and no effect.
            if (Owner.TotalDice == 0)
            {
                yield break;
            }

            RoleAttribute attackAttr = Owner.RoleState.GetAttribute(AttributeName.Attack);
            // The bonus scales linearly: 3 dice at 2 per die gives 6.
            int attackUp = Owner.TotalDice * _attackUpEachDice;
            // Uses the CurrentRound lifetime, unlike the Persistent bonuses added under the same
            // Round type elsewhere.
            AttributeModifier modifier = new AttributeModifier(attackUp, 0, Modifier.CurrentRound);
            attackAttr.AddModifier(ModifierType.Round, modifier);
            var castAnimation = PlayCastAnimation();
            yield return CastParseEffect();
            yield return castAnimation;
        }

        public override string Description
        {
            // Shows the per-die value as a magnitude only.
            get { return ConstructDesc(ToAbsInt(_attackUpEachDice)); }
        }

        public override string CompareDesc(BasePassiveAbility other, CompareType type)
        {
            var target = (AttackUpDiceCount)other;
            return ConstructDesc(CompareAbsInt(type, _attackUpEachDice, target._attackUpEachDice));
        }
    }
}
