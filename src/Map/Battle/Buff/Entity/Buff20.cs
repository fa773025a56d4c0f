/*
 * After a won battle against an elite enemy, the owner's Hp attribute base value rises by the
 * stored amount, and then the coroutine pauses 0.8 seconds. Unlike Buff18, it records nothing on
 * the map player. Copies merge by summing their amounts.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Map.Battle.Buff.Entity
{
    // 击杀精英怪物后，最大生命值增加 [i] 点
    public class Buff20 : BaseBuffEntity
    {
        /// <summary>
        /// Hp amount added per elite win, taken from the first parameter with the fractional part
        /// dropped.
        /// </summary>
        private int _maxHp;

        protected override IEnumerator OnBattleWin()
        {
            // This is a direct cast, so an enemy that is not an EnemyEntity throws here instead of
            // skipping the bonus.
            var monster = (EnemyEntity)OwnerEntity.Enemy;
            if (monster.IsTrueMonsterElite())
            {
                TriggerEffect();
                var hpAttr = Owner.GetAttribute(AttributeName.Hp);
                hpAttr.BaseValue += _maxHp;
                yield return new WaitForSeconds(0.8f);
            }
        }

        public override BuffVariety Variety => BuffVariety.Buff20;
        public override bool CanMerge => true;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _maxHp = (int)parameters[0];
        }

        public override void Merge(BaseBuffEntity other)
        {
            CheckMerge(other);
            _maxHp += ((Buff20)other)._maxHp;
        }

        public override void Unmerge(BaseBuffEntity other)
        {
            CheckMerge(other);
            _maxHp -= ((Buff20)other)._maxHp;
        }

        public override string Description => ConstructDescription(_maxHp.ToAbs());

        public override string CombineDesc(List<BaseBuffEntity> entities)
        {
            var hp = entities.Cast<Buff20>().Sum(buff => buff._maxHp);
            return ConstructDescription(hp.ToAbs());
        }
    }
}
