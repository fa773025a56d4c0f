/*
 * Leaves a battle. On execute it restores out-of-battle state, records the outcome and routes the
 * state machine by sending one event; on stop it tears the battle down. The player's death is
 * checked before the enemy's, so a battle in which both die goes to PlayerDie. An enemy kill
 * unlocks the enemy in the save and updates equip countdowns and missions, then goes to
 * SelectTreasure when there are drops or money, else to ReturnToMap. OnStop unbinds listeners on
 * both sides, uninstalls only the enemy's passive abilities, despawns pooled battle objects and
 * unloads the enemy.
 */
using RensaNix.SyreTia.Battle;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using UnityEngine;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Map.GameFramework.Pool;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Procedure.Battle.Actions
{
    public class ProcedureLeaveBattle : ActionTask<FSMOwner>
    {
        private BattleManager _battleManager;
        private PlayerEntity _player;

        private EnemyEntity _enemy;

        private ShowItemUIManager _showItemUIManager;
        private PoolManager _poolManager;

        /// <summary>
        /// Caches the managers and both entities once; returning null reports a successful init to
        /// NodeCanvas, and OnStop relies on these fields being set.
        /// </summary>
        protected override string OnInit()
        {
            _battleManager = GameManagerEntry.GetManager<BattleManager>();
            _showItemUIManager = GameManagerEntry.GetManager<ShowItemUIManager>();
            _poolManager = GameManagerEntry.GetManager<PoolManager>();

            _player = _battleManager.PlayerEntity;
            _enemy = _battleManager.EnemyEntity;
            return null;
        }

        protected override void OnExecute()
        {
            Debug.Log("ProcedureLeaveBattle");
            _battleManager.IsInBattle = false;

            GameManagerEntry.GetManager<ControlDayTime>().LeaveBattle();

            GameDef.Get.IsEnableKillMe = false;

            RoleAttribute hp = _player.RoleState.GetAttribute(AttributeName.Hp);
            hp.RemoveListener(GameManagerEntry.GetManager<EventManager>().DetectRecoverHp);
            // Recorded for every outcome, not only when the player dies.
            SingletonBehaviour<LoadSave>.Instance.KilledByMonsterId = _enemy.TrueId;

            if (_player.IsDead())
            {
                SendEvent("PlayerDie");
            }
            else if (_enemy.IsDead())
            {
                DataManager dataManager = GameManagerEntry.GetManager<DataManager>();
                if (dataManager.IsBoss(_enemy.TrueId))
                {
                    SingletonBehaviour<LoadSave>.Instance.Unlock.AddBoss(_enemy.TrueId);
                }

                if (SingletonBehaviour<LoadSave>.Instance.Unlock.Cmode == (int)Mode.Endless)
                {
                    SingletonBehaviour<LoadSave>.Instance.Unlock.EndlessUpNewIns.Kill();
                }
                Debug.Log($"#DebugID# TrueId: {_enemy.TrueId}");
                SingletonBehaviour<LoadSave>.Instance.Unlock.AddMonster(_enemy.TrueId);

                GameManagerEntry.GetManager<EquipBarUIManager>().UnlockEquipsCountDown();
                GameManagerEntry.GetManager<EventManager>().CheckAndCleanEventList();

                var monsterTrophies = _enemy.Drops;
                if (_enemy.IsTrueMonsterNormal())
                {
                    // Only normal monsters count toward the KillMonsters mission, each kill adding
                    // -1 to it.
                    GameDef.Get.MissionIns.Plus(MissionType.KillMonsters, -1);
                }

                // A kill with no drops and zero money skips the treasure screen; money alone, e.g.
                // 0 drops and 10 money, still opens it.
                if (monsterTrophies.Count > 0 || _enemy.MonsterState.Money != 0)
                {
                    _showItemUIManager.SetCurrentItems(monsterTrophies.ToArray(), _enemy.MonsterState.Money, false, !_enemy.IsTrueMonsterBoss());
                    SendEvent("SelectTreasure");
                }
                else
                {
                    SendEvent("ReturnToMap");
                }
            }
            else
            {
                GameManagerEntry.GetManager<EventManager>().CheckAndCleanEventList();
                SendEvent("ReturnToMap");
            }

            // Every branch has already sent its event, so the action finishes at once without
            // waiting on any coroutine.
            EndAction(true);
        }

        protected override void OnStop()
        {
            CoroutineTaskManager coroutineTaskManager = GameManagerEntry.GetManager<CoroutineTaskManager>();
            if (coroutineTaskManager.HasTasks())
            {
                // Any coroutine task still queued at this point is logged as an error and dropped
                // before the teardown runs.
                Debug.LogError("Has Coroutine Task Before Start:" + coroutineTaskManager.GetTaskInfos());
                coroutineTaskManager.CleanTasks();
            }

            _player.RoleState.SetBuffRoleEntity(null);
            _enemy.RoleState.SetBuffRoleEntity(null);

            _player.RoleState.CleanTmpDiceAbilities();
            _enemy.RoleState.CleanTmpDiceAbilities();
            // The player's passive abilities are only unbound, so they stay installed; the enemy's
            // are also uninstalled below.
            foreach (var passiveAbility in _player.RoleState.PassiveAbilities)
            {
                passiveAbility.UnbindDiceListener();
                passiveAbility.UnbindAttributeListener();
            }

            // Walks from the last index down, so uninstalling an ability while looping doesn't
            // shift the entries still to be visited.
            for (int i = _enemy.RoleState.PassiveAbilities.Count - 1; i >= 0; i--)
            {
                var passiveAbility = _enemy.RoleState.PassiveAbilities[i];
                passiveAbility.UnbindDiceListener();
                passiveAbility.UnbindAttributeListener();
                _enemy.RoleState.UninstallPassiveAbility(passiveAbility);
            }

            _player.UIForm.UnbindAttributeListener();
            _player.UIForm.UnbindDiceAmountListener();

            _enemy.UIForm.UnbindAttributeListener();
            _enemy.UIForm.UnbindDiceAmountListener();

            _player.UnbindAttributeListener();
            _enemy.UnbindAttributeListener();

            _player.BattlePlayerController.LeaveBattle();

            _player.ResetAllDice();
            _enemy.ResetAllDice();

            RecycleResources();
            _battleManager.DeactivateBattle();
            _enemy.UnloadModel();
            _enemy.RoleState.Release();
            _enemy.SetRole(null);
        }

        /// <summary>
        /// Despawns every pooled object in the five battle-related categories, so nothing spawned
        /// during the fight stays out.
        /// </summary>
        private void RecycleResources()
        {
            _poolManager.DespawnAllInCategory("Battle");
            _poolManager.DespawnAllInCategory("Entity");
            _poolManager.DespawnAllInCategory("ActiveEffect");
            _poolManager.DespawnAllInCategory("AbilityEffect");
            _poolManager.DespawnAllInCategory("Props");
        }
    }
}
