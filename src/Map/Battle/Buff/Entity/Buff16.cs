/*
 * Applies TakeTrueEffectPercent with a stored percent to its owner each time a monster dies while
 * the owner is alive. Merging folds other copies' percents into this instance instead of keeping
 * separate buffs.
 */
using System.Collections;
using System.Linq;
using RensaNix.SyreTia.UI;
using UnityEngine;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Map.Battle.Buff.Entity {
    public class Buff16 : BaseBuffEntity {
        public override BuffVariety Variety => BuffVariety.Buff16;

        private float _hpPercent;
        
        public override bool CanMerge { get; } = true;

        public override void ParseParameters(float[] parameters) {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _hpPercent = parameters[0];
        }

        protected override IEnumerator OnMonsterDead() {
            // If the owner is already dead nothing happens, not even the wait. Otherwise the
            // trigger message goes out, the effect applies, and the coroutine holds for one
            // second.
            if (!OwnerEntity.IsDead()) {
                TriggerEffect();
                OwnerEntity.TakeTrueEffectPercent(_hpPercent, true, UIFormHud.HudEffectType.Normal);
                yield return new WaitForSeconds(1f);
            }
        }
        
        public override void Merge(BaseBuffEntity other) {
            CheckMerge(other);
            // Merging a 0.1 buff into a 0.05 buff gives 0.15, and unmerging the same buff restores
            // 0.05. The cast throws if other is not a Buff16.
            _hpPercent += ((Buff16) other)._hpPercent;
        }

        public override void Unmerge(BaseBuffEntity other) {
            CheckMerge(other);
            _hpPercent -= ((Buff16) other)._hpPercent;
        }
        
        public override string Description => ConstructDescription(_hpPercent.ToAbsPercent());
        
        public override string CombineDesc(System.Collections.Generic.List<BaseBuffEntity> entities) {
            // Sums the percents of all given entries and formats the total.
            float result = entities.Cast<Buff16>().Sum(buff => buff._hpPercent);

            return ConstructDescription(result.ToAbsPercent());
        }
    }
}
