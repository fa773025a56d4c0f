/*
 * Unity component that builds one instance of every BaseBattleAchievement subclass found by
 * reflection in its assembly, then fans each battle event out to all of them. Battle code calls
 * the Raise methods, and each achievement applies its own CanObtained gate and logic. The list is
 * built in Start, so events raised before Start runs meet a null list.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using RensaNix.SyreTia.Battle.Achievement.Entity;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Map.Battle.Achievement
{
    //战斗的成就管理器
    public class BattleAchievementManager : GameManagerComponent
    {
        private List<BaseBattleAchievement> _achievements;

        private void Start()
        {
            Init();
        }

        private void Init()
        {
            _achievements = new List<BaseBattleAchievement>();


            //初始化所有成就
            IEnumerable<Type> types = typeof(BaseBattleAchievement).Assembly.GetTypes().Where(type => type.IsSubclassOf(typeof(BaseBattleAchievement)));
            foreach (var type in types)
            {
                BaseBattleAchievement achievement = (BaseBattleAchievement) Activator.CreateInstance(type);
                // Init must run before any events, since CanObtained starts false.
                achievement.Init();
                _achievements.Add(achievement);
            }
        }

        //出牌
        public void RaisePlayCard(DiceEntity diceEntity)
        {
            foreach (var achievement in _achievements)
            {
                achievement.RaisePlayCard(diceEntity);
            }
        }


        //回合开始
        public void RaiseRoundStart()
        {
            // Each event visits achievements in the order reflection returned their types.
            _achievements.ForEach(achievement => achievement.RaiseRoundStart());
        }


        //战斗开始
        public void RaiseBattleStart()
        {
            _achievements.ForEach(achievement => achievement.RaiseBattleStart());
        }


        //战斗结束
        public void RaiseBattleEnd()
        {
            _achievements.ForEach(achievement => achievement.RaiseBattleEnd());
        }

        //结算分数
        public void RaiseSettleResult(int result)
        {
            _achievements.ForEach(achievement => achievement.RaiseSettleResult(result));
        }

        //角色承受伤害
        public void RaiseRoleTakeDamage(RoleState roleState, int[] damages)
        {
            _achievements.ForEach(achievement => achievement.RaiseRoleTakeDamage(roleState,damages));
        }

        //角色Dead
        public void RaiseRoleFatigueDead(RoleEntity roleEntity)
        {
            _achievements.ForEach(achievement => achievement.RaiseRoleFatigueDead(roleEntity));
        }
    }
}
