/*
 * Adds one parameter to the owner's DefenseDamageTaken base value between Init and Destroy,
 * reports stacking as full at three copies, and describes the summed value of a stack.
 */
using System.Collections.Generic;
using System.Linq;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Map.Battle.Buff.Entity {
    public class Buff15 : BaseBuffEntity {
        public override BuffVariety Variety => BuffVariety.Buff15;
        
        private float _defenseAdd;
        
        public override void ParseParameters(float[] parameters) {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _defenseAdd = parameters[0];
        }

        public override void Init() {
            RoleAttribute roleAttribute = Owner.GetAttribute(AttributeName.DefenseDamageTaken);
            // Destroy subtracts the same stored amount, so the pair must run once each per
            // instance for the base value to return to where it started.
            roleAttribute.BaseValue += _defenseAdd;
        }
        
        public override void Destroy() {
            RoleAttribute roleAttribute = Owner.GetAttribute(AttributeName.DefenseDamageTaken);
            roleAttribute.BaseValue -= _defenseAdd;
        }

        /// <summary>
        /// Only the count matters, not the values: two entries give false and three or more give
        /// true.
        /// </summary>
        public override bool IsReachMaxAmount(List<BaseBuffEntity> entities) => entities.Count >= 3;
        
        public override string Description => ConstructDescription(_defenseAdd.ToAbsPercent());
        
        public override string CombineDesc(List<BaseBuffEntity> entities) {
            // Every entry must be a Buff15 for the cast to succeed. The values are summed before
            // formatting.
            float result = entities.Cast<Buff15>().Sum(buff => buff._defenseAdd);

            return ConstructDescription(result.ToAbsPercent());
        }
    }
   
}
