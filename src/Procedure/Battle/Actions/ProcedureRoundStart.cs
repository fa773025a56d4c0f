/*
 * Prepares a new round synchronously and ends in the same call. It resets both sides' site dice
 * and dice suppliers, notifies achievements and unlocks dice selection for both sides. Round-start
 * hooks then run for passives and actives, player before enemy, and both total-point displays
 * animate. On round 1 only, the player's Hp attribute also raises a change notification first.
 */
using NodeCanvas.Framework;
using UnityEngine;
using RensaNix.SyreTia.Ability.Active;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map.Battle.Achievement;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Procedure.Battle.Actions
{
    public class ProcedureRoundStart : ActionTask
    {
        private BattleManager _battleManager;
        private PlayerEntity _playerEntity;
        private EnemyEntity _enemyEntity;

        /// <summary>
        /// Caches the battle manager and both entities, which OnExecute and ActiveAbilityCallback
        /// rely on.
        /// </summary>
        protected override string OnInit()
        {
            _battleManager = GameManagerEntry.GetManager<BattleManager>();
            _playerEntity = _battleManager.PlayerEntity;
            _enemyEntity = _battleManager.EnemyEntity;
            return base.OnInit();
        }

        protected override void OnExecute()
        {
            Debug.Log("ProcedureRoundStart");

            /// 臨時計算坦克兵生命值，戰前要算一次
            Debug.Log($"Round Count:{_battleManager.RoundCount}");
            // RoundCount equal to 1 marks the first round, so this Hp notification happens once
            // per battle, before any dice are reset.
            if (_battleManager.RoundCount == 1)
            {
                var roleAttribute = _playerEntity.RoleState.GetAttribute(AttributeName.Hp);
                roleAttribute.NotifyAttributeChange();
            }
            _playerEntity.ResetSiteDices();
            _playerEntity.DiceSupplier.OnRoundStart();

            _enemyEntity.ResetSiteDices();
            _enemyEntity.DiceSupplier.OnRoundStart();

            var achievementManager = GameManagerEntry.GetManager<BattleAchievementManager>();
            achievementManager.RaiseRoundStart();
            
            // 解鎖骰子
            _playerEntity.LockSelectDice = false;
            _enemyEntity.LockSelectDice = false;
            
            // 回合開始的主动技能
            ActiveAbilityCallback();
            
            // UI
            _playerEntity.UIForm.AnimateUpdateTotalPoint();
            _enemyEntity.UIForm.AnimateUpdateTotalPoint();
            
            // Every step above is synchronous, so the action reports success immediately.
            EndAction(true);
        }

        /// <summary>
        /// Calls passive round start, then active round start with the current round count, for the
        /// player and then the enemy; nothing here is awaited.
        /// </summary>
        private void ActiveAbilityCallback()
        {
            var battleManager = GameManagerEntry.GetManager<BattleManager>();
            foreach (var passiveAbility in _playerEntity.RoleState.PassiveAbilities)
            {
                passiveAbility.RaiseRoundStart();
            }

            foreach (var activeAbility in _playerEntity.RoleState.ActiveAbilities)
            {
                activeAbility.OnRoundStart(battleManager.RoundCount);
            }
            
            foreach (var passiveAbility in _enemyEntity.RoleState.PassiveAbilities)
            {
                passiveAbility.RaiseRoundStart();
            }

            foreach (var activeAbility in _enemyEntity.RoleState.ActiveAbilities)
            {
                activeAbility.OnRoundStart(battleManager.RoundCount);
            }
        }
    }
}
