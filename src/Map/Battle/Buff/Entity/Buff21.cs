/*
 * On each damage the owner deals, ZzRandom.Value is rolled against a probability; if the roll is
 * not above it, a fixed bonus is added to the outgoing DamageInfo. Merging sums only the
 * probabilities, so the bonus damage stays that of the instance receiving the merges.
 */
using System.Collections.Generic;
using System.Linq;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Map.Battle.Buff.Entity
{
    // 造成伤害时，概率 [%i.2] 造成额外 [i] 点伤害
    public class Buff21 : BaseBuffEntity
    {
        private float _prob;
        private int _damage;

        protected override void OnCastDamage(DamageInfo damageInfo)
        {
            if (ZzRandom.Value <= _prob)
            {
                TriggerEffect();
                damageInfo.Damage += _damage;
            }
        }

        public override BuffVariety Variety => BuffVariety.Buff21;

        public override bool CanMerge => true;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _prob = parameters[0];
            _damage = (int)parameters[1];
        }

        public override void Merge(BaseBuffEntity other)
        {
            CheckMerge(other);
            _prob += (other as Buff21)._prob;
        }

        public override void Unmerge(BaseBuffEntity other)
        {
            CheckMerge(other);
            _prob -= (other as Buff21)._prob;
        }

        public override bool IsReachMaxAmount(List<BaseBuffEntity> entities)
        {
            var prob = entities.Cast<Buff21>().Sum(buff => buff._prob);
            // This reports the cap once the summed probabilities reach 1. For example, 0.6 plus
            // 0.5 gives 1.1, which counts as reached.
            return prob >= 1f;
        }

        public override string Description => ConstructDescription(_prob.ToAbsPercent(), _damage.ToAbs());

        public override string CombineDesc(List<BaseBuffEntity> entities)
        {
            var prob = entities.Cast<Buff21>().Sum(buff => buff._prob);
            // The bonus shown is this instance's own _damage, not a sum, which matches how Merge
            // leaves the damage unchanged.
            return ConstructDescription(prob.ToAbsPercent(), _damage.ToAbs());
        }
    }
}
