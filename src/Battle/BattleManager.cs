/*
 * Battle hub fetched through GameManagerEntry. It holds the player and enemy entities, the battle
 * UI form, the battle root object and the animator, and other battle code reads them from here.
 * ActivateBattle and DeactivateBattle show or hide the root and form, enable or disable this
 * component, and set CanRestartBattle. Deactivating also empties BattleMonsters. The round counter
 * and the current BattleStage are pushed to the UI whenever they are set. BackUpCurrentMonsters
 * and ResetBattleMonsters snapshot and restore the monster id list. Inspector debug toggles expose
 * switches such as always allowing a runaway.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Monster;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Procedure.Main;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.UI;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Christina;

namespace RensaNix.SyreTia.Battle
{
    public class BattleManager : GameManagerComponent
    {
        [SerializeField] private PlayerEntity _playerEntity;
        [SerializeField] private EnemyEntity _enemyEntity;

        [SerializeField] private UIFormBattle _uiFormBattle;

        [SerializeField] private GameObject _battleRoot;
        [SerializeField] private Animator _battleAnimator;

        [BoxGroup("Debug Option", true, true), SerializeField]
        private bool _isLoadCustomRole;

        [BoxGroup("Debug Option", true, true, 1), SerializeField]
        private bool _isPreloadEquipment;

        [BoxGroup("Debug Option", true, true), SerializeField]
        private bool _canAlwaysRunaway;

        [BoxGroup("Debug Option", true, true), SerializeField]
        private bool _showRewards;

        [BoxGroup("Debug Option", true, true), SerializeField]
        private bool _alwaysMonsterFirst;

        private int _roundCount;
        private List<int> _backupMonsters;

        [NonSerialized] public bool CanRestartBattle;

        [NonSerialized] public bool IsInBattle;

        [BoxGroup("Debug Option", true, true)]
        [Button]
        private void RunAway()
        {
            var mainProcedureManager = GameManagerEntry.GetManager<MainProcedureManager>();
            mainProcedureManager.ProcedureOwner.SendEvent("RunAway");
        }

        /// <summary>
        /// Every assignment, even of the same number, refreshes the round display and dispatches
        /// the UpdateBattleRound message.
        /// </summary>
        public int RoundCount
        {
            get => _roundCount;
            set
            {
                _roundCount = value;
                UIFormBattle.UpdateRoundInfo(_roundCount);
                com.ootii.Messages.MessageDispatcher.SendMessage("UpdateBattleRound", 0f);
            }
        }

        public List<int> BattleMonsters { get; private set; }

        /// <summary>
        /// Derived as the round count minus one; for example, 0 when RoundCount is 1.
        /// </summary>
        public int RoundCountUseful => _roundCount - 1;

        #region Debug

        public static bool IsLoadFromStart { get; set; }

        public bool IsLoadCustomRole => _isLoadCustomRole;

        public bool IsPreloadEquipment => _isPreloadEquipment;

        public bool CanAlwaysRunaway => _canAlwaysRunaway;

        public bool ShowRewards => _showRewards;

        public bool AlwaysMonsterFirst
        {
            get => _alwaysMonsterFirst;
            set => _alwaysMonsterFirst = value;
        }

        #endregion

        /// <summary>
        /// True only when the player's Level is exactly -1.
        /// </summary>
        public bool IsLearnLevel
        {
            get
            {
                Player player = GameDef.Get.Player;
                return player.Level == -1;
            }
        }

        public PlayerEntity PlayerEntity => _playerEntity;

        public EnemyEntity EnemyEntity => _enemyEntity;
        public UIFormBattle UIFormBattle => _uiFormBattle;

        public Animator BattleAnimator => _battleAnimator;

        public BattleStage BattleStage { get; private set; }

        #region Override Methods

        /// <summary>
        /// Creates the monster list here so DeactivateBattle and BackUpCurrentMonsters find it
        /// non-null. The manager starts out of battle with restarting disallowed.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            BattleMonsters = new List<int>();
            CanRestartBattle = false;
            IsInBattle = false;
        }

        #endregion

        #region BattleManager

        /// <summary>
        /// Shows the root and form, calls the form's OnOpen and re-enables this component.
        /// </summary>
        public void ActivateBattle()
        {
            _battleRoot.SetActive(true);
            _uiFormBattle.gameObject.SetActive(true);
            _uiFormBattle.OnOpen();
            enabled = true;
            CanRestartBattle = true;
        }

        /// <summary>
        /// Mirrors ActivateBattle but also clears BattleMonsters, so the previous list survives
        /// only through an earlier BackUpCurrentMonsters.
        /// </summary>
        public void DeactivateBattle()
        {
            _battleRoot.SetActive(false);
            _uiFormBattle.gameObject.SetActive(false);
            _uiFormBattle.OnClose();
            BattleMonsters.Clear();
            enabled = false;
            CanRestartBattle = false;
        }

        public void SetStage(BattleStage stage)
        {
            BattleStage = stage;
            UIFormBattle.RefreshStageUI(stage);
        }

        /// <summary>
        /// DataManager converts the data and additionalLevel into a monster state, and the enemy
        /// entity receives it.
        /// </summary>
        public void SetMonster(MonsterData monsterData, int additionalLevel)
        {
            var dataManager = GameManagerEntry.GetManager<DataManager>();
            var monsterState = dataManager.ToMonsterState(monsterData, additionalLevel);

            _enemyEntity.SetRole(monsterState);
        }

        public void PlayAnimation(string animName)
        {
            // Plays the named state on the battle animator immediately.
            _battleAnimator.Play(animName);
        }


        /// <summary>
        /// Stores a separate copy, so later edits to BattleMonsters do not change the backup.
        /// </summary>
        public void BackUpCurrentMonsters()
        {
            _backupMonsters = new List<int>(BattleMonsters);
        }

        /// <summary>
        /// Refills the same list instance, so holders of BattleMonsters see the restored ids.
        /// BackUpCurrentMonsters must have run first, since AddRange throws on the initially null
        /// backup.
        /// </summary>
        public void ResetBattleMonsters()
        {
            BattleMonsters.Clear();
            BattleMonsters.AddRange(_backupMonsters);
        }

        #endregion
    }
}
