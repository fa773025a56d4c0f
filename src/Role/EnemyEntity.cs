/*
 * An enemy role whose turns are driven by a NodeCanvas behaviour tree. LoadAI loads the tree named
 * by the monster state from Resources, StartAI runs it and IsAIProcessFinish reports when it has
 * stopped, while the blackboard keeps the last toss count and settle result for the tree to read.
 * Its UI comes from the battle form's enemy panels plus its own dice bar, and TrueId classifies it
 * through DataManager as boss, elite or normal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Reward;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.UI;
using NodeCanvas.BehaviourTrees;

namespace RensaNix.SyreTia.Role
{
    public class EnemyEntity : RoleEntity
    {
        [SerializeField]
        private UIHandDiceSelectionBar _uiHandDiceSelectionBar;
        public int TrueId;
        [SerializeField] private Animator _switchMonsterAnimator;

        private BehaviourTreeOwner _aiAgent;

        public override UIFormRole UIForm => _battleManager.UIFormBattle.UIFormEnemy;
        public override UIFormHud UIHud => _battleManager.UIFormBattle.EnemyHud;
        public override UIHandDiceSelectionBar UIHandDiceBar => _uiHandDiceSelectionBar;
        public BehaviourTreeOwner AIAgent => _aiAgent;

        public Animator SwitchMonsterAnimator => _switchMonsterAnimator;

        /// <summary>
        /// The cast assumes the role state is a MonsterState; any other type throws
        /// InvalidCastException.
        /// </summary>
        public MonsterState MonsterState => (MonsterState)_roleState;

        public List<int> Drops { get; set; }
        public List<RewardData> Rewards { get; set; }

        protected override void Awake()
        {
            base.Awake();
            
            _aiAgent = GetComponent<BehaviourTreeOwner>();
        }

        public override Coroutine UpdateHandDicesUI(bool showReplenish = true, bool updatePosition = true)
        {
            return StartCoroutine(_uiHandDiceSelectionBar.UpdateDiceUI(showReplenish, updatePosition));
        }

        public override bool IsRoleFirstHand(int round)
        {
            BattleManager battleManager = GameManagerEntry.GetManager<BattleManager>();
            if (battleManager.AlwaysMonsterFirst)
            {
                return true;
            }

            // Unless the battle forces monsters first, the enemy leads on odd rounds: round 1 yes,
            // round 2 no.
            return round % 2 == 1;
        }

        #region 行为树

        public void StartAI()
        {
            Debug.Log("StartAI");
            
            _aiAgent.StartBehaviour();
        }

        public bool IsAIProcessFinish()
        {
            return !_aiAgent.isRunning;
        }

        public void StopAI()
        {
            _aiAgent.StopBehaviour();
        }

        public void PauseAI()
        {
            _aiAgent.PauseBehaviour();
        }

        public void LoadAI()
        {
            // The name resolves to a BehaviourTree asset at Resources path AI/<name>;
            // Resources.Load returns null if no such asset exists.
            _aiAgent.behaviour =  GetAI(MonsterState.AI);
        }

        public void ResetAIRecord()
        {
            // Resets the two keys written by RecordActionData and RecordSettleResult to zero
            // tosses and a Draw stored as an int.
            _aiAgent.blackboard.SetValue("LastTossCount", 0);
            _aiAgent.blackboard.SetValue("LastSettleResult", (int)ComparePoint.Draw);
        }
        #endregion

        public override bool IsDeadEvaluateDamage(int effect)
        {
            // Sums the evaluated effect with Hp and Armor: an evaluated -12 against 8 Hp and 3
            // Armor gives -1, so the enemy counts as dead.
            return _roleState.EvaluatePhysicalEffect(effect) + _roleState.Hp + _roleState.Armor <= 0;
        }

        public override void LoadModel()
        {
            // After the base model loads, decorations are shown only for boss or elite monsters;
            // RoleModel must be a MonsterModel for the cast to succeed.
            base.LoadModel();
            
            ((MonsterModel) RoleModel).ShowDecorations(MonsterState.IsBoss() || MonsterState.IsElite());
        }
        
        private BehaviourTree GetAI(string aiName)
        {
            return Resources.Load<BehaviourTree>($"AI/{aiName}");
        }

        public void RecordActionData()
        {
            _aiAgent.blackboard.SetValue("LastTossCount", SiteDices.Count);
        }

        public void RecordSettleResult()
        {
            _aiAgent.blackboard.SetValue("LastSettleResult", GetComparePoint());
        }

        public IEnumerator SelectDiceByAI(DiceEntity diceEntity)
        {
            // The highlight and 0.15 second pause show the pick before it is applied and the UI is
            // refreshed.
            diceEntity.UIHandDice.HighLight(true);
            yield return new WaitForSeconds(0.15f);
            
            SelectDiceByProgram(diceEntity);
            yield return UpdateUIAfterSelectDiceCoroutine();
        }

        public bool IsTrueMonsterBoss()
        {
            // These ask DataManager about TrueId, while LoadModel asks the MonsterState, so these
            // checks rest on TrueId rather than on the loaded state.
            var dataManager = GameManagerEntry.GetManager<DataManager>();
            return dataManager.IsBoss(TrueId);
        }
        
        public bool IsTrueMonsterElite()
        {
            var dataManager = GameManagerEntry.GetManager<DataManager>();
            return dataManager.IsElite(TrueId);
        }
        
        public bool IsTrueMonsterNormal()
        {
            var dataManager = GameManagerEntry.GetManager<DataManager>();
            return dataManager.IsNormal(TrueId);
        }
    }
}
