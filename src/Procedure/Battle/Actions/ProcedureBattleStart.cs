/*
 * Sets up a new fight against the next queued monster. OnExecute takes the first monster id from
 * the battle queue and builds the enemy from its data plus the board's additional level. It resets
 * round and win state, then prepares the player and then the enemy: models, UI bindings, passive
 * abilities, dice supply, deck, dice and buff owners. The action ends synchronously at the end of
 * OnExecute. OnStop, which runs when the action ends, then sends the battle-start callbacks to
 * abilities and the achievement manager and enables battle on both entities.
 */
using NodeCanvas.Framework;
using UnityEngine;
using RensaNix.SyreTia.Ability.Active;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Monster;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Christina;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Map.Battle.Achievement;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Procedure.Battle.Actions
{
    public class ProcedureBattleStart : ActionTask
    {
        public BBParameter<bool> IsBattleWin;
        private BattleManager _battleManager;
        private PlayerEntity _playerEntity;
        private EnemyEntity _enemyEntity;

        protected override string OnInit()
        {
            _battleManager = GameManagerEntry.GetManager<BattleManager>();
            _playerEntity = _battleManager.PlayerEntity;
            _enemyEntity = _battleManager.EnemyEntity;
            return base.OnInit();
        }

        protected override void OnExecute()
        {
            Debug.Log("ProcedureBattleStart");
            _battleManager.IsInBattle = true;
            // The queue is backed up before its front id is removed, so the backup still contains
            // the monster about to be fought.
            _battleManager.BackUpCurrentMonsters();
            // The queue must hold at least one id here. Removing it before UpdateMobCount means
            // the count shown is the number of monsters still waiting after this one.
            var enemyId = _battleManager.BattleMonsters[0];
            _battleManager.BattleMonsters.RemoveAt(0);
            _battleManager.UIFormBattle.UpdateMobCount();
            _battleManager.UIFormBattle.HideNextRoundTips();

            var dataManager = GameManagerEntry.GetManager<DataManager>();
            var monsterData = dataManager.GetMonsterData(enemyId);
            var boardManager = GameManagerEntry.GetManager<BoardManager>();
            
            var additionalLevel = boardManager.GetAdditionalLevel();
            _battleManager.SetMonster(monsterData, additionalLevel);
            // The win flag is reset to false for every fight. RoundCount starts at 1, the value
            // ProcedureEnemyPrepare compares against the fury round.
            IsBattleWin.value = false;
            _battleManager.RoundCount = 1;
            _battleManager.ActivateBattle();
            _battleManager.UIFormBattle.HideAllTips();

            //加载人物
            _playerEntity.Enemy = _enemyEntity;
            _enemyEntity.Enemy = _playerEntity;
            // With the two entities now cross-linked as each other's Enemy, the player's role is
            // taken from the ChristinaManager's Player and then printed and reset for this battle.
            var christinaManager = GameManagerEntry.GetManager<ChristinaManager>();
            _playerEntity.SetRole(christinaManager.Player);
            _playerEntity.RoleState.PrintStatus();
            _playerEntity.ResetEnterBattle();
            _playerEntity.ResetArmor();
            _playerEntity.LoadModel();
            //玩家加载UI层
            _playerEntity.UIForm.Init(_playerEntity);
            _playerEntity.UIForm.BindAttributeListener();
            _playerEntity.UIForm.BindDiceAmountListener();
            _playerEntity.UIHandDiceBar.SetRoleEntity(_playerEntity);
            _playerEntity.UIForm.UISiteDiceShowBar.SetRoleEntity(_playerEntity);
            _playerEntity.UIForm.ShowDialogue(false);
            // Binding happens in two passes. Every passive first gets its owner and dice listener,
            // and only then are attribute listeners bound, so no attribute listener is bound on a
            // passive whose role is not yet set.
            foreach (var passiveAbility in _playerEntity.RoleState.PassiveAbilities)
            {
                passiveAbility.SetRole(_playerEntity);
                passiveAbility.BindDiceListener();
            }
            foreach (var passiveAbility in _playerEntity.RoleState.PassiveAbilities)
                passiveAbility.BindAttributeListener();
            
            // The player's dice supplier is initialised with 1, while the enemy's uses the monster
            // data's DrawCards. The deck and dice are reset only after the supplier is
            // initialised.
            _playerEntity.DiceSupplier.Init(1);
            _playerEntity.CardDeck.Reset(_playerEntity);
            _playerEntity.ResetAllDice();
            _playerEntity.InitPlayerControllerWhenBattleStart();
            _playerEntity.UIHud.SetRoleEntity(_playerEntity);
            //策划需求，开始战斗时手牌和站位骰子不显示
            _playerEntity.UIForm.UISiteDiceShowBar.UpdateDiceVisibility();
            _playerEntity.UIHandDiceBar.UpdateDiceVisibility();
            _playerEntity.UIForm.TextTotalPoint.Highlight(false);
            _playerEntity.UIForm.ShowDefense(false, true);
            // The controller is deactivated right after being initialised, so player input is off
            // at the end of setup.
            _playerEntity.DeactivateController();
            _playerEntity.BindAttributeListener();
            _playerEntity.ResetSkipRound();

            //加载怪物
            Debug.Log($"Enemy:{_enemyEntity.RoleState.Name} Id:{_enemyEntity.MonsterState.Id}");
            // TrueId is copied from the monster data id. ProcedureIllustrate compares it against
            // fixed ids to decide whether to show an illustration.
            _enemyEntity.TrueId = _enemyEntity.MonsterState.Id;
            _enemyEntity.LoadModel();
            _enemyEntity.LoadAI();
            _enemyEntity.ResetAIRecord();
            _enemyEntity.RoleState.ResetState();
            _enemyEntity.RoleState.InitDiceAbility();
            _enemyEntity.ResetEnterBattle();
            _enemyEntity.ResetArmor();

            //怪物加载UI层
            _enemyEntity.UIForm.Init(_enemyEntity);
            _enemyEntity.UIForm.BindAttributeListener();
            _enemyEntity.UIForm.BindDiceAmountListener();
            _enemyEntity.UIHandDiceBar.SetRoleEntity(_enemyEntity);
            _enemyEntity.UIForm.UISiteDiceShowBar.SetRoleEntity(_enemyEntity);
            _enemyEntity.UIForm.ShowDialogue(false);
            foreach (var passiveAbility in _enemyEntity.RoleState.PassiveAbilities)
            {
                passiveAbility.SetRole(_enemyEntity);
                passiveAbility.BindDiceListener();
            }
            foreach (var passiveAbility in _enemyEntity.RoleState.PassiveAbilities)
                passiveAbility.BindAttributeListener();
            _enemyEntity.DiceSupplier.Init(_enemyEntity.MonsterState.DrawCards);
            _enemyEntity.CardDeck.Reset(_enemyEntity);
            _enemyEntity.ResetAllDice();
            _enemyEntity.UIHud.SetRoleEntity(_enemyEntity);
            //策划需求，开始战斗时手牌和站位骰子不显示
            _enemyEntity.UIForm.UISiteDiceShowBar.UpdateDiceVisibility();
            _enemyEntity.UIHandDiceBar.UpdateDiceVisibility();
            _enemyEntity.UIForm.TextTotalPoint.Highlight(false);
            _enemyEntity.UIForm.ShowDefense(false, true);

            _battleManager.UIFormBattle.UIRewardPage.Hide();
            
            // Buff owners are set on both sides before either side's battle-start buff hook is
            // called.
            _playerEntity.RoleState.SetBuffRoleEntity(_playerEntity);
            _enemyEntity.RoleState.SetBuffRoleEntity(_enemyEntity);
            _playerEntity.RoleState.CallBuffBattleStart();
            _enemyEntity.RoleState.CallBuffBattleStart();
            _enemyEntity.BindAttributeListener();
            _enemyEntity.ResetSkipRound();
            // Drops and rewards are generated fresh from the monster data for every fight.
            _enemyEntity.Drops = _enemyEntity.MonsterState.CreateDrops();
            _enemyEntity.Rewards = _enemyEntity.MonsterState.CreateRewards();
            
            // Ending the action here triggers OnStop, where the battle-start callbacks run.
            EndAction();
        }

        /// <summary>
        /// Gives each player active ability its owner and raises battle start on it, then raises
        /// battle start on every passive ability of both sides.
        /// </summary>
        private void ActiveAbilityCallBack()
        {
            foreach (var ability in _playerEntity.RoleState.ActiveAbilities)
            {
                ability.SetOwner(_playerEntity);
                ability.RaiseBattleStart();
            }
            foreach (var passiveAbility in _playerEntity.RoleState.PassiveAbilities)
                passiveAbility.RaiseBattleStart();
            foreach (var passiveAbility in _enemyEntity.RoleState.PassiveAbilities)
                passiveAbility.RaiseBattleStart();
        }

        protected override void OnStop()
        {
            // Abilities and achievements are notified before battle is enabled on either entity.
            ActiveAbilityCallBack();
            var battleAchievementManager = GameManagerEntry.GetManager<BattleAchievementManager>();
            battleAchievementManager.RaiseBattleStart();
            _playerEntity.EnableBattle = true;
            _enemyEntity.EnableBattle = true;
        }
    }
}
