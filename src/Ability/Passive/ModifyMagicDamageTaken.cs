/*
 * While active, adds a flat modifier of the parsed value to the owner's MagicDamageTaken attribute
 * in the Equipment slot, and removes that same modifier object on deactivation. The modifier is
 * kept in a field so that OnDeactivate can hand the exact instance back to RemoveModifier. In
 * battle, activation switches to the persist animation and deactivation switches back to idle.
 */
using System;
using System.Diagnostics;
using RensaNix.SyreTia.Role;
using Debug = UnityEngine.Debug;

namespace RensaNix.SyreTia.Ability.Passive
{
    /// <summary>
    /// 增加受到的魔法伤害
    /// </summary>
    public class ModifyMagicDamageTaken : BasePassiveAbility
    {
        protected override AttributeName[] FocusedAttributes => _focusedAttributes;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly AttributeName[] _focusedAttributes = Array.Empty<AttributeName>();

        public override PassiveAbilityType Type => _type;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly PassiveAbilityType _type = PassiveAbilityType.ModifyMagicDamageTaken;

        private int _modifiedValue;
        /// <summary>
        /// Holds the modifier added by OnActivate; it is null before activation and after removal.
        /// </summary>
        private AttributeModifier _attributeModifier;

        /// <summary>
        /// One value: a flat amount added to magic damage taken, truncated to an integer.
        /// </summary>
        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _modifiedValue = (int)parameters[0];
        }

        /// <summary>
        /// Modifies magic damage taken, as the type name says.
        /// </summary>
        protected override void OnActivate()
        {
            RoleAttribute attribute = _roleState.GetAttribute(AttributeName.MagicDamageTaken);
            // The second argument is 0, the slot where InjuredUpSettleFail puts its percent, so
            // only the flat amount is given: a parameter of 2 gives a flat 2.
            _attributeModifier = new AttributeModifier(_modifiedValue, 0f, Modifier.Persistent);
            attribute.AddModifier(ModifierType.Equipment, _attributeModifier);
        }

        protected override void OnActivateInBattle() => PlayPersistAnimation();

        protected override void OnDeactivate()
        {
            // A null field means nothing was added or it was already removed, so a repeated
            // deactivation, or one with no prior activation, does nothing.
            if (_attributeModifier != null)
            {
                RoleAttribute attribute = _roleState.GetAttribute(AttributeName.MagicDamageTaken);
                attribute.RemoveModifier(ModifierType.Equipment, _attributeModifier);
                _attributeModifier = null;
            }
        }

        protected override void OnDeactivateInBattle() => PlayIdleAnimation();

        /// <summary>
        /// The description shows the absolute value, so -2 and 2 read alike.
        /// </summary>
        public override string Description => ConstructDesc(ToAbsInt(_modifiedValue));

        public override string CompareDesc(BasePassiveAbility other, BaseAbility.CompareType type)
        {
            var castedOther = (ModifyMagicDamageTaken) other;
            return ConstructDesc(
                CompareAbsInt(type, _modifiedValue, castedOther._modifiedValue));
        }
    }
}
