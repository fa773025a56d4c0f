/*
 * Rolls a defeated monster's drops and rewards from its own tables plus shared pools held by
 * DataManager. CreateDrops rolls each entry against ZzRandom.Value, keeps only equipment that
 * suits the current player's class, caps the equipment, prop and rune counts, and returns one id
 * list in which -1 separates equipment from props. CreateRewards merges the monster's weighted
 * rewards with its reward pools and passes them to RewardManager. Boss and elite checks are made
 * by Id through DataManager.
 */
using System.Collections.Generic;
using System.Linq;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Battle.Utility;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Base;
using RensaNix.SyreTia.Data.Reward;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Christina;
using RensaNix.SyreTia.Map.Battle.Item;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Role
{
    public class MonsterState : RoleState
    {
        public string Tips;
        public MonsterState(string name, int maxHp, int attack, float crit, int initArmor, float critMultiple,
            float defenseDamageTaken) : base(name, maxHp, attack, crit, initArmor, critMultiple, defenseDamageTaken)
        {
        }

        /// <summary>
        /// Ids of shared equipment pools looked up in DataManager.EquipmentPoolCache; null means
        /// the monster uses no pools.
        /// </summary>
        public int[] EquipmentPools { get; set; }

        public string AI { get; set; }
        
        public int Id { get; set; }

        public LevelItemDropData[] EquipmentDrops { get; set; }
        
        /// <summary>
        /// Cap on the total equipment entries CreateDrops returns, counting direct drops and pool
        /// drops together.
        /// </summary>
        public int MaxEquipmentDrops;
        
        public ItemDropData[] PropDrops { get; set; }
        
        public int MaxPropDrops;
        
        /// <summary>
        /// Cap on drop ids strictly between 3000 and 4000 that CreateDrops keeps among the props.
        /// </summary>
        public int MaxRunes;

        public ItemWeightData[] Rewards { get; set; }
        
        public int[] RewardPools { get; set; }
        
        public int[] PropPools { get; set; }
        public int Money;
        public int DrawCards;

        /// <summary>
        /// The result is equipment ids (from GetIdLevelCombine), then -1, then prop ids; with no
        /// drops at all the list is empty and has no -1.
        /// </summary>
        public List<int> CreateDrops()
        {
            ChristinaManager christinaManager = GameManagerEntry.GetManager<ChristinaManager>();
            PlayerRole player = christinaManager.PlayerRole;

            List<int> dropEquipments = new List<int>();
            List<int> dropProps = new List<int>();
            
            //处理装备掉落
            List<LevelItemDropData> equipments = FilterEquipment(EquipmentDrops, player.ClassId);
            if (equipments.Count > 0)
            {
                foreach (LevelItemDropData dropData in equipments)
                {
                    // An entry drops when the roll is at or below its Probability, so each entry
                    // is rolled on its own and any number of them can drop.
                    if (ZzRandom.Value <= dropData.Probability)
                    {
                        dropEquipments.Add(dropData.GetIdLevelCombine());
                    }
                }
            }
            // Direct drops over the cap are cut to a random subset first, so they fill the slots
            // ahead of pool drops.
            if (dropEquipments.Count > MaxEquipmentDrops)
            {
                dropEquipments = RandomUtility.RandomGetElements(dropEquipments, MaxEquipmentDrops);
            }
            
            //处理装备池掉落
            List<int> poolEquipments = new List<int>();
            if (EquipmentPools != null)
            {
                DataManager dataManager = GameManagerEntry.GetManager<DataManager>();
                var equipmentPools = dataManager.EquipmentPoolCache;
                foreach (int poolId in EquipmentPools)
                {
                    if (!equipmentPools.ContainsKey(poolId))
                    {
                        UnityEngine.Debug.LogError($"Can't find equip pool {poolId}");
                    }
                    else
                    {
                        List<LevelItemDropData> equips = FilterEquipment(equipmentPools[poolId].Pool, player.ClassId);
                        foreach (LevelItemDropData dropData in equips)
                        {
                            if (ZzRandom.Value <= dropData.Probability)
                            {
                                poolEquipments.Add(dropData.GetIdLevelCombine());
                            }
                        }
                    }
                }
            }
            // Pool drops are shuffled and appended after the direct ones, so Take keeps them only
            // while slots remain: with a cap of 2, one direct drop and three pool drops give the
            // direct drop plus the first shuffled pool drop.
            poolEquipments = RandomUtility.Scramble(poolEquipments);
            dropEquipments.AddRange(poolEquipments);
            dropEquipments = dropEquipments.Take(MaxEquipmentDrops).ToList();
            
            //处理道具掉落
            foreach (ItemDropData dropData in PropDrops)
            {
                if (ZzRandom.Value <= dropData.Probability)
                {
                    dropProps.Add(dropData.Id);
                }
            }
            if (dropProps.Count > MaxPropDrops)
            {
                dropProps = RandomUtility.RandomGetElements(dropProps, MaxPropDrops);
            }
            
            //处理道具池掉落
            List<int> poolProps = new List<int>();
            if (PropPools != null)
            {
                DataManager dataManager = GameManagerEntry.GetManager<DataManager>();
                var propPools = dataManager.PropPoolCache;
                foreach (int poolId in PropPools)
                {
                    if (!propPools.ContainsKey(poolId))
                    {
                        UnityEngine.Debug.LogError($"Can't find prop pool {poolId}");
                    }
                    else
                    {
                        List<ItemDropData> props = propPools[poolId].Pool;
                        foreach (ItemDropData dropData in props)
                        {
                            if (ZzRandom.Value <= dropData.Probability)
                            {
                                poolProps.Add(dropData.Id);
                            }
                        }
                    }
                }
            }
            // Pool props are appended after the capped direct props, so the later
            // Take(MaxPropDrops) favours direct props in the same way as equipment.
            poolProps = RandomUtility.Scramble(poolProps);
            dropProps.AddRange(poolProps);

            //处理符文数量
            List<int> removeRune = dropProps.Where(id => 3000 < id && id < 4000).Skip(MaxRunes).ToList();
            foreach (var rune in removeRune)
            {
                dropProps.Remove(rune);
            }
            dropProps = dropProps.Take(MaxPropDrops).ToList();

            if (dropEquipments.Count > 0 || dropProps.Count > 0)
            {
                //添加一个值表现符文部分
                dropEquipments.Add(-1);
                dropEquipments.AddRange(dropProps);
            }

            return dropEquipments;
        }

        public List<RewardData> CreateRewards()
        {
            // Copies Rewards so that adding pool entries leaves the monster's own array unchanged.
            List<ItemWeightData> weightDatas = new List<ItemWeightData>(Rewards);
            if (RewardPools != null && RewardPools.Length > 0)
            {
                DataManager dataManager = GameManagerEntry.GetManager<DataManager>();
                var rewardPools = dataManager.RewardPoolCache;
                foreach (int rewardPool in RewardPools)
                {
                    // Unlike the drop pools, no ContainsKey check is made before this lookup.
                    var poolData = rewardPools[rewardPool];
                    weightDatas.AddRange(poolData.Pool);
                }
            }
            
            RewardManager rewardManager = GameManagerEntry.GetManager<RewardManager>();
            List<RewardData> rewardDatas = rewardManager.GetRewardDatas(weightDatas);
            // The same list given to CreateRewards is returned, so the caller sees exactly the
            // rewards that were created.
            rewardManager.CreateRewards(rewardDatas);
            return rewardDatas;
        }
        
        private List<LevelItemDropData> FilterEquipment(IList<LevelItemDropData> equips, int classId)
        {
            DataManager dataManager = GameManagerEntry.GetManager<DataManager>();
            // Looks up each entry's equipment data by GetIdLevel and keeps only those whose
            // IsSuitableClass accepts the given class.
            return equips.Where(equip => dataManager.EquipmentDataCache[equip.GetIdLevel()].IsSuitableClass(classId)).ToList();
        }

        public bool IsBoss()
        {
            return GameManagerEntry.GetManager<DataManager>().IsBoss(Id);
        }
        
        public bool IsElite()
        {
            return GameManagerEntry.GetManager<DataManager>().IsElite(Id);
        }
    }
}
