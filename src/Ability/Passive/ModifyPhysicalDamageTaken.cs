/*
 * Gives the owner a fixed change to the PhysicalDamageTaken attribute while the ability is active.
 * ParseParameters reads the amount. OnActivate attaches one persistent Equipment modifier carrying
 * that amount, and OnDeactivate detaches that same modifier instance. The in-battle hooks only
 * switch between the persistent and idle animations.
 */
using System;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Ability.Passive
{
    /// <summary>
    /// 被动技能序号51
    /// </summary>
    public class ModifyPhysicalDamageTaken : BasePassiveAbility
    {
        /// <summary>
        /// Flat amount from the first parameter. The float is truncated toward zero, so 2.9 becomes
        /// 2 and -1.5 becomes -1.
        /// </summary>
        private int  _modifiedValue;

        // 能力效果
        private AttributeModifier _attributeModifier;

        public override PassiveAbilityType Type => PassiveAbilityType.ModifyPhysicalDamageTaken;

        /// <summary>
        /// The array is empty, so this ability watches no attributes for changes.
        /// </summary>
        protected override AttributeName[] FocusedAttributes => Array.Empty<AttributeName>();

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);

            CheckParameters(1);

            _modifiedValue = (int) parameters[0];
        }

        protected override void OnActivate()
        {
            var physicalDamageTakenAttribute = _roleState.GetAttribute(AttributeName.PhysicalDamageTaken);
            // The instance is kept in a field because RemoveModifier in OnDeactivate needs this
            // exact object.
            _attributeModifier = new AttributeModifier(_modifiedValue, 0, Modifier.Persistent);

            physicalDamageTakenAttribute.AddModifier(ModifierType.Equipment, _attributeModifier);
        }

        protected override void OnActivateInBattle()
        {
            PlayPersistAnimation();
        }

        protected override void OnDeactivate()
        {
            // With the null guard, deactivating before any activation, or twice, does nothing
            // instead of removing a modifier that was never added.
            if (_attributeModifier != null)
            {
                var physicalDamageTakenAttribute = _roleState.GetAttribute(AttributeName.PhysicalDamageTaken);
                physicalDamageTakenAttribute.RemoveModifier(ModifierType.Equipment, _attributeModifier);
                _attributeModifier = null;
            }
        }

        protected override void OnDeactivateInBattle()
        {
            PlayIdleAnimation();
        }

        /// <summary>
        /// The shown value is the absolute value, so amounts of +3 and -3 give the same number in
        /// the text.
        /// </summary>
        public override string Description => ConstructDesc(ToAbsInt(_modifiedValue));

        public override string CompareDesc(BasePassiveAbility other, BaseAbility.CompareType type)
        {
            var ability = other as ModifyPhysicalDamageTaken;
            return ConstructDesc(CompareAbsInt(type, _modifiedValue, ability._modifiedValue));
        }
    }
}
