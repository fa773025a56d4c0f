/*
 * Models a reward a role holds, built from RewardData, which can stack several copies of the same
 * reward into one entity. Each copy is identified by a seed. ToEntity reseeds ZzRandom with that
 * seed and builds the buff value data and buff entities. Merge folds another copy's seeds, values
 * and buffs into this one, and UnMerge or RemoveMerge take one back out. Only the id and the seeds
 * are archived, so loading rebuilds one entity per seed and merges them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using RensaNix.SyreTia.Battle.Utility;
using RensaNix.SyreTia.Data;
using static RensaNix.SyreTia.Data.ArchiveRoleData;
using RensaNix.SyreTia.Data.Base;
using RensaNix.SyreTia.Data.Reward;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map.Battle.Buff;
using RensaNix.SyreTia.Map.Battle.Buff.Entity;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Map.Battle.Item
{
    public static class RewardConfig
    {
        public static int SelectableRewardCount = 3;
    }
    public class RewardEntity
    {
        /// <summary>
        /// 唯一ID,用于显示格子
        /// </summary>
        public int Id;
        /// <summary>
        /// 由Srv下发，表示真正的是哪一个Reward
        /// </summary>
        public int TrueId;
        public Sprite Image;
        public RoleState Owner;
        /// <summary>
        /// There is one seed per stacked copy, so a fresh entity reports 1 and each Merge adds the
        /// other's seed count.
        /// </summary>
        public int MergeTime => Seeds.Count;

        private List<int> _seeds = new List<int>();

        public List<int> Seeds => _seeds;
        /// <summary>
        /// Both lists are only created in ToEntity, and they stay index-aligned: entry i of
        /// BuffValueDatas holds the values parsed into entry i of BuffEntities.
        /// </summary>
        public List<BaseValueData> BuffValueDatas { get; private set; }
        public List<BaseBuffEntity> BuffEntities { get; private set; }

        public void SetOwner(RoleState roleState)
        {
            Owner = roleState;
            BuffEntities.ForEach((buff => buff.SetOwner(Owner)));
        }

        /// <summary>
        /// Each buff's description goes on its own line; with no buffs the result is an empty
        /// string.
        /// </summary>
        public string GetContentDescription()
        {
            var content = new StringBuilder();
            foreach (BaseBuffEntity be in BuffEntities)
            {
                content.AppendLine(be.Description);
            }

            return content.ToString();
        }

        public string GetRemoveDesc()
        {
            var content = new StringBuilder();
            foreach (BaseBuffEntity be in BuffEntities)
            {
                content.AppendLine(be.RemoveDesc);
            }

            return content.ToString();
        }

        /// <summary>
        /// Picks a random seed; the seed is kept in Seeds, so this entity can later be rebuilt from
        /// it.
        /// </summary>
        public static RewardEntity ToEntity(RewardData data)
        {
            var seed = RandomUtility.RandomInt();
            return ToEntity(data, seed);
        }

        public static RewardEntity ToEntity(RewardData data, int seed)
        {
            // ZzRandom is reseeded before any buff value data is created; this also changes the
            // shared ZzRandom state for whatever runs afterwards.
            ZzRandom.InitState(seed);
            RewardEntity entity = new RewardEntity();
            entity.Id = data.Id;
            entity.TrueId = data.TrueId;
            entity.Image = data.Image;
            entity.Seeds.Add(seed);
            entity.BuffEntities = new List<BaseBuffEntity>();
            entity.BuffValueDatas = new List<BaseValueData>();
            BuffManager buffManager = GameManagerEntry.GetManager<BuffManager>();
            foreach (BaseRangeData buffRangeData in data.Buffs)
            {
                // Each range data yields concrete values, which create a buff entity by their Id
                // and are parsed into it, keeping both lists in data.Buffs order.
                BaseValueData baseValueData = buffRangeData.CreateValueData();
                BaseBuffEntity buffEntity = buffManager.CreateBuffEntity(baseValueData.Id);
                buffEntity.ParseParameters(baseValueData.Parameters);
                entity.BuffValueDatas.Add(baseValueData);
                entity.BuffEntities.Add(buffEntity);
            }

            return entity;
        }

        public static RewardEntity ToEntity(ArchiveReward archiveReward)
        {
            DataManager dataManager = GameManagerEntry.GetManager<DataManager>();

            // The archive stores Id, not TrueId, so the cache lookup goes by Id.
            RewardData rewardData = dataManager.RewardDataCache[archiveReward.Id];
            List<RewardEntity> rewardEntities = new List<RewardEntity>();
            foreach (int seed in archiveReward.Seeds)
            {
                RewardEntity entity = ToEntity(rewardData, seed);
                rewardEntities.Add(entity);
            }

            // Aggregate without a seed throws InvalidOperationException on an empty list, so the
            // archive needs at least one seed. Otherwise the first entity absorbs every later one:
            // seeds [5, 9, 9] give one entity with MergeTime 3.
            RewardEntity result = rewardEntities.Aggregate((left, right) =>
            {
                left.Merge(right);
                return left;
            });

            return result;
        }

        public ArchiveReward ToArchive()
        {
            ArchiveReward result = new ArchiveReward();
            result.Id = Id;
            result.Seeds = new List<int>(Seeds);
            return result;
        }

        public void Merge(RewardEntity other)
        {
            // A different TrueId is logged and the merge is skipped, leaving this entity
            // unchanged.
            if (other.TrueId != TrueId)
            {
                Debug.LogError(
                    $"Merge reward error left:{Id} true {TrueId} vs right:{other.Id} true {other.TrueId}");
                return;
            }

            Debug.Log($"Reward Merge {Id}: {Seeds.PrintInt()} merge {(other.Seeds.PrintInt())}");
            Seeds.AddRange(other.Seeds);
            // Entries are paired by position, so other must hold at least as many value data and
            // buffs as this entity.
            for (int i = 0; i < BuffValueDatas.Count; i++)
            {
                BaseValueData leftParam = BuffValueDatas[i];
                BaseValueData rightParam = other.BuffValueDatas[i];
                leftParam.Merge(rightParam);
            }

            for (int i = 0; i < BuffEntities.Count; i++)
            {
                BuffEntities[i].Merge(other.BuffEntities[i]);
            }
        }

        public void UnMerge(RewardEntity other)
        {
            if (other.TrueId != TrueId)
            {
                Debug.LogError(
                    $"UnMerge reward error left:{Id} true {TrueId} vs right:{other.Id} true {other.TrueId}");
                return;
            }

            Debug.Log($"UnMerge: Id_{other.Id} Seed_{other.Seeds.PrintInt()}");
            foreach (int seed in other.Seeds)
            {
                // List.Remove drops only the first match, so a duplicated seed loses one
                // occurrence per copy in other.
                Seeds.Remove(seed);
            }

            for (int i = 0; i < BuffValueDatas.Count; i++)
            {
                BaseValueData leftValue = BuffValueDatas[i];
                BaseValueData rightValue = other.BuffValueDatas[i];
                leftValue.UnMerge(rightValue);
            }

            for (int i = 0; i < BuffEntities.Count; i++)
            {
                BuffEntities[i].Unmerge(other.BuffEntities[i]);
            }
        }

        public bool CanMerge()
        {
            // Returns true only when every buff allows merging; a reward with no buffs counts as
            // mergeable.
            return BuffEntities.All((buff => buff.CanMerge));
        }

        public RewardEntity RandomRemoveMerge()
        {
            int index = ZzRandom.Range(0, Seeds.Count);

            return RemoveMerge(index);
        }

        /// <summary>
        /// Makes the same pick as RandomRemoveMerge but only rebuilds the chosen copy, leaving this
        /// entity unchanged. ToEntity then reseeds ZzRandom with that copy's seed.
        /// </summary>
        public RewardEntity PreRandomRemoveMerge()
        {
            int index = ZzRandom.Range(0, Seeds.Count);
            int seed = Seeds[index];
            DataManager dataManager = GameManagerEntry.GetManager<DataManager>();
            RewardData rewardData = dataManager.RewardDataCache[Id];
            return ToEntity(rewardData, seed);
        }

        /// <summary>
        /// Rebuilds the copy at index from its seed, subtracts it with UnMerge and returns it: with
        /// seeds [11, 42], RemoveMerge(1) leaves [11] and returns an entity whose seeds are [42].
        /// </summary>
        public RewardEntity RemoveMerge(int index)
        {
            int seed = Seeds[index];

            DataManager dataManager = GameManagerEntry.GetManager<DataManager>();
            RewardData rewardData = dataManager.RewardDataCache[Id];
            RewardEntity entity = ToEntity(rewardData, seed);

            UnMerge(entity);

            return entity;
        }

        public bool IsReachMaxAmount(List<RewardEntity> rewardEntities)
        {
            // Mixed TrueIds are only logged; the check still runs over every reward's buffs.
            List<RewardEntity> differentType = rewardEntities.Where((entity => entity.TrueId != TrueId)).ToList();
            if (differentType.Count > 0)
            {
                Debug.LogError($"Has Different Reward, True Id is {TrueId}");
                Debug.LogError(
                    $"Diffent Reward is {differentType.Select((reward => reward.TrueId)).ToList().PrintInt()}");
            }

            var all = new List<BaseBuffEntity>();
            foreach (RewardEntity reward in rewardEntities)
            {
                all.AddRange(reward.BuffEntities);
            }

            // When there are no buffs at all, the limit is never reported as reached.
            if (all.Count == 0)
            {
                return false;
            }

            // The first buff decides for the whole pooled list.
            return all[0].IsReachMaxAmount(all);
        }
    }
}
