/*
 * Gives the owner a flat amount of armor read from the single parameter; the parameter is cast to
 * int, so a value such as 2.9 grants 2.
 */
using System.Collections;
using RensaNix.SyreTia.Ability.Effects;
using RensaNix.SyreTia.Map.Battle.Item.Props;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Map.Battle.Item.Props
{
    public class BattleProp3403 : BaseProp
    {
        private int _armor;
        private int _id = 3403;
        public override int Id => _id;
        public override void ParseParameters()
        {
            CheckParameters(1);
            _armor = (int) Parameters[0];
        }
        protected override IEnumerator UseCoroutine()
        {
            Owner.GainArmor(_armor);
            yield break;
        }
    }
}
