/*
 * Tears down battle state when a battle ends, then routes the graph by outcome. OnExecute first
 * turns off battle on both sides and stops the enemy AI, then lets every active ability of both
 * roles react. For each side it then clears statuses, fires buff battle-end hooks, empties round
 * tasks and notifies passive abilities. It clears round effects on both only after those
 * callbacks, and finally sends one of three events. The achievement manager hears of the battle
 * end only in OnStop, when the action finishes.
 */
using NodeCanvas.Framework;
using UnityEngine;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Map.Battle.Achievement;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.UI;
using RensaNix.SyreTia.Ability.Active;

namespace RensaNix.SyreTia.Procedure.Battle.Actions
{
    public class ProcedureBattleEnd : ActionTask
    {
        public BBParameter<bool> IsWin;
        private BattleManager _battleManager;
        private PlayerEntity _player;
        private EnemyEntity _enemy;

        protected override string OnInit()
        {
            _battleManager = GameManagerEntry.GetManager<BattleManager>();
            _player = _battleManager.PlayerEntity;
            _enemy = _battleManager.EnemyEntity;
            return base.OnInit();
        }

        protected override void OnExecute()
        {
            Debug.Log("ProcedureBattleEnd");
            _player.EnableBattle = false;
            _enemy.EnableBattle = false;
            _enemy.StopAI();
            ActiveAbilityCallBack();
            _player.Status.ClearStatuses();
            _player.RoleState.CallBuffBattleEnd();
            _player.RoundTaskManager.Clear();
            foreach (var passiveAbility in _player.RoleState.PassiveAbilities) passiveAbility.RaiseBattleEnd();
            _enemy.Status.ClearStatuses();
            _enemy.RoleState.CallBuffBattleEnd();
            _enemy.RoundTaskManager.Clear();
            foreach (var passiveAbility in _enemy.RoleState.PassiveAbilities) passiveAbility.RaiseBattleEnd();
            _player.RoleState.ClearRoundEffect();
            _enemy.RoleState.ClearRoundEffect();
            // Win is tested before death, so a won battle sends BattleWin even if the player is
            // also dead. A loss in which the player is still alive is treated as running away.
            if (IsWin.value)
                SendEvent("BattleWin");
            else if (_player.IsDead())
                SendEvent("GoDie");
            else
                SendEvent("GoRunaway");
        }

        private void ActiveAbilityCallBack()
        {
            foreach (var ability in _player.RoleState.ActiveAbilities)
                ability.OnBattleEnd();
            foreach (var ability in _enemy.RoleState.ActiveAbilities)
                ability.OnBattleEnd();
        }

        protected override void OnStop()
        {
            var battleAchievementManager = GameManagerEntry.GetManager<BattleAchievementManager>();
            battleAchievementManager.RaiseBattleEnd();
        }
    }
}
