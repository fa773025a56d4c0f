/*
 * When a monster dies and the buff's owner is still alive, the stored food amount is added to the
 * map player's Starve value. Copies of this buff merge by summing that amount, and the
 * descriptions show either the single amount or the summed one.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Map.Battle.Buff.Entity
{
    // 怪物死亡时，获得 [i] 食物储备
    public class Buff17 : BaseBuffEntity
    {
        /// <summary>
        /// Food amount added per monster death. ParseParameters sets it from the first parameter,
        /// and the int cast drops the fractional part; only Merge and Unmerge change it afterwards.
        /// </summary>
        private int _vit;

        protected override IEnumerator OnMonsterDead()
        {
            if (OwnerEntity.IsDead() == false)
            {
                TriggerEffect();
                var mapPlayer = GameDef.Get.Player;
                mapPlayer.Starve += _vit;
            }

            yield break;
        }

        public override BuffVariety Variety => BuffVariety.Buff17;
        public override bool CanMerge => true;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _vit = (int)parameters[0];
        }

        public override void Merge(BaseBuffEntity other)
        {
            CheckMerge(other);
            _vit += ((Buff17)other)._vit;
        }

        public override void Unmerge(BaseBuffEntity other)
        {
            CheckMerge(other);
            _vit -= ((Buff17)other)._vit;
        }

        public override string Description => ConstructDescription(_vit.ToAbs());

        public override string CombineDesc(List<BaseBuffEntity> entities)
        {
            var vit = entities.Cast<Buff17>().Sum(buff => buff._vit);
            return ConstructDescription(vit.ToAbs());
        }
    }
}
