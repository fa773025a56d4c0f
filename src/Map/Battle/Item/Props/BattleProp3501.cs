/*
 * Changes the owner's total point by a configured amount. A persistent modifier holding that
 * amount is added to the owner's TotalPointPlusMinus attribute under the Round modifier type. The
 * coroutine then animates the owner's total point display and waits for the effect aimed at it.
 */
using System.Collections;
using RensaNix.SyreTia.Ability.Effects;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Map.Battle.Item.Props;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Map.Battle.Item.Props
{
    public class BattleProp3501 : BaseProp
    {
        private int _totalPoint;
        private int _id = 3501;
        public override int Id => _id;

        public override void ParseParameters()
        {
            CheckParameters(1);
            // The cast truncates, so a parameter of 1.8 becomes 1.
            _totalPoint = (int) Parameters[0];
        }
        
        protected override IEnumerator UseCoroutine()
        {
            RoleAttribute totalPointAttr = Owner.RoleState.GetAttribute(AttributeName.TotalPointPlusMinus);
            AttributeModifier modifier = new AttributeModifier(_totalPoint, 0, Modifier.Persistent);
            totalPointAttr.AddModifier(ModifierType.Round, modifier);
            
            Owner.UIForm.AnimateUpdateTotalPoint();
            yield return CastEffect(EffectMode.CastEffect, new EffectTarget[] {EffectTarget.OwnerTotalPoint}, new string[] {"Ability_TotalPointDown"}, new float[1], null);
        }
    }
}
