/*
 * Keeps the player's long-term progress and builds death reports. UnlockInfo holds collected
 * stories and equipment, ranked clear records, per-class clear counters, defeated boss and monster
 * ids, the last mode and difficulty, endless-mode counters and a curse record. Its Load and
 * EndlessUpNew.Load copy an incoming instance into one already filled with defaults, and the Add
 * and Unlock methods update those lists and check Steam achievements against the DataManager
 * caches. UploadDeadInfo takes a snapshot of the current role, equipment and rewards when it is
 * built and turns it into indented JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Story;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Christina;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Map.Battle.Item;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Item.Equipment;
using Object = UnityEngine.Object;

namespace RensaNix.SyreTia.GameFramework.LoadSave
{
    //无尽模式存储
    public class EndlessUpNew
    {
        /// <summary>
        /// Per-ability levels; Load rebuilds this as four entries before copying saved values in by
        /// index.
        /// </summary>
        public List<int> AbiLevel;
        public int LevelCount;
        /// <summary>
        /// Only set by the constructor and copied by Load here.
        /// </summary>
        public int WorldRoundMax;
        public int KilledMonsterSum;
        
        //非存储数据
        public int KilledMonsterNow;    //某个世界杀死的怪物数量

        /// <summary>
        /// Starts with an empty AbiLevel and all counters at zero; Load later gives AbiLevel its
        /// four slots.
        /// </summary>
        public EndlessUpNew()
        {
            AbiLevel = new List<int>();
            LevelCount = 0;
            WorldRoundMax = 0;
            KilledMonsterSum = 0;
            
            KilledMonsterNow = 0;
        }

        public int GetWorldRound()
        {
            // The result is integer division of the total endless level count by the levels per
            // world. For example, with 10 levels per world and LevelCount 23, it returns 2.
            int roundMax = GameDef.Get.MaxLevelInEndless;
            Debug.Log($"#EndlessMode#LevelCount: {LevelCount} roundMax: {roundMax}" +
                      $"WorldRound: {LevelCount % roundMax}");
            return LevelCount / roundMax;
        }

        public void Load(EndlessUpNew endlessUpnew)
        {
            // Four zero entries are allocated first, so any slot the incoming list does not reach
            // stays at 0.
            AbiLevel = new List<int>(new int[4]);
            for (var i = 0; i < endlessUpnew.AbiLevel.Count; i++)
            {
                AbiLevel[i] = endlessUpnew.AbiLevel[i];
            }
            // KilledMonsterNow is not copied, so the per-world kill count keeps whatever value
            // this instance already had.
            LevelCount = endlessUpnew.LevelCount;
            WorldRoundMax = endlessUpnew.WorldRoundMax;
            KilledMonsterSum = endlessUpnew.KilledMonsterSum;
        }

        /// <summary>
        /// Each kill raises the stored lifetime total and the per-world counter together.
        /// </summary>
        public void Kill()
        {
            KilledMonsterSum += 1;
            KilledMonsterNow += 1;
        }
    }
    
    public class UnlockInfo
    {
        //收藏集已收集剧情列表
        public List<int> StoryCollect;
        //收藏集已收集装备列表
        public List<int> EquipCollect;
        //排行榜镜像历史
        public List<PassInfo> PassInfoList;
        
        //万象变化层数
        public List<int> AbilityCollect;
        //职业通关计数
        public List<PlayerPassCounter> PassLayerCounter;
        //击败过的boss
        public List<int> DefeatBossIds;
        //击败过的怪物
        public List<int> DefeatMonsterIds;
        //记录上次游戏模式 标准/开局速通/官方速通
        public int Cmode;
        //记录上次游戏难度
        public int HardLevel;
        //Elements-新世界/轮回模式记录
        public EndlessUpNew EndlessUpNewIns;
        //验证版本
        public string Version;
        //诅咒
        public CurseSave CurseIns;

        /// <summary>
        /// Every list starts empty and non-null, mode starts as Normal and difficulty as 1, so a
        /// missing field in the incoming data falls back to these defaults during Load.
        /// </summary>
        public UnlockInfo()
        {
            StoryCollect = new List<int>();
            EquipCollect = new List<int>();
            PassInfoList = new List<PassInfo>();
            AbilityCollect = new List<int>();
            PassLayerCounter = new List<PlayerPassCounter>();
            DefeatBossIds = new List<int>();
            DefeatMonsterIds = new List<int>();
            Cmode = LoadSave.Mode.Normal;
            HardLevel = 1;
            EndlessUpNewIns = new EndlessUpNew();
            CurseIns = new CurseSave();
            Version = String.Empty;
        }
        
        //无尽模式总关卡数
        public void PlusLevelCount()
        {
            // The counter only advances while LoadSave reports endless mode, and the check is made
            // on each call.
            if (LoadSave.Instance.IfEndlessMode())
            {
                EndlessUpNewIns.LevelCount++;
                Debug.Log($"#EndlessMode#LevelCount: {LoadSave.Instance.Unlock.EndlessUpNewIns.LevelCount}");
            }
        }

        public void HardLevelAchieveUnlock()
        {
            const int abilityCount = 6;
            
            var manager = GameManagerEntry.GetManager<DataManager>();
            // The hard-clear achievement is requested on every call, before the all-class and
            // all-ability checks.
            SteamUtils.UnlockPassHard();
            
            
            var passMirrors = PassInfoList.Where(x => x.Mode == LoadSave.Mode.High).ToList();
            var isAllClass = true;
            // Class ids are taken as 0 to ClassCache.Count - 1, and each one needs at least one
            // High-mode record.
            for (var i = 0; i < manager.ClassCache.Count;i++)
            {
                if (passMirrors.Where(x => x.PlayerInfo.Class == i).ToList().Count <= 0)
                {
                    isAllClass = false;
                }
            }
            if (isAllClass)
            {
                SteamUtils.UnlockAllClassPassHard();
            }
            
            var isAllAbility = true;
            // Ability ids 1 to 6 are checked only against the first active ability of each
            // High-mode record.
            for (var i = 1; i <= abilityCount;i++)
            {
                if (passMirrors.Where(x => x.PlayerInfo.ActiveAbilities[0].Id == i).ToList().Count <= 0)
                {
                    isAllAbility = false;
                }
            }
            if (isAllAbility)
            {
                SteamUtils.UnlockAllAbilityPassHard();
            }
        }

        public void InitAbilityCollectAndPassLayerCounter()
        {
            var manager = GameManagerEntry.GetManager<DataManager>();
            var classCount = manager.ClassCache.Count;
            // A null or empty list is rebuilt with one entry per class, each set to 1. With three
            // classes this gives [1, 1, 1].
            if (AbilityCollect == null || AbilityCollect.Count == 0)
            {
                AbilityCollect = new List<int>(Enumerable.Repeat(1, classCount));
            }
            if (PassLayerCounter == null || PassLayerCounter.Count == 0)
            {
                PassLayerCounter = new List<PlayerPassCounter>();
                for (var i = 0; i < classCount; i++)
                {
                    PassLayerCounter.Add(new PlayerPassCounter());
                }
            }
            // Adds entries until each list holds one per class, so a save made with fewer classes
            // catches up in one call.
            while (AbilityCollect != null && manager != null && AbilityCollect.Count < classCount)
            {
                AbilityCollect.Add(1);
            }
            while (PassLayerCounter != null && manager != null && PassLayerCounter.Count < classCount)
            {
                PassLayerCounter.Add(new PlayerPassCounter());
            }
            Debug.Log("#LoadSave# AbilityCollect: " + AbilityCollect.Count);
        }

        public void Load(UnlockInfo unlock)
        {
            // A null argument leaves every field as it is. Otherwise each non-null list replaces
            // the current one by reference, and null lists keep the defaults.
            if (unlock != null)
            {
                if (unlock.StoryCollect != null)
                {
                    StoryCollect = unlock.StoryCollect;
                }
                if (unlock.EquipCollect != null)
                {
                    EquipCollect = unlock.EquipCollect;
                }
                // An empty saved list is ignored so the defaults built by InitAbilityCollectAndPassLayerCounter are
                // not replaced.
                if (unlock.AbilityCollect != null && unlock.AbilityCollect.Count != 0)
                {
                    AbilityCollect = unlock.AbilityCollect;
                }
                if (unlock.PassInfoList != null)
                {
                    PassInfoList = unlock.PassInfoList;
                }
                if (unlock.PassLayerCounter != null)
                {
                    PassLayerCounter = unlock.PassLayerCounter;
                }
                if (unlock.DefeatBossIds != null)
                {
                    DefeatBossIds = unlock.DefeatBossIds;
                }
                if (unlock.DefeatMonsterIds != null)
                {
                    DefeatMonsterIds = unlock.DefeatMonsterIds;
                }
                if (unlock.EndlessUpNewIns != null)
                {
                   // The endless data is copied field by field into the existing instance instead
                   // of replacing it.
                   EndlessUpNewIns.Load(unlock.EndlessUpNewIns);
                }
                if (unlock.CurseIns != null)
                {
                    CurseIns = unlock.CurseIns;
                }
                // The version is always taken from the bundled Version text asset, never from the
                // save; a missing asset makes the load return null here.
                Version = Resources.Load<TextAsset>("Version").text;
                // Mode and difficulty are copied without a null check because they are value
                // types.
                Cmode = unlock.Cmode;
                HardLevel = unlock.HardLevel;
            }
        }

        /// <summary>
        /// Rebuilt from scratch on each AddMonster call, with one entry for each species among the
        /// defeated monsters.
        /// </summary>
        private HashSet<int> _monsterIdToSpecies = new HashSet<int>(); //已出现的种族
        
        
        public void DebugThis()
        {
            string desc = string.Empty;
            desc = $"{desc} StoryCollect: ";
            StoryCollect.ForEach(x => desc = $"{desc}{x},");
            desc = $"\n{desc} EquipCollect: ";
            EquipCollect.ForEach(x => desc = $"{desc}{x},");
            desc = $"\n{desc} PassCounter count: {PassLayerCounter.Count}, ";
            desc = $"\n{desc} AbilityCollect count: {AbilityCollect.Count}, ";
            AbilityCollect.ForEach(x => desc = $"{desc}{x},");
            desc = $"\n{desc} PassInfoList: ";
            PassInfoList.ForEach(x => desc = $"{desc}{x.Username},");
            desc = $"\n{desc} Cmode: {Cmode}";
        }

        #region 剧情

        public float GetStoryCollectRate()
        {
            var manager = GameManagerEntry.GetManager<DataManager>();
            // The float cast comes before the division so the ratio is not cut to 0 by integer
            // division. For example, 15 collected out of 60 gives 0.25.
            return (float) StoryCollect.Count / manager.MainEventCache.Count;
        }

        public void UnlockAllStory()
        {
            var manager = GameManagerEntry.GetManager<DataManager>();
            var readOnlyDictionary = manager.MainEventCache;
            // Adds every main event key that is not already collected, so repeat calls add no
            // duplicates.
            foreach (var keyValuePair in readOnlyDictionary)
            {
                if (!StoryCollect.Contains(keyValuePair.Key))
                {
                    StoryCollect.Add(keyValuePair.Key);
                }
            }
        }

        public bool StoryCollectExist(int id)
        {
            return StoryCollect.Contains(id);
        }

        public void AddStoryCollect(int id)
        {
            var manager = GameManagerEntry.GetManager<DataManager>();
            // Duplicate ids are ignored, and the achievement checks only run when a new id is
            // added.
            if (!StoryCollectExist(id))
            {
                StoryCollect.Add(id);
                // The list is kept in ascending id order after each insert.
                StoryCollect.Sort((p1, p2) => p1 - p2);
                if (StoryCollect.Count == manager.MainEventCache.Count)
                {
                    SteamUtils.UnlockAllMainEvent();
                }
                // Each entry's value holds a half-open range [start, end) of event ids. When every
                // main event in that range is collected, the chapter achievement is unlocked with
                // the range start as its key.
                foreach (var valuePair in Utils.MainNameIdToRange)
                {
                    var mainEvents = new List<int>();
                    foreach (var manageEvent in manager.MainEventCache)
                    {
                        if (manageEvent.Key >= valuePair.Value[0] && manageEvent.Key < valuePair.Value[1])
                        {
                            mainEvents.Add(manageEvent.Key);
                        }
                    }

                    var ifCurrentUnlock = true;
                    foreach (var f in mainEvents)
                    {
                        if (!StoryCollect.Contains(f))
                        {
                            ifCurrentUnlock = false;
                            break;
                        }
                    }
                    if (ifCurrentUnlock)
                    {
                        SteamUtils.UnlockMainEvent(valuePair.Value[0]);
                    }
                }
                
            }
        }

        public List<int> GetStoryCollect()
        {
            var manager = GameManagerEntry.GetManager<DataManager>();
            // Runs backwards so RemoveAt does not shift elements that have not been checked yet.
            // Ids missing from MainEventCache are dropped, and the live list is returned, not a
            // copy.
            for (var i = StoryCollect.Count - 1; i >= 0; i--)
            {
                if (!manager.MainEventCache.ContainsKey(StoryCollect[i]))
                {
                    StoryCollect.RemoveAt(i);
                }
            }
            return StoryCollect;
        }
        #endregion

        #region 装备

        public float GetEquipCollectRate()
        {
            var manager = GameManagerEntry.GetManager<DataManager>();
            var equipmentCount = manager.GetEquipmentCount();
            return (float) EquipCollect.Count / equipmentCount;
        }

        public void CheckAllUnlock()
        {
            var manager = GameManagerEntry.GetManager<DataManager>();
            var equipmentData = manager.EquipmentDataCache;
            var ifAllUnlock = true;
            // Only equipment whose key has an x above 1000 counts toward the achievement. For
            // example, 1000 is skipped and 1001 is required.
            foreach (var pair in equipmentData)
            {
                var key = pair.Key;
                if (key.x <= 1000) continue;
                if (!EquipCollect.Contains(pair.Key.x))
                {
                    ifAllUnlock = false;
                }
            }
            if (ifAllUnlock)
            {
                SteamUtils.UnlockEquipsAllUnlock();
            }
        }
        
        public void UnlockEquip(int id)
        {
            // Duplicates are ignored, but the all-equipment check still runs on each call.
            if (!EquipCollect.Contains(id)) EquipCollect.Add(id);
            CheckAllUnlock();
        }

        public bool IfEquipUnlock(int id)
        {
            return EquipCollect.Contains(id);
        }
        
        public void UnlockAllEquip()
        {
            var manager = GameManagerEntry.GetManager<DataManager>();
            var dictionary = manager.EquipmentDataCache;
            // Goes through UnlockEquip, so CheckAllUnlock runs once per equipment entry.
            foreach (var keyValuePair in manager.EquipmentDataCache)
            {
                UnlockEquip(keyValuePair.Key.x);
            }
        }

        #endregion
        
        #region 镜像

        public void AddPassInfo()
        {
            // Endless runs add no ranking record.
            if (Cmode == LoadSave.Mode.Endless) return;
            var equipBarUiManager = GameManagerEntry.GetManager<EquipBarUIManager>();
            var christinaManager = GameManagerEntry.GetManager<ChristinaManager>();
            var passTime = LoadSave.Instance.LoadLiveTime();
            var saveEquipmentDataList = equipBarUiManager.Save();
            // The record combines the current mode and difficulty, the name stored under
            // "UserName" in PlayerPrefs, the elapsed run time, the saved role and the saved
            // equipment bar.
            var passInfo = new PassInfo(LoadSave.Instance.Unlock.Cmode,LoadSave.Instance.Unlock.HardLevel,PlayerPrefs.GetString("UserName"), passTime, christinaManager.PlayerRole.Save(),saveEquipmentDataList);
            PassInfoList.Add(passInfo);
            // Sorted by ascending time, so the fastest clear comes first.
            PassInfoList.Sort((p1, p2) => p1.Time - p2.Time);
        }

        #endregion
        
        #region 职业通关
        
        //通关后职业通关次数记录这一层
        public void PlayerPassCountPlus()
        {
            var player = GameDef.Get.Player;
            var christinaManager = GameManagerEntry.GetManager<ChristinaManager>();
            var currlevel = player.Level;
            // A level of -1 records nothing.
            if (currlevel == -1)
            {
                return;
            }
            // Makes sure the counter list has an entry for every class before it is indexed below.
            InitAbilityCollectAndPassLayerCounter();
            // Indexed by class id, so it relies on InitAbilityCollectAndPassLayerCounter having sized the list to
            // at least ClassId + 1.
            var passCounter = PassLayerCounter[christinaManager.PlayerRole.ClassId];
            if (passCounter.LayerCount.Count - 1 < currlevel)
            {
                // Pads the list to a length of currlevel + 1. For example, with 2 entries and
                // currlevel 4, i runs from 1 to 3, three zeros are added, and index 4 becomes
                // valid.
                for (var i = passCounter.LayerCount.Count - 1; i < currlevel; i++)
                {
                    passCounter.LayerCount.Add(0);
                }
            }
            passCounter.LayerCount[currlevel]++;
            var unlockAbilCounter = 0;
            // Counts the classes that have cleared the last level, index MaxLevel - 1, at least
            // once. The achievement needs this count to equal the number of classes.
            foreach (var p in PassLayerCounter)
            {
                if (p.LayerCount.Count >= GameDef.Get.MaxLevel && 
                    p.LayerCount[GameDef.Get.MaxLevel - 1] > 0)
                {
                    unlockAbilCounter++;
                }
            }

            var dataManager = GameManagerEntry.GetManager<DataManager>();
            if (unlockAbilCounter == dataManager.ClassCache.Count)
            {
                SteamUtils.UnlockThreePassLevelFour();
            }
            Debug.Log($"#playerPassCounter# _level: {currlevel}" +
                      $"role: {christinaManager.PlayerRole.ClassId}" +
                      $"count: {passCounter.LayerCount[currlevel]}");
        }
        
        //职业看是否碰到关卡解锁
        public bool AbilityIsUnLock(int classId)
        {
            var passCounter = PassLayerCounter[classId];
            var counter = passCounter.LayerCount;
            // The unlock layer is 1-based. For example, layer 3 checks index 2 and returns false
            // if the counter list is shorter than that.
            var i = LoadSave.Instance.MainAbilityUnlockLayer - 1;
            return counter.Count > i
                   && counter[i] > 0;
        }

        #endregion

        #region Boss&&怪物
        public void AddBoss(int id)
        {
            var manager = GameManagerEntry.GetManager<DataManager>();
            if (!DefeatBossIds.Contains(id))
            {
                DefeatBossIds.Add(id);
            }

            var ifUnlockAll = true;
            foreach (var x in manager.MonsterDataCache)
            {
                // Only monsters with an id below 1000 that DataManager marks as bosses count
                // toward the all-boss achievement.
                if (x.Id >= 1000) continue;
                if (!manager.IsBoss(x.Id)) continue;
                if (!DefeatBossIds.Contains(x.Id))
                {
                    ifUnlockAll = false;
                }
            }
            if (ifUnlockAll)
            {
                SteamUtils.UnlockAllBoss();
            }
        }
        
        public void AddMonster(int id)
        {
            var manager = GameManagerEntry.GetManager<DataManager>();
            if (!DefeatMonsterIds.Contains(id))
            {
                DefeatMonsterIds.Add(id);
            }
            _monsterIdToSpecies.Clear(); //本质是基础怪物种族
            foreach (var monsterId in DefeatMonsterIds)
            {
                var species = -1;
                // Monsters with no data entry contribute no species.
                if (manager.GetMonsterData(monsterId) != null)
                {
                    species = manager.GetMonsterData(monsterId).Species;
                }
                if (species != -1)
                {
                    _monsterIdToSpecies.Add(species);
                }
            }

            var ifUnlockAll = true;
            foreach (var x in manager.MonsterDataCache)
            {
                // Monsters with species -1 are not counted. For the others, their species counts
                // as covered if it appears among the defeated ids or in the species set built
                // above.
                if (x.Species == -1) continue;
                if (!DefeatMonsterIds.Contains(x.Species) && !_monsterIdToSpecies.Contains(x.Species))
                {
                    ifUnlockAll = false;
                }
            }

            if (ifUnlockAll)
            {
                SteamUtils.UnlockAllMonsters();
            }
        }

        #endregion
    }

    /// <summary>
    /// Holds only a timestamp, left at DateTime's default until it is set.
    /// </summary>
    public class UploadDeadInfoTimeOnly
    {
        public DateTime Time;

        public UploadDeadInfoTimeOnly()
        {
        }
    }

    public class UploadDeadInfo
    {
        public DateTime Time;
        public double TimeConvert;
        public int SaveType;
        //怪物ID
        public float MonsterId;
        //玩家信息
        public string PlayerName;
        public int PlayerAbilityId;
        public int PlayerMaxHp;
        public int PlayerAttack;
        public int PlayerArmor;
        //一共装备了几个
        public List<int> CurrentEquips;
        
        //获取战利品的情况
        public List<int> Rewards;
        public int Coins;
        public List<string> RewardsInfos;
        public List<string> EquipsInfos;
        public int BattleCount;
        /// <summary>
        /// Takes all of its values from the live managers and game state at the moment it is built,
        /// so it has to be created while the player role and equipment bar still exist.
        /// </summary>
        public UploadDeadInfo(int type)
        {
            Time = DateTime.Now;
            // Milliseconds since the Unix epoch in UTC, while Time holds local time.
            TimeConvert = DateTime.UtcNow.Subtract(new DateTime(1970,1,1,0,0,0, DateTimeKind.Utc)).TotalMilliseconds;
            SaveType = type;
            // -1 means the death was not caused by a monster.
            MonsterId = LoadSave.Instance.KilledByMonster ? LoadSave.Instance.KilledByMonsterId : -1;
            var playerRole = GameManagerEntry.GetManager<ChristinaManager>().PlayerRole;
            // Holds the class id as text.
            PlayerName = playerRole.ClassId.ToString();
            // Uses the type of the first active ability, so the role needs at least one.
            PlayerAbilityId = (int)playerRole.RoleState.ActiveAbilities[0].Type;
            PlayerMaxHp = playerRole.RoleState.MaxHp;
            PlayerAttack = playerRole.RoleState.Attack;
            PlayerArmor = playerRole.RoleState.InitArmor;
            var player = GameDef.Get.Player;
            Coins = player.Money;
            BattleCount = GameDef.Get.BattleCounter;

            CurrentEquips = new List<int>();
            EquipsInfos = new List<string>();
            var equipBarUiManager = GameManagerEntry.GetManager<EquipBarUIManager>();
            equipBarUiManager.GetAllEquips().ForEach(x =>
            {
                CurrentEquips.Add(x.Id);
                // Crit is multiplied by 100 for display. For example, 0.25 is written as CR:25%.
                EquipsInfos.Add($"{x.Id}(AT:{x.Attack} HP:{x.Hp} CR:{x.Crit * 100}%)");
            });

            Rewards = new List<int>();
            RewardsInfos = new List<string>();
            playerRole.RoleState.RewardEntities.ForEach(x =>
            {
                Rewards.Add(x.Id);
                // Each reward is written as its id followed by its merge time in parentheses.
                RewardsInfos.Add($"{x.Id}({x.MergeTime})");
            });

        }

        public string ToJson()
        {
            // Serializes every public field of this snapshot with Newtonsoft.Json, using indented
            // formatting.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
