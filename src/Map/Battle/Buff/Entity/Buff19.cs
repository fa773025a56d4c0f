/*
 * At each turn start, if the owner has no armor, the owner gains armor equal to a fraction of its
 * initial armor. Merged copies add their fractions together, and the descriptions show the
 * fraction as a percent.
 */
using System.Collections.Generic;
using System.Linq;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Map.Battle.Buff.Entity
{
    // 回合开始时，若没有护盾，获得 [i] 基础护盾百分比的护盾
    public class Buff19 : BaseBuffEntity
    {
        private float _armorPercent;

        protected override void OnTurnStart()
        {
            // This checks the live Armor value, so any leftover armor, even 1 point, blocks the
            // grant for this turn.
            if (Owner.Armor == 0)
            {
                // The int cast truncates toward zero: InitArmor 45 times a fraction of 0.25 gives
                // 11.25, so 11 armor is gained. A product below 1 grants 0.
                var attack = (int)(OwnerEntity.RoleState.InitArmor * _armorPercent);
                OwnerEntity.GainArmor(attack);
                TriggerEffect();
            }
        }

        public override BuffVariety Variety => BuffVariety.Buff19;
        public override bool CanMerge => true;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _armorPercent = parameters[0];
        }

        public override void Merge(BaseBuffEntity other)
        {
            CheckMerge(other);
            var buff17 = other as Buff19;
            _armorPercent += buff17._armorPercent;
        }

        public override void Unmerge(BaseBuffEntity other)
        {
            CheckMerge(other);
            var buff17 = other as Buff19;
            _armorPercent -= buff17._armorPercent;
        }

        public override string Description => ConstructDescription(_armorPercent.ToAbsPercent());

        public override string CombineDesc(List<BaseBuffEntity> entities)
        {
            var attackPercent = entities.Cast<Buff19>().Sum(buff => buff._armorPercent);
            return ConstructDescription(attackPercent.ToAbsPercent());
        }
    }
}
