/*
 * Refills the owner's dice, passing the Ability draw type, and holds this coroutine until the
 * refill coroutine finishes.
 */
using System.Collections;
using RensaNix.SyreTia.Ability.Effects;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Map.Battle.Item.Props;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Map.Battle.Item.Props
{
    public class BattleProp3601 : BaseProp
    {
        private int _id = 3601;
        public override int Id => _id;
        protected override IEnumerator UseCoroutine()
        {
            yield return Owner.FullFillDices(DrawCardType.Ability);
        }
    }
}
