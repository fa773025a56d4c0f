/*
 * Buff that ties the owner's site dice changes to a round modifier on the TotalPointPlusMinus
 * attribute. For the whole battle, it listens for site dice changes and sets the modifier to the
 * parsed point times the int the event carries.
 */
using System.Linq;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Map.Battle.Buff.Entity
{
    public class BuffModifyPointDiceCount : BaseBuffEntity
    {
        private int _modifyPoint;

        private AttributeModifier _modifier;

        #region Properties

        public override BuffVariety Variety => BuffVariety.ModifyPointDiceCount;

        #endregion

        #region Override Methods

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);

            CheckParameters(1);
            // The float is truncated toward zero, so 2.7 becomes 2.
            this._modifyPoint = (int)parameters[0];
        }

        public override void OnBattleStart()
        {
            OwnerEntity.SiteDicesChangeListener += OnDicesChangeListener;
        }

        private void OnDicesChangeListener(object sender, int i)
        {
            // Created lazily on the first event; later events only adjust its value. For example,
            // point 2 and an event value of 3 give 6.
            if (_modifier == null)
            {
                _modifier = new AttributeModifier(_modifyPoint * i, 0f);
                RoleAttribute attribute = OwnerEntity.RoleState.GetAttribute(AttributeName.TotalPointPlusMinus);
                attribute.AddModifier(ModifierType.Round, _modifier);
            }

            if (!UnityEngine.Mathf.Approximately(_modifier.Value, _modifyPoint * i))
            {
                _modifier.SetValue(_modifyPoint * i);
            }
        }

        public override void OnBattleEnd()
        {
            // Unsubscribes first, then removes the modifier and clears the field so a later battle
            // starts with a fresh one.
            OwnerEntity.SiteDicesChangeListener -= OnDicesChangeListener;
            if (_modifier != null)
            {
                RoleAttribute attribute = OwnerEntity.RoleState.GetAttribute(AttributeName.TotalPointPlusMinus);
                attribute.RemoveModifier(ModifierType.Round, _modifier);
                _modifier = null;
            }
        }

        #endregion

        public override string Description => ConstructDescription(this._modifyPoint.ToSign());
        public override string CombineDesc(System.Collections.Generic.List<BaseBuffEntity> entities)
        {
            // Every entity must be this type, or Cast throws InvalidCastException.
            int sum = entities.Cast<BuffModifyPointDiceCount>().Sum(buff => buff._modifyPoint);

            return ConstructDescription(sum.ToSign());
        }
    }
}
