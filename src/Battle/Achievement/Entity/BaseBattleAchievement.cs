/*
 * Base for battle achievements: the manager calls the public Raise methods, each of which forwards
 * to a matching virtual On hook only while CanObtained is true, and the hooks do nothing unless a
 * subclass overrides them. Subclasses keep their own counters and call TriggerAchievement when a
 * condition is met, which here only writes the achievement name to the Unity log.
 */
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;
using UnityEngine;

namespace RensaNix.SyreTia.Battle.Achievement.Entity
{
    //战斗成就基类
    public abstract class BaseBattleAchievement
    {
        //能否被取得
        public bool CanObtained;

        /// <summary>
        /// Identifier written to the log when the achievement triggers.
        /// </summary>
        public abstract string AchievementName { get; }

        public void Init()
        {
            CanObtained = true;
        }

        #region 事件

        //出牌
        public void RaisePlayCard(DiceEntity diceEntity)
        {
            // Each Raise method repeats this gate, so clearing CanObtained silences every hook at
            // once, including battle-end cleanup in subclasses.
            if (CanObtained)
            {
                OnPlayCard(diceEntity);
            }
        }

        public virtual void OnPlayCard(DiceEntity diceEntity)
        {
        }


        //回合开始
        public void RaiseRoundStart()
        {
            if (CanObtained)
            {
                OnRoundStart();
            }
        }

        public virtual void OnRoundStart()
        {
        }


        //战斗开始
        public void RaiseBattleStart()
        {
            if (CanObtained)
            {
                OnBattleStart();
            }
        }

        public virtual void OnBattleStart()
        {
        }


        //战斗结束
        public void RaiseBattleEnd()
        {
            if (CanObtained)
            {
                OnBattleEnd();
            }
        }

        public virtual void OnBattleEnd()
        {
        }

        //结算分数
        public void RaiseSettleResult(int result)
        {
            if (CanObtained)
            {
                OnSettleResult(result);
            }
        }

        public virtual void OnSettleResult(int result)
        {
        }

        //角色受到伤害
        public void RaiseRoleTakeDamage(RoleState roleState, int[] damages)
        {
            if (CanObtained)
            {
                OnRoleTakeDamage(roleState, damages);
            }
        }

        public virtual void OnRoleTakeDamage(RoleState roleState, int[] damages)
        {
        }


        //角色死亡
        public void RaiseRoleFatigueDead(RoleEntity roleEntity)
        {
            if (CanObtained)
            {
                OnRoleFatigueDead(roleEntity);
            }
        }

        public virtual void OnRoleFatigueDead(RoleEntity roleEntity)
        {
        }

        #endregion

        //触发
        public void TriggerAchievement()
        {
            // No state is kept here, so every call logs again.
            Debug.Log("Achieve:" + AchievementName);
        }
    }
}
