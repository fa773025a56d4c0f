/*
 * After the settle step, three conditions are checked: the defense UI is visible, the owner lost
 * the settle, and a roll against a probability succeeds. When all hold, a projectile effect plays
 * from the caster to the enemy, and then physical damage based on the owner's Attack is applied.
 * Merged copies sum their probabilities, and IsReachMaxAmount treats a sum of 1 or more as the
 * cap.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RensaNix.SyreTia.Ability.Effects;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Map.Battle.Buff.Entity
{
    // 结算输时，概率 [%i.2] 对敌人造成等同攻击力的物理伤害
    public class Buff23 : BaseBuffEntity
    {
        private float _prob;

        protected override IEnumerator AfterSettleAction()
        {
            // The conditions are checked left to right with short-circuiting, so the random roll
            // happens only when both earlier checks pass.
            if (OwnerEntity.UIForm.IsDefenseVisible() && OwnerEntity.IsSettleLose() && ZzRandom.Value <= _prob)
            {
                TriggerEffect();
                // The final lambda passes the owner's Attack negated to CastPhysicalEffect, so an
                // Attack of 12 is sent as -12. Both the target and name arrays list the caster
                // entry first and the enemy entry second.
                yield return CastEffect(EffectMode.Projectile,
                    new[] { EffectTarget.Caster, EffectTarget.Enemy },
                    new[] { "buff_2300_b", "buff_2300_c" },
                    new[] { 0.3f, 1.2f },
                    null,
                    () => { OwnerEntity.CastPhysicalEffect(OwnerEntity.Enemy, -OwnerEntity.RoleState.Attack); });
            }
        }

        public override BuffVariety Variety => BuffVariety.Buff23;

        public override bool CanMerge => true;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _prob = parameters[0];
        }

        public override void Merge(BaseBuffEntity other)
        {
            CheckMerge(other);
            var buff = other as Buff23;
            _prob += buff._prob;
        }

        public override void Unmerge(BaseBuffEntity other)
        {
            CheckMerge(other);
            var buff = other as Buff23;
            _prob -= buff._prob;
        }

        public override bool IsReachMaxAmount(List<BaseBuffEntity> entities)
        {
            var prob = entities.Cast<Buff23>().Sum(buff => buff._prob);
            return prob >= 1f;
        }

        public override string Description => ConstructDescription(_prob.ToAbsPercent());

        public override string CombineDesc(List<BaseBuffEntity> entities)
        {
            var prob = entities.Cast<Buff23>().Sum(buff => buff._prob);
            return ConstructDescription(prob.ToAbsPercent());
        }
    }
}
