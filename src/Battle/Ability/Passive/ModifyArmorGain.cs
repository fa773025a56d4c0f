/*
 * While active, adds a flat modifier of the parsed amount to the owner's ArmorGain attribute in
 * the Equipment slot, and removes that same stored instance on deactivation. In-battle activation
 * shows the persist animation and in-battle deactivation shows idle. The attribute change itself
 * happens only through OnActivate and OnDeactivate.
 */
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Role;
using Debug = UnityEngine.Debug;

namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    public class ModifyArmorGain : BasePassiveAbility
    {
        public override PassiveAbilityType Type => _type;

        private readonly PassiveAbilityType _type = PassiveAbilityType.ModifyArmorGain;
        
        private int _armorAdd;
        /// <summary>
        /// Stored so that OnDeactivate removes the exact instance it added; it is null when nothing
        /// is applied.
        /// </summary>
        private AttributeModifier _attributeModifier;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            // Truncates toward zero: 3.8 gives 3 and -1.5 gives -1.
            _armorAdd = (int)parameters[0];
        }

        protected override void OnActivate()
        {
            RoleAttribute attribute = _roleState.GetAttribute(AttributeName.ArmorGain);
            _attributeModifier = new AttributeModifier(_armorAdd, 0f, Modifier.Persistent);
            attribute.AddModifier(ModifierType.Equipment, _attributeModifier);
        }

        protected override void OnActivateInBattle() => PlayPersistAnimation();

        protected override void OnDeactivate()
        {
            // Skips removal when nothing is applied, so calling this twice does nothing the second
            // time.
            if (_attributeModifier != null)
            {
                RoleAttribute attribute = _roleState.GetAttribute(AttributeName.ArmorGain);
                attribute.RemoveModifier(ModifierType.Equipment, _attributeModifier);
                _attributeModifier = null;
            }
        }

        protected override void OnDeactivateInBattle() => PlayIdleAnimation();

        /// <summary>
        /// The absolute value is shown, so the sign of _armorAdd does not appear in the text.
        /// </summary>
        public override string Description => ConstructDesc(ToAbsInt(_armorAdd));

        public override string CompareDesc(BasePassiveAbility other, BaseAbility.CompareType type)
        {
            var castedOther = (ModifyArmorGain) other;
            return ConstructDesc(CompareAbsInt(type, _armorAdd, castedOther._armorAdd));
        }
    }
}
