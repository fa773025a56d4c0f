/*
 * Install adds a persistent equipment-type modifier with a fixed amount to the owner's
 * PhysicalDamageTaken attribute, and Uninstall removes it. The descriptions show either the single
 * fixed amount or the summed one.
 */
using System.Collections.Generic;
using System.Linq;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Map.Battle.Buff.Entity
{
    // 物理减伤 - 固定值
    public class BuffModifyPhysicalDamageTaken : BaseBuffEntity
    {
        private int _damageTaken;
        /// <summary>
        /// Holds the modifier instance that Install creates, so Uninstall can remove that exact
        /// object. It is null until Install runs, and each Install creates a new instance and
        /// overwrites this reference.
        /// </summary>
        private AttributeModifier _modifier;

        public override BuffVariety Variety => BuffVariety.ModifyPhysicalDamageTaken;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _damageTaken = (int)parameters[0];
        }

        public override void Install()
        {
            var attribute = Owner.GetAttribute(AttributeName.PhysicalDamageTaken);
            // The fixed amount is passed first and 0f second to the AttributeModifier constructor.
            _modifier = new AttributeModifier(_damageTaken, 0f, Modifier.Persistent);
            attribute.AddModifier(ModifierType.Equipment, _modifier);
        }

        public override void Uninstall()
        {
            var attribute = Owner.GetAttribute(AttributeName.PhysicalDamageTaken);
            attribute.RemoveModifier(ModifierType.Equipment, _modifier);
        }

        public override string Description => ConstructDescription(_damageTaken.ToAbs());

        public override string CombineDesc(List<BaseBuffEntity> entities)
        {
            var modifier = entities.Cast<BuffModifyPhysicalDamageTaken>().Sum(buff => buff._damageTaken);
            return ConstructDescription(modifier.ToAbs());
        }
    }
}
