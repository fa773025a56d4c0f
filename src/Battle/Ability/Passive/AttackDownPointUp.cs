/*
 * This passive ability trades attack for dice points. While active, it holds a percent modifier of
 * the first parameter on the owner's attack attribute. Each die passed to OnDiceCreate gets a
 * point modifier of the second parameter. Activation and deactivation are paired through the
 * stored modifier instance. The in-battle variants only switch between the persist and idle
 * animations.
 */
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Utility;
using System.Diagnostics;
namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    /// <summary>
    /// 攻击力降低，但是点数上升
    /// </summary>
    public class AttackDownPointUp : BasePassiveAbility
    {
        private float _attackPercent;
        private int _point;
        /// <summary>
        /// Kept so that OnDeactivate removes the exact instance it added. A null value means no
        /// modifier is applied.
        /// </summary>
        private AttributeModifier _attributeModifier;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PassiveAbilityType _type = PassiveAbilityType.AttackDownPointUp;

        public override PassiveAbilityType Type { get { return _type; } }

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _attackPercent = parameters[0];
            _point = (int)parameters[1];
        }

        protected override void OnActivate()
        {
            RoleAttribute attack = _roleState.GetAttribute(AttributeName.Attack);
            // The flat part is 0 and the percent part is _attackPercent. It is filed under the
            // Equipment modifier type rather than Round.
            _attributeModifier = new AttributeModifier(0, _attackPercent, Modifier.Persistent);
            attack.AddModifier(ModifierType.Equipment, _attributeModifier);
        }

        protected override void OnActivateInBattle()
        {
            PlayPersistAnimation();
        }

        protected override void OnDeactivate()
        {
            // Skips removal when nothing is held, such as a deactivate before any activate or a
            // repeated deactivate.
            if (_attributeModifier != null)
            {
                RoleAttribute attack = _roleState.GetAttribute(AttributeName.Attack);
                attack.RemoveModifier(ModifierType.Equipment, _attributeModifier);
                _attributeModifier = null;
            }
        }

        protected override void OnDeactivateInBattle()
        {
            PlayIdleAnimation();
        }

        protected override void OnDiceCreate(DiceEntity diceEntity)
        {
            // The point comes from the second parameter truncated to int, so 2.9 adds 2.
            DiceEntity.PointModifier pointModifier = new DiceEntity.PointModifier() { Point = _point };
            diceEntity.AddPointModifier(pointModifier);
        }

        public override string Description
        {
            get { return ConstructDesc(ToAbsPercent(_attackPercent), ToAbsInt(_point)); }
        }

        public override string CompareDesc(BasePassiveAbility other, CompareType type)
        {
            AttackDownPointUp target = (AttackDownPointUp)other;
            return ConstructDesc(CompareAbsPercent(type, _attackPercent, target._attackPercent), CompareAbsInt(type, _point, target._point));
        }
    }
}
