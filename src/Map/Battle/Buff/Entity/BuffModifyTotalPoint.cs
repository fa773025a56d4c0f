/*
 * Buff that adds a fixed amount to the owner's TotalPointPlusMinus attribute as an Equipment
 * modifier while installed, and stops stacking at five entries.
 */
using System.Collections.Generic;
using System.Linq;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Map.Battle.Buff.Entity
{
    public class BuffModifyTotalPoint : BaseBuffEntity
    {
        private int _totalPoint;

        private AttributeModifier _modifier;

        #region Properties

        public override BuffVariety Variety => BuffVariety.ModifyTotalPoint;

        #endregion

        #region Override Methods

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);

            CheckParameters(1);
            this._totalPoint = (int)parameters[0];
        }

        public override void Install()
        {
            RoleAttribute at = this.Owner.GetAttribute(AttributeName.TotalPointPlusMinus);
            // A new modifier is made on each Install, and Uninstall removes the one stored here,
            // so the two calls must come in pairs.
            this._modifier = new AttributeModifier(this._totalPoint, 0);
            at.AddModifier(ModifierType.Equipment, this._modifier);
        }

        public override void Uninstall()
        {
            RoleAttribute at = this.Owner.GetAttribute(AttributeName.TotalPointPlusMinus);
            at.RemoveModifier(ModifierType.Equipment, this._modifier);
        }

        public override bool IsReachMaxAmount(List<BaseBuffEntity> entities)
        {
            // Checks only the list's length: five or more entries means the maximum is reached.
            return entities.Count >= 5;
        }

        #endregion
        public override string Description => ConstructDescription(_totalPoint.ToSign());

        public override string CombineDesc(System.Collections.Generic.List<BaseBuffEntity> entities)
        {
            // Sums the amounts of all entities, so 2 and 3 are described as a total of 5; each
            // entity must be this type.
            int sum = entities.Cast<BuffModifyTotalPoint>().Sum(buff => buff._totalPoint);
            return ConstructDescription(sum.ToSign());
        }
    }
}
