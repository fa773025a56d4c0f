/*
 * Restarts a battle from its saved start point. If the player's battle is still enabled, the
 * coroutine first disables both sides and runs their battle-end callbacks and the achievement
 * manager's battle end. In every case it then plays the exit timeline, tears the battle down,
 * resets the monster list and asks LoadSave to reload the battle restart.
 */
using System;
using System.Collections;
using NodeCanvas.Framework;
using RensaNix.SyreTia.Ability.Active;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Map.Battle.Achievement;
using RensaNix.SyreTia.Map.GameFramework.Pool;
using RensaNix.SyreTia.Role;
using UniRx;

namespace RensaNix.SyreTia.Procedure.Battle.Actions
{
    /**
     * 重启最终战斗
     */
    public class ProcedureRestartBattle : BaseBattleProcedure
    {
        private IDisposable _disposable;
        protected override void OnExecute()
        {
            _disposable = ExecuteCoroutine().ToObservable().DoOnCompleted(EndAction).Subscribe();
        }

        protected override void OnStop()
        {
            _disposable?.Dispose();
        }

        protected override IEnumerator ExecuteCoroutine()
        {
            // Battle-end callbacks run only while the battle is still enabled, so a restart after
            // the battle was already disabled skips straight to the exit.
            if (_player.EnableBattle)
            {
                _player.EnableBattle = false;
                _monster.EnableBattle = false;
                _monster.StopAI();
                // Both sides' active abilities get OnBattleEnd before statuses and buffs are
                // cleared.
                ActiveAbilityCallBack();

                // Player Battle End
                _player.Status.ClearStatuses();
                _player.RoleState.CallBuffBattleEnd();
                // Pending round tasks are dropped along with statuses, here and for the monster
                // below.
                _player.RoundTaskManager.Clear();
                foreach (BasePassiveAbility passiveAbility in _player.RoleState.PassiveAbilities)
                {
                    passiveAbility.RaiseBattleEnd();
                }

                // Monster Battle End
                _monster.Status.ClearStatuses();
                _monster.RoleState.CallBuffBattleEnd();
                _monster.RoundTaskManager.Clear();
                foreach (BasePassiveAbility passiveAbility in _monster.RoleState.PassiveAbilities)
                {
                    passiveAbility.RaiseBattleEnd();
                }

                // Round effects are cleared for both sides only after both sets of passive
                // battle-end calls have run.
                _player.RoleState.ClearRoundEffect();
                _monster.RoleState.ClearRoundEffect();
                BattleAchievementManager battleAchievementManager = GameManagerEntry.GetManager<BattleAchievementManager>();
                // Achievement tracking gets its battle-end notice after both roles are done.
                battleAchievementManager.RaiseBattleEnd();
            }

            BattleTimelineManager timelineManager = GameManagerEntry.GetManager<BattleTimelineManager>();
            // Teardown waits for the exit timeline to finish.
            yield return timelineManager.PlayExitBattle().ToYieldInstruction();
            LeaveBattle();
            // The monster list is reset and the restart loaded only after the old battle's objects
            // and listeners are gone.
            _battleManager.ResetBattleMonsters();
            SingletonBehaviour<LoadSave>.Instance.LoadBattleRestart();
            
            EndAction();
        }

        /// <summary>
        /// Calls OnBattleEnd on every active ability of the player, then on every active ability of
        /// the monster.
        /// </summary>
        private void ActiveAbilityCallBack()
        {
            foreach (BaseActiveAbility activeAbility in _player.RoleState.ActiveAbilities)
            {
                activeAbility.OnBattleEnd();
            }

            foreach (BaseActiveAbility activeAbility in _monster.RoleState.ActiveAbilities)
            {
                activeAbility.OnBattleEnd();
            }
        }

        /// <summary>
        /// Mirrors the OnStop teardown of ProcedureLeaveBattle, minus clearing coroutine tasks and
        /// the temporary dice abilities, and turns the map's cameras back on as the exit animation
        /// does.
        /// </summary>
        private void LeaveBattle()
        {
            _player.RoleState.SetBuffRoleEntity(null);
            _monster.RoleState.SetBuffRoleEntity(null);
            foreach (var passiveAbility in _player.RoleState.PassiveAbilities)
            {
                passiveAbility.UnbindDiceListener();
                passiveAbility.UnbindAttributeListener();
            }
            // Walks from the last index down so that uninstalling abilities during the loop
            // doesn't shift entries still to be visited.
            for (int i = _monster.RoleState.PassiveAbilities.Count - 1; i >= 0; i--)
            {
                var passiveAbility = _monster.RoleState.PassiveAbilities[i];
                passiveAbility.UnbindDiceListener();
                passiveAbility.UnbindAttributeListener();
                _monster.RoleState.UninstallPassiveAbility(passiveAbility);
            }

            _player.UIForm.UnbindAttributeListener();
            _player.UIForm.UnbindDiceAmountListener();

            _monster.UIForm.UnbindAttributeListener();
            _monster.UIForm.UnbindDiceAmountListener();

            _player.UnbindAttributeListener();
            _monster.UnbindAttributeListener();

            _player.BattlePlayerController.LeaveBattle();

            _player.ResetAllDice();
            _monster.ResetAllDice();

            RecycleResources();
            _battleManager.DeactivateBattle();
            // As the exit animation does: the map's cameras come back before the battle is entered
            // again, which turns them off once more.
            GameManagerEntry.GetManager<ControlDayTime>().EnableCamera();
            _monster.UnloadModel();
            _monster.RoleState.Release();
            _monster.SetRole(null);
        }

        /// <summary>
        /// Uses the same five pool categories as the leave-battle procedure, but fetches the
        /// PoolManager on each call instead of caching it.
        /// </summary>
        private void RecycleResources()
        {
            var poolManager = GameManagerEntry.GetManager<PoolManager>();
            poolManager.DespawnAllInCategory("Battle");
            poolManager.DespawnAllInCategory("Entity");
            poolManager.DespawnAllInCategory("ActiveEffect");
            poolManager.DespawnAllInCategory("AbilityEffect");
            poolManager.DespawnAllInCategory("Props");
        }
    }
}
