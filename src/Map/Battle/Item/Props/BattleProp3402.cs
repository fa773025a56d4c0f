/*
 * Gives the enemy extra armor equal to a configured fraction of the enemy's own current armor; the
 * product is truncated toward zero, so 0.3 of 5 armor adds 1.
 */
using System.Collections;
using RensaNix.SyreTia.Ability.Effects;
using RensaNix.SyreTia.Map.Battle.Item.Props;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Map.Battle.Item.Props
{
    public class BattleProp3402 : BaseProp
    {
        private float _armorPercent;
        private int _id = 3402;
        public override int Id => _id;

        public override void ParseParameters()
        {
            CheckParameters(1);
            _armorPercent = Parameters[0];
        }
        
        protected override IEnumerator UseCoroutine()
        {
            Enemy.GainArmor((int) (_armorPercent * Enemy.RoleState.Armor));
            yield break;
        }
    }
}
