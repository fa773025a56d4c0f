/*
 * Applies the configured amount to the enemy's TotalPointPlusMinus attribute as a persistent
 * modifier of the Round type. It then animates the enemy's total point display and waits for the
 * effect aimed at the enemy's total point.
 */
using System.Collections;
using RensaNix.SyreTia.Ability.Effects;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Map.Battle.Item.Props;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Map.Battle.Item.Props
{
    public class BattleProp3502 : BaseProp
    {
        private int _totalPoint;
        private int _id = 3502;
        public override int Id => _id;

        public override void ParseParameters()
        {
            CheckParameters(1);
            // The cast truncates, so a parameter of 1.8 becomes 1.
            _totalPoint = (int) Parameters[0];
        }
        
        protected override IEnumerator UseCoroutine()
        {
            RoleAttribute totalPointAttr = Enemy.RoleState.GetAttribute(AttributeName.TotalPointPlusMinus);
            AttributeModifier modifier = new AttributeModifier(_totalPoint, 0, Modifier.Persistent);
            totalPointAttr.AddModifier(ModifierType.Round, modifier);
            
            Enemy.UIForm.AnimateUpdateTotalPoint();
            // The one-element float array holds a single zero, matching the single effect name.
            yield return CastEffect(EffectMode.CastEffect, new EffectTarget[] {EffectTarget.EnemyTotalPoint}, new string[] {"Ability_TotalPointUp"}, new float[1], null);
        }
    }
}
