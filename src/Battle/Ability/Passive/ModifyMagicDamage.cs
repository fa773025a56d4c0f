/*
 * While active, adds a flat modifier of the parsed amount to the owner's MagicDamage attribute in
 * the Equipment slot; OnDeactivate removes that same stored instance and clears it. Activation and
 * deactivation in battle only switch between the persist and idle animations.
 */
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Role;
using Debug = UnityEngine.Debug;

namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    /// <summary>
    /// 魔法伤害增加  
    /// </summary>
    public class ModifyMagicDamage : BasePassiveAbility
    {
        /// <summary>
        /// Raises magic damage, as the type name says.
        /// </summary>
        public override PassiveAbilityType Type => _type;

        private readonly PassiveAbilityType _type = PassiveAbilityType.ModifyMagicDamage;

        private int _damage;
        /// <summary>
        /// The instance added by OnActivate, kept so that removal targets exactly it; it is null
        /// when none is applied.
        /// </summary>
        private AttributeModifier _modifier;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            // Truncated toward zero, so 1.9 adds 1.
            _damage = (int)parameters[0];
        }

        /// <summary>
        /// Adds a flat magic damage bonus while active, whether or not in battle.
        /// </summary>
        protected override void OnActivate()
        {
            RoleAttribute attribute = _roleState.GetAttribute(AttributeName.MagicDamage);
            _modifier = new AttributeModifier(_damage, 0f, Modifier.Persistent);
            attribute.AddModifier(ModifierType.Equipment, _modifier);
        }

        protected override void OnDeactivate()
        {
            // A null modifier means nothing was added or it was already removed, so the method
            // then does nothing.
            if (_modifier != null)
            {
                RoleAttribute attribute = _roleState.GetAttribute(AttributeName.MagicDamage);
                attribute.RemoveModifier(ModifierType.Equipment, _modifier);
                _modifier = null;
            }
        }

        protected override void OnActivateInBattle() => PlayPersistAnimation();

        protected override void OnDeactivateInBattle() => PlayIdleAnimation();

        public override string Description => ConstructDesc(ToAbsInt(_damage));

        public override string CompareDesc(BasePassiveAbility other, BaseAbility.CompareType type)
        {
            var castedOther = (ModifyMagicDamage) other;
            // The direct cast requires other to be a ModifyMagicDamage; any other type throws
            // InvalidCastException.
            return ConstructDesc(CompareAbsInt(type, _damage, castedOther._damage));
        }
    }
}
