/*
 * Shows the reward page after a battle when rewards apply, and otherwise ends at once. It ends
 * without the page if the battle manager's ShowRewards flag is off or the enemy's reward list is
 * null or empty. Otherwise it fills the page from the RewardManager, opens it, and ends when the
 * page hides.
 */
using System;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using UnityEngine;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Data.Reward;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Map.Battle.Achievement;
using RensaNix.SyreTia.Map.Battle.Item;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.UI;
using Random = UnityEngine.Random;

namespace RensaNix.SyreTia.Procedure.Battle.Actions
{
    public class ProcedureShowRewards : ActionTask<FSMOwner>
    {
        private UIRewardPage _uiRewardPage;
        private RewardManager _rewardManager;

        protected override string OnInit()
        {
            _uiRewardPage = GameManagerEntry.GetManager<BattleManager>().UIFormBattle.UIRewardPage;
            _rewardManager = GameManagerEntry.GetManager<RewardManager>();
            // Returns null directly instead of calling base.OnInit, which reports no
            // initialization error.
            return null;
        }

        protected override void OnExecute()
        {
            Debug.Log("ProcedureShowRewards");
            var battleManager = GameManagerEntry.GetManager<BattleManager>();
            if (!battleManager.ShowRewards)
            {
                EndAction();
                return;
            }
            
            var rewards = battleManager.EnemyEntity.Rewards;
            if (rewards == null || rewards.Count == 0)
            {
                EndAction();
                return;
            }

            // The enemy's Rewards only gate whether the page opens; the entries shown come from
            // the RewardManager.
            _uiRewardPage.SetRewards(_rewardManager.RewardEntities);
            _uiRewardPage.Open();
            // The page's hide callback ends the action; OnStop clears it so a later hide cannot
            // end this task again.
            _uiRewardPage.OnHide = EndAction;
        }

        protected override void OnStop()
        {
            _uiRewardPage.OnHide = null;
        }
    }
}
