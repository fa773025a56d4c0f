/*
 * Watches the owner's Hp attribute and adds up changes in the direction set by the sign of a
 * parsed percent: drops when it is negative, gains when it is positive. Each time the running
 * total covers one or more steps of that share of max hp, an attack modifier of the parsed attack
 * times the step count is added in the Round slot, and the total keeps only the remainder.
 * InitOnBattleStart clears the total, so nothing carries over between battles.
 */
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;
using Debug = UnityEngine.Debug;

namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    /// <summary>
    /// 持续血量变化：每 ↑↓ x% 上限 血量时，攻击力 +y 
    /// </summary>
    public class ModifyAttackHpAggregate : BasePassiveAbility
    {
        public override PassiveAbilityType Type => _type;

        private readonly PassiveAbilityType _type = PassiveAbilityType.ModifyAttackHpAggregate;
        
        protected override AttributeName[] FocusedAttributes => _focusedAttributes;

        private readonly AttributeName[] _focusedAttributes = new AttributeName[1]
        {
            AttributeName.Hp
        };

        private float _hpPercent;
        private int _attack;
        /// <summary>
        /// The hp change counted so far toward the next step; after a trigger it is below one
        /// threshold.
        /// </summary>
        private int _hpChangeAggregate;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _hpPercent = parameters[0];
            _attack = (int)parameters[1];
        }

        protected override void HandleAttributeChange(object sender, AttributeChangeEventArgs args)
        {
            // The cast truncates the float difference toward zero, so a change of -0.7 counts as 0
            // and is ignored.
            var diff = (int)(args.CurrentValue - args.LastValue);
            
            // A percent of 0 matches neither branch, so that setting never triggers.
            if ((_hpPercent < 0 && diff < 0) || (_hpPercent > 0 && diff > 0))
            {
                _hpChangeAggregate += Mathf.Abs(diff);
                // Example: MaxHp 100 and -0.1 give a threshold of 10. Losing 25 hp makes multiple
                // 2, adds 2 × attack, and leaves 5 in the total.
                int threshold = (int)(Owner.RoleState.MaxHp * Mathf.Abs(_hpPercent));
                // Guards the division below when the step rounds down to 0, for example MaxHp 5 at
                // 0.1.
                threshold = threshold != 0 ? threshold : 1;
                int multiple = _hpChangeAggregate / threshold;

                if (multiple != 0)
                {
                    RoleAttribute attackAttr = Owner.RoleState.GetAttribute(AttributeName.Attack);
                    AttributeModifier modifier = new AttributeModifier(_attack * multiple, 0f, Modifier.Persistent);
                    attackAttr.AddModifier(ModifierType.Round, modifier);
                    _hpChangeAggregate %= threshold;
                    // This handler is not a coroutine, so neither the animation nor the effect is
                    // awaited.
                    PlayCastAnimation();
                    CastParseEffect().ToYieldInstruction();
                }
            }
        }

        protected override void InitOnBattleStart()
        {
            _hpChangeAggregate = 0;
        }

        public override string Description => ConstructDesc(ToAbsPercent(_hpPercent), ToAbsInt(_attack));

        public override string CompareDesc(BasePassiveAbility other, BaseAbility.CompareType type)
        {
            var castedOther = (ModifyAttackHpAggregate) other;
            return ConstructDesc(
                CompareAbsPercent(type, _hpPercent, castedOther._hpPercent),
                CompareAbsInt(type, _attack, castedOther._attack));
        }
    }
}
