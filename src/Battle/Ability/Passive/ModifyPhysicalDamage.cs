/*
 * Adds a fixed amount to the owner's PhysicalDamage attribute while the ability is active. The
 * amount comes from ParseParameters. OnActivate attaches one persistent Equipment modifier, and
 * OnDeactivate removes that same instance and clears the field. The battle hooks only switch
 * between the persistent and idle animations.
 */
using System;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    public class ModifyPhysicalDamage : BasePassiveAbility
    {
        /// <summary>
        /// Flat bonus from the first parameter, truncated toward zero. For example, 4.7 becomes 4.
        /// </summary>
        private int _damage;

        private AttributeModifier _modifier;

        public override PassiveAbilityType Type => PassiveAbilityType.ModifyPhysicalDamage;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);

            CheckParameters(1);

            _damage = (int) parameters[0];
        }

        protected override void OnActivate()
        {
            var attribute = _roleState.GetAttribute(AttributeName.PhysicalDamage);
            // The instance is stored so that OnDeactivate can pass the identical object to
            // RemoveModifier.
            _modifier     = new AttributeModifier(_damage, 0, Modifier.Persistent);

            attribute.AddModifier(ModifierType.Equipment, _modifier);
        }

        protected override void OnActivateInBattle()
        {
            PlayPersistAnimation();
        }

        protected override void OnDeactivate()
        {
            // The null check makes a second deactivation, or one with no earlier activation, do
            // nothing.
            if (_modifier != null)
            {
                var attribute = _roleState.GetAttribute(AttributeName.PhysicalDamage);
                attribute.RemoveModifier(ModifierType.Equipment, _modifier);
                _modifier = null;
            }
        }

        protected override void OnDeactivateInBattle()
        {
            PlayIdleAnimation();
        }

        /// <summary>
        /// The description shows the absolute value, so a negative amount is displayed without its
        /// sign.
        /// </summary>
        public override string Description => ConstructDesc(ToAbsInt(_damage));

        public override string CompareDesc(BasePassiveAbility other, BaseAbility.CompareType type)
        {
            var ability = other as ModifyPhysicalDamage;
            return ConstructDesc(CompareAbsInt(type, _damage, ability._damage));
        }
    }
}
