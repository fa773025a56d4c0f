/*
 * Adds one parameter to the owner's CritMultiple base value between Init and Destroy, and
 * describes the total bonus of a stack of copies.
 */
using System.Linq;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Map.Battle.Buff.Entity {
    public class Buff14 : BaseBuffEntity {
        public override BuffVariety Variety => BuffVariety.Buff14;
        
        private float _critMultipleAdd;
        
        public override void ParseParameters(float[] parameters) {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _critMultipleAdd = parameters[0];
        }

        public override void Init() {
            RoleAttribute roleAttribute = Owner.GetAttribute(AttributeName.CritMultiple);
            // Destroy subtracts the same stored amount, so Init and Destroy must run once each,
            // with _critMultipleAdd unchanged between them.
            roleAttribute.BaseValue += _critMultipleAdd;
        }

        public override void Destroy() {
            RoleAttribute roleAttribute = Owner.GetAttribute(AttributeName.CritMultiple);
            roleAttribute.BaseValue -= _critMultipleAdd;
        }

        public override string Description => ConstructDescription(_critMultipleAdd.ToAbsPercent());

        public override string CombineDesc(System.Collections.Generic.List<BaseBuffEntity> entities) {
            // Every entry must be a Buff14, or Cast throws. Two copies of 0.1 are summed to 0.2
            // before ToAbsPercent formats the total.
            float result = entities.Cast<Buff14>().Sum(entity => entity._critMultipleAdd);

            return ConstructDescription(result.ToAbsPercent());
        }
    }
}
