/*
 * Builds the list of rewards offered to the player and applies the one picked. A pool id or a
 * weighted list goes through GetRewardDatas, which drops entries not suited to the player's class
 * and those whose TrueId the player already holds at the maximum amount, then draws a fixed number
 * by weight. CreateRewards replaces the offered entities with the draw, each owned by the player,
 * and SelectReward adds one of them by index to the player's role state. Start must run first,
 * since it caches the managers and the reward table used throughout.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RensaNix.SyreTia.Battle.Utility;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Base;
using RensaNix.SyreTia.Data.Pool;
using RensaNix.SyreTia.Data.Reward;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Christina;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Map.Battle.Item
{
    public class RewardManager : GameManagerComponent
    {
        private ChristinaManager _christinaManager;

        private List<RewardEntity> _rewardEntities = new List<RewardEntity>();
        /// <summary>
        /// Read-only view of the current offer; each non-empty CreateRewards clears and refills it.
        /// </summary>
        public IReadOnlyList<RewardEntity> RewardEntities => _rewardEntities;

        private DataManager _dataManager;
        private IReadOnlyDictionary<int, RewardData> _rewardDataCache;

        private void Start()
        {
            _christinaManager = GameManagerEntry.GetManager<ChristinaManager>();

            _dataManager = GameManagerEntry.GetManager<DataManager>();
            _rewardDataCache = _dataManager.RewardDataCache;
        }

        public void CreateRewards(int poolId)
        {
            ItemWeightPoolData itemWeightPoolData = _dataManager.RewardPoolCache[poolId];
            
            CreateRewards(itemWeightPoolData.Pool);
        }
        
        public void CreateRewards(List<ItemWeightData> rewardWeightDatas)
        {
            List<RewardData> rewardDatas = GetRewardDatas(rewardWeightDatas);
            CreateRewards(rewardDatas);
        }

        public void CreateRewards(List<RewardData> rewardDatas)
        {
            // GetRewardDatas returns null for an empty weight list, so this guard keeps the
            // previous offer in that case instead of clearing it.
            if (rewardDatas == null || rewardDatas.Count == 0) return;
            
            Debug.Log($"Rewards:{ArrayUtility.Print(rewardDatas)}");
            
            _rewardEntities.Clear();

            rewardDatas.ForEach(reward =>
            {
                var rewardEntity = RewardEntity.ToEntity(reward);
                rewardEntity.SetOwner(_christinaManager.Player);
                
                _rewardEntities.Add(rewardEntity);
            });
        }
        
        public List<RewardData> GetRewardDatas(List<ItemWeightData> rewardWeightDatas)
        {
            if (rewardWeightDatas.Count == 0)
            {
                Debug.Log("Has not Reward Data");
                return null;
            }

            var filteredRewardWeightDatas = FilterRewards(rewardWeightDatas);

            // Rewards are compared by TrueId rather than Id, so every entry sharing a capped
            // TrueId is removed, whatever its Id.
            var reachMaxRewardTrueIds = GetReachMaxAmountRewards();
            filteredRewardWeightDatas = filteredRewardWeightDatas.Where(data =>
            {
                var rewardData = _rewardDataCache[data.Id];
                return !reachMaxRewardTrueIds.Contains(rewardData.TrueId);
            }).ToList();

            var rewardWeights = filteredRewardWeightDatas.Select(data => data.Weight).ToList();
            var selectableIndices = WeightUtility.RandomGetIndices(rewardWeights, RewardConfig.SelectableRewardCount);

            // Indices are taken against the filtered list, and the kept entries stay in pool
            // order, not in draw order.
            var rewardIds = filteredRewardWeightDatas.Select((data, index) => new { Index = index, Id = data.Id })
                .Where(data => selectableIndices.Contains(data.Index)).Select(data => data.Id).ToList();

            var rewardDatas = rewardIds.Select(id =>
            {
                if (!_rewardDataCache.ContainsKey(id))
                    Debug.LogError($"Can't find reward {id}");
                return _rewardDataCache[id];
            }).ToList();

            if (rewardIds.Count() != rewardDatas.Count)
            {
                var ids = rewardDatas.Select(data => data.Id);
                var missIds = rewardIds.Except(ids).ToList();
                Debug.LogError($"Can not find rewards:{ArrayUtility.PrintInt(missIds)}");
            }

            return rewardDatas;
        }

        private List<int> GetReachMaxAmountRewards()
        {
            var player = _christinaManager.Player;
            var rewardTrueIds = player.RewardEntities
                .GroupBy(reward => reward.TrueId)
                .Where(grp =>
                {
                    // Each group holds all of the player's entities with one TrueId; the first
                    // entity decides, given the whole group, whether the cap is reached.
                    var entities = grp.ToList();
                    return entities[0].IsReachMaxAmount(entities);
                })
                .Select(grp => grp.Key).ToList();
            return rewardTrueIds;
        }

        private List<ItemWeightData> FilterRewards(List<ItemWeightData> rewards)
        {
            var playerRole = _christinaManager.PlayerRole;
            return rewards.Where(reward =>
            {
                var rewardData = _dataManager.RewardDataCache[reward.Id];
                // Class suitability is judged only from the first active ability of the player's
                // role.
                return rewardData.IsSuitableClass(playerRole.RoleState.ActiveAbilities[0].Id);
            }).ToList();
        }

        public void SelectReward(int index)
        {
            // The index refers to the list built by the latest CreateRewards call.
            var reward = _rewardEntities[index];
            Debug.Log($"Select Reward:{reward.Id}");
            _christinaManager.PlayerRole.RoleState.AddReward(reward, true);
        }
    }
}
