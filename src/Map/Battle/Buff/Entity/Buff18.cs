/*
 * After a won battle against an elite enemy, the owner's Attack base value rises permanently by
 * the stored amount. The same amount is recorded on the map player as a forever AttackOnce event
 * value, and then the coroutine pauses 0.8 seconds for the effect. Copies merge by adding their
 * amounts.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Map.Battle.Buff.Entity
{
    // 击杀精英怪物后，攻击力永久增加 [i] 点
    public class Buff18 : BaseBuffEntity
    {
        private int _attack;

        protected override IEnumerator OnBattleWin()
        {
            // The explicit cast throws if the current enemy is not an EnemyEntity, so this buff
            // relies on the owner's enemy always being one.
            var monster = (EnemyEntity)OwnerEntity.Enemy;
            if (monster.IsTrueMonsterElite())
            {
                Owner.ClearRoundEffect();
                TriggerEffect();
                var attackAttr = Owner.GetAttribute(AttributeName.Attack);
                attackAttr.BaseValue += _attack;
                var mapPlayer = GameDef.Get.Player;
                mapPlayer.AddForeverEventValue(RoleEventEnum.AttackOnce, _attack);
                // The wait runs only when the effect fires; otherwise the coroutine ends at once
                // with no delay.
                yield return new WaitForSeconds(0.8f);
            }
        }

        public override BuffVariety Variety => BuffVariety.Buff18;
        public override bool CanMerge => true;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _attack = (int)parameters[0];
        }

        public override void Merge(BaseBuffEntity other)
        {
            CheckMerge(other);
            _attack += ((Buff18)other)._attack;
        }

        public override void Unmerge(BaseBuffEntity other)
        {
            CheckMerge(other);
            _attack -= ((Buff18)other)._attack;
        }

        public override string Description => ConstructDescription(_attack.ToAbs());

        public override string CombineDesc(List<BaseBuffEntity> entities)
        {
            var attack = entities.Cast<Buff18>().Sum(buff => buff._attack);
            return ConstructDescription(attack.ToAbs());
        }
    }
}
