/*
 * Gives the owner extra armor equal to a configured fraction of the owner's current armor,
 * truncated to an integer: with 0.5 and 7 armor, 3.5 becomes 3.
 */
using System.Collections;
using RensaNix.SyreTia.Ability.Effects;
using RensaNix.SyreTia.Map.Battle.Item.Props;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Map.Battle.Item.Props
{
    public class BattleProp3401 : BaseProp
    {
        private float _armorPercent;
        private int _id = 3401;
        public override int Id => _id;

        public override void ParseParameters()
        {
            CheckParameters(1);
            _armorPercent = Parameters[0];
        }
        protected override IEnumerator UseCoroutine()
        {
            Owner.GainArmor((int) (_armorPercent * Owner.RoleState.Armor));
            yield break;
        }
    }
}
