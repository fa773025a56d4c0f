/*
 * Loads the game's static data from Unity Resources, both ScriptableObject containers and JSON
 * text assets, into id-keyed caches and serves lookups and conversions from them. LoadData fills
 * every cache in a fixed sequence and ends by grouping equipment ids into simple (1001–2000) and
 * legend (2001–3000) lists, so it must run before any getter. ToMonsterState turns a monster
 * record into a battle MonsterState, scaling its numbers with string formulas outside Normal mode,
 * then checks its drops, pools, rewards and AI against the other caches, logging errors rather
 * than failing. CastToEquipmentEntity builds an EquipmentEntity by rolling each ranged value after
 * seeding ZzRandom. Optional PNG or JPG files under StreamingAssets/Monster and
 * StreamingAssets/Class replace monster and class images and are held in static dictionaries
 * shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using UnityEngine;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using RensaNix.SyreTia.Ability.Condition;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Battle.Utility;
using RensaNix.SyreTia.Data.Base;
using RensaNix.SyreTia.Data.Class;
using RensaNix.SyreTia.Data.Equip;
using RensaNix.SyreTia.Data.Event;
using RensaNix.SyreTia.Data.Item;
using RensaNix.SyreTia.Data.MapItem;
using RensaNix.SyreTia.Data.MapTree;
using RensaNix.SyreTia.Data.Monster;
using RensaNix.SyreTia.Data.Pool;
using RensaNix.SyreTia.Data.Reward;
using RensaNix.SyreTia.Data.Story;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Item.Equipment;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;
using NodeCanvas.BehaviourTrees;
using RensaNix.SyreTia.Data.BattleLearn;
using RensaNix.SyreTia.Ability.Passive;


namespace RensaNix.SyreTia.Data
{
    /// <summary>
    /// Missing ids are handled in two ways: the item, switch, main event and random event getters
    /// log an error and return the entry keyed 0, while the monster and prefab getters return null
    /// and the remaining getters index their dictionary directly.
    /// </summary>
    public class DataManager : GameManagerComponent
    {
        /// <summary>
        /// Holds seven entries in the order LoadMaps adds them; GetMapLevelData indexes straight
        /// into this list.
        /// </summary>
        private List<MapLevelData> _mapLevelList;

        private ItemList _itemList;
        /// <summary>
        /// Keyed by item Id; the entry keyed 0 is what GetItemData returns for an unknown id.
        /// </summary>
        private Dictionary<int, ItemData> _itemDataCache;

        private MapItemList _mapItemList;
        /// <summary>
        /// Keyed by the Unity object name of each MapItemData, not by a numeric id.
        /// </summary>
        private Dictionary<string, MapItemData> _prefabMap;

        private SwitchInfoList _switchInfoList;
        private Dictionary<int, SwitchInfo> _switchInfoCache;

        private MainEventList _mainEventList;

        private Dictionary<int, MainEvent> _mainEventCache;

        private MainEventList _randomEventList;
        private Dictionary<int, MainEvent> _randomEventCache;

        private EventDataList _eventDataList;
        private Dictionary<int, EventData> _eventDataCache;

        private MapTreeNumsList _mapTreeNumsDataList;
        private Dictionary<int, MapTreeNums> _mapTreeNumsDataCache;

        /// <summary>
        /// A plain list, so lookups by id or name scan it from the front; which container fills it
        /// depends on the LoadSave mode when LoadMonsterData runs.
        /// </summary>
        private List<MonsterData> _monsterDataCache;

        /// <summary>
        /// The key packs x = equipment id and y = level, so one id can have several entries, one
        /// for each level.
        /// </summary>
        private Dictionary<Vector2Int, EquipmentData> _equipmentDataCache;

        private Dictionary<int, DiceAbilityData> _diceAbilityCache;
        private Dictionary<int, ActiveAbilityData> _activeAbilityCache;
        private Dictionary<int, PassiveAbilityData> _passiveAbilityCache;
        private Dictionary<Vocabulary, VocabularyData> _vocabularyCache;
        /// <summary>
        /// These four caches are created here and never replaced, because their loaders Clear and
        /// refill them in place; the read-only properties below therefore always point at the same
        /// dictionary instance.
        /// </summary>
        private Dictionary<int, ClassData> _classCache = new Dictionary<int, ClassData>();
        private Dictionary<int, LevelItemPoolData> _equipmentPoolCache;
        private Dictionary<int, BaseItemPoolData> _propPoolCache;
        private Dictionary<int, BattleLearnData> _battleLearnDataCache = new Dictionary<int, BattleLearnData>();
        /// <summary>
        /// One EquipSplit per distinct id, built by SplitEquipmentData and sorted by vocabulary,
        /// then class.
        /// </summary>
        private List<EquipSplit> _simpleEquips;
        private List<EquipSplit> _legendEquips;
        private Dictionary<int, RewardData> _rewardDataCache = new Dictionary<int, RewardData>();
        private Dictionary<int, BuffData> _buffDataCache = new Dictionary<int, BuffData>();
        /// <summary>
        /// Replaced by a new dictionary each time LoadRewardPoolDatas runs, so a reference kept
        /// from before a reload still shows the old pools.
        /// </summary>
        public Dictionary<int, ItemWeightPoolData> RewardPoolCache { get; private set; }
        /// <summary>
        /// Reset to a new empty list on every item load by SetCookList; GetCookList hands out this
        /// same instance.
        /// </summary>
        private List<ItemData> _cookList;

        /// <summary>
        /// Static, so images read from disk stay cached across reloads and across DataManager
        /// instances; keys take the form "Monster" + id and "Class" + index.
        /// </summary>
        public static Dictionary<string, Texture2D> CustomMonsterImages = new Dictionary<string, Texture2D>();
        public static Dictionary<string, Texture2D> CustomClassImages = new Dictionary<string, Texture2D>();

        public IReadOnlyDictionary<int, ItemData> ItemDataCache => _itemDataCache;
        public IReadOnlyDictionary<int, MainEvent> MainEventCache => _mainEventCache;
        /// <summary>
        /// Exposes the live list itself, so a change made by a caller alters the data every later
        /// lookup sees.
        /// </summary>
        public List<MonsterData> MonsterDataCache => _monsterDataCache;
        public IReadOnlyDictionary<Vocabulary, VocabularyData> VocabularyCache => _vocabularyCache;
        public IReadOnlyDictionary<int, ActiveAbilityData> ActiveAbilityCache => _activeAbilityCache;
        public IReadOnlyDictionary<int, PassiveAbilityData> PassiveAbilityCache => _passiveAbilityCache;
        public IReadOnlyDictionary<Vector2Int, EquipmentData> EquipmentDataCache => _equipmentDataCache;
        public IReadOnlyDictionary<int, LevelItemPoolData> EquipmentPoolCache => _equipmentPoolCache;
        public IReadOnlyDictionary<int, BaseItemPoolData> PropPoolCache => _propPoolCache;
        public IReadOnlyDictionary<int, ClassData> ClassCache => _classCache;
        public IReadOnlyDictionary<int, RewardData> RewardDataCache => _rewardDataCache;
        public IReadOnlyDictionary<int, BuffData> BuffDataCache => _buffDataCache;
        public IReadOnlyDictionary<int, BattleLearnData> BattleLearnDataCache => _battleLearnDataCache;

        /// <summary>
        /// The path is relative to a Resources folder and has no extension, for example
        /// "Data/BuffData" for the JSON text asset the buff loader parses.
        /// </summary>
        private string GetTextData(string path)
        {
            var asset = Resources.Load<TextAsset>(path);
            return asset.text;
        }

        /// <summary>
        /// SplitEquipmentData must come after LoadEquipmentData, since it reads
        /// _equipmentDataCache. ToMonsterState and CheckDataParameters read the equipment, pool,
        /// item, reward and buff caches, so they are only meaningful once this whole method has
        /// finished.
        /// </summary>
        public void LoadData()
        {
            LoadMaps();
            LoadRewardPoolDatas();
            LoadClassDatas();
            LoadPropPoolDatas();
            LoadBattleLearnDatas();
            LoadEquipmentData();
            LoadEquipmentPoolDatas();

            LoadVocabularyDatas();
            LoadDiceAbilityData();
            LoadActiveAbilityData();
            LoadPassiveAbilityData();
            LoadBuffDatas();
            LoadRewardDatas();

            LoadMonsterData();
            LoadStoryData();
            LoadItemData();
            LoadPrefabMapData();
            LoadEventData();
            LoadMapTreeNumsData();

            // Kept as the last step so every equipment entry is present before ids are grouped and
            // sorted.
            SplitEquipmentData();
        }

        /// <summary>
        /// Normal and High share one monster container and Endless uses another; the current mode
        /// is read at call time, so this must be called again after a mode change for the cache to
        /// follow it.
        /// </summary>
        public void LoadMonsterData()
        {
            string dataContainer;
            switch (SingletonBehaviour<LoadSave>.Instance.ReadMode())
            {
                case LoadSave.Mode.Normal:
                case LoadSave.Mode.High:
                    dataContainer = "Data/EasyMonsterDataContainer";
                    break;
                case LoadSave.Mode.Endless:
                    dataContainer = "Data/EndlessMonsterDataContainer";
                    break;
                default:
                    // Any mode other than Normal, High or Endless stops loading with an exception
                    // instead of leaving the monster cache empty.
                    throw new System.IndexOutOfRangeException();
            }
            // The container's own Contents list becomes the cache, and image overrides below are
            // written onto these same MonsterData objects.
            _monsterDataCache = Resources.Load<MonsterDataContainer>(dataContainer).Contents;
            LoadCustomMonsterImages();
        }

        /// <summary>
        /// Only runs when StreamingAssets/Monster exists; a monster with no matching file keeps the
        /// image it already has.
        /// </summary>
        private void LoadCustomMonsterImages()
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(Application.streamingAssetsPath + "/Monster");
            if (directoryInfo.Exists)
            {
                List<FileInfo> imageFile = FilterImageFile(directoryInfo.GetFiles());
                foreach (var monsterData in _monsterDataCache)
                {
                    // A monster with Id 12 looks for a cached texture or a file named "Monster12".
                    string imageName = "Monster" + monsterData.Id;
                    // A texture loaded on an earlier call is reused, so each file is read from
                    // disk at most once per run.
                    if (CustomMonsterImages.ContainsKey(imageName))
                    {
                        monsterData.Image = CustomMonsterImages[imageName];
                    }
                    else
                    {
                        // Compares the part of the file name before its first dot, so
                        // "Monster12.png" and "Monster12.old.jpg" both match "Monster12"; the
                        // first match in directory order wins.
                        var info = imageFile.FirstOrDefault(file => file.Name.Split('.')[0] == imageName);
                        if (info == null) continue;
                        Texture2D texture = LoadCustomImage(info);
                        CustomMonsterImages.Add(imageName, texture);
                        monsterData.Image = texture;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first monster with this Id, or null after logging an error when none
        /// matches.
        /// </summary>
        public MonsterData GetMonsterData(int id)
        {
            var monsterData = _monsterDataCache.FirstOrDefault(data => data.Id == id);
            if (monsterData == null)
            {
                Debug.LogError("Can't not find monster:" + id);
            }
            return monsterData;
        }

        /// <summary>
        /// Exact, case-sensitive match on Name; returns the first match, or null with no log.
        /// </summary>
        public MonsterData GetMonsterData(string name)
        {

            foreach (var monsterData in _monsterDataCache)
            {
                if (monsterData.Name == name)
                {
                    return monsterData;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns how many monster records the mode-selected container loaded.
        /// </summary>
        public int GetMonsterCount(int level)
        {
            return _monsterDataCache.Count;
        }

        /// <summary>
        /// Builds a fresh MonsterState on each call, leaving the MonsterData untouched except for
        /// its arrays being read. Stats, card amounts, dice parameters and passive parameters are
        /// each scaled by their own formula when the mode calls for it, and the finished state is
        /// checked against the other caches before it is returned.
        /// </summary>
        public RoleState ToMonsterState(MonsterData monsterData, int additionalLevel)
        {
            Debug.Log("Parse Monster:" + monsterData.Id);
            BattleConfig battleConfig = GameManagerEntry.GetManager<BattleConfig>();

            int maxHp = monsterData.MaxHp;
            int atk = monsterData.Attack;
            int initArmor = monsterData.InitArmor;

            string calFormula = null;
            // True in High and Endless mode, false only in Normal.
            bool monsterLevelUp = ShouldMonsterLevelUp();
            if (monsterLevelUp)
            {
                // Each formula is a composite format string where {0} is the base value and {1}
                // the extra level; a formula "{0}*(1+0.1*{1})" with maxHp 100 and additionalLevel
                // 2 becomes "100*(1+0.1*2)", which evaluates to 120.
                calFormula = string.Format($"{monsterData.AttrLevelFormulas[0]}", maxHp, additionalLevel);
                // The float result is cast to int, which drops the fraction toward zero, so 119.8
                // becomes 119.
                maxHp = (int)calFormula.Evaluate<float>();

                calFormula = string.Format($"{monsterData.AttrLevelFormulas[1]}", atk, additionalLevel);
                atk = (int)calFormula.Evaluate<float>();

                calFormula = string.Format($"{monsterData.AttrLevelFormulas[2]}", initArmor, additionalLevel);
                initArmor = (int)calFormula.Evaluate<float>();
            }
            // Crit is passed through unscaled; only HP, attack and initial armor have level
            // formulas, taken from AttrLevelFormulas indexes 0, 1 and 2.
            MonsterState monsterState = new MonsterState(monsterData.Name, maxHp, atk,
                 monsterData.Crit, initArmor, 1.5f, battleConfig.DefenseDamageTakenReduce);
            monsterState.Id = monsterData.Id;
            monsterState.Image = monsterData.Image;

            // Card points are set from the data first, so the scaling loop below works on the
            // state's own list.
            monsterState.SetCardPoint(monsterData.CardPointDatas.Select(data => data.ToPointAmountValue()).ToList());

            //添加卡点数值
            if (monsterLevelUp)
            {
                // CardAmountFormulas is matched to card points by position, so it needs at least
                // as many entries as NormalCardPointDatas.
                for (var i = 0; i < monsterState.NormalCardPointDatas.Count; i++)
                {
                    var cardPointData = monsterState.NormalCardPointDatas[i];
                    calFormula = string.Format($"{monsterData.CardAmountFormulas[i]}", cardPointData.Amount, additionalLevel);
                    cardPointData.Amount = (int)calFormula.Evaluate<float>();
                }
            }

            //添加骰子行为
            foreach (DAbilityLevelValueData diceAbilityData in monsterData.DiceAbilityDatas)
            {
                // Without level-up this is the data's own array, handed straight to
                // DiceAbility.Create.
                float[] parameters = diceAbilityData.Parameters;
                if (monsterLevelUp)
                {
                    // The copy keeps the scaled values out of the shared MonsterData, so a later
                    // call with a different level starts again from the base values.
                    parameters = new float[diceAbilityData.Parameters.Length];
                    diceAbilityData.Parameters.CopyTo(parameters, 0);
                    for (int i = 0; i < parameters.Length; i++)
                    {
                        calFormula = string.Format($"{diceAbilityData.ParameterFormulas[i]}", parameters[i], additionalLevel);
                        parameters[i] = calFormula.Evaluate<float>();
                    }
                }
                Debug.Log($"DiceAbility id:{diceAbilityData.Id}, parametes:{ArrayUtility.PrintFloat(parameters.ToList())}");
                var dice = DiceAbility.Create(DiceAbility.AttachType.Equip, diceAbilityData.Id, parameters, diceAbilityData.AttachNum);
                monsterState.AddDiceAbility(dice);
            }

            //添加被动技能
            if (monsterData.PassiveAbilityDatas != null)
            {
                foreach (PAbilityLevelValueData passiveAbilityData in monsterData.PassiveAbilityDatas)
                {
                    // Passive parameters are always copied, whether or not they are scaled, so the
                    // passive never holds the data's own array.
                    float[] parameters = new float[passiveAbilityData.Parameters.Length];
                    passiveAbilityData.Parameters.CopyTo(parameters, 0);
                    if (monsterLevelUp)
                    {
                        for (int i = 0; i < parameters.Length; i++)
                        {
                            calFormula = string.Format($"{passiveAbilityData.ParameterFormulas[i]}", parameters[i], additionalLevel);
                            parameters[i] = calFormula.Evaluate<float>();
                        }
                    }
                    Debug.Log($"Passive id:{passiveAbilityData.Id}, parametes:{ArrayUtility.PrintFloat(parameters.ToList())}");
                    var passive = RensaNix.SyreTia.Ability.Passive.BasePassiveAbility.Create(passiveAbilityData, parameters, BasePassiveAbility.PassiveAbilityAttachType.Attach);
                    // Marked effective before installing, so the passive takes part from the start
                    // of the fight.
                    passive.IsEffective = true;
                    monsterState.InstallPassiveAbility(passive);
                }
            }
            

            // The drop, pool and reward lists are taken straight from the data; these are the
            // lists CheckMonsterData checks below.
            monsterState.EquipmentDrops = monsterData.EquipmentDrops;
            monsterState.PropDrops = monsterData.PropDrops;
            monsterState.AI = monsterData.AI;
            monsterState.Rewards = monsterData.Rewards;
            monsterState.EquipmentPools = monsterData.EquipmentPools;
            monsterState.RewardPools = monsterData.RewardPools;
            monsterState.PropPools = monsterData.PropPools;
            monsterState.MaxEquipmentDrops = monsterData.MaxEquipmentDrops;
            monsterState.MaxPropDrops = monsterData.MaxPropDrops;
            monsterState.Tips = monsterData.Tips;
            // Money is rolled from its range on every call, so two states built from the same
            // record can carry different amounts.
            monsterState.Money = monsterData.Money.GetRandomValue();
            monsterState.DrawCards = monsterData.DrawCards;

            // Runs after every field is set, because it reads the dice abilities, card points,
            // drops, pools, rewards and AI name from the finished state.
            CheckMonsterData(monsterState);
            return monsterState;
        }

        /// <summary>
        /// Shared by ToMonsterState for its scaling decisions; only Normal mode leaves the base
        /// values as they are.
        /// </summary>
        private bool ShouldMonsterLevelUp()
        {
            return SingletonBehaviour<LoadSave>.Instance.ReadMode() != LoadSave.Mode.Normal;
        }

        /// <summary>
        /// Only logs errors and never throws, so a monster with broken references is still returned
        /// and used.
        /// </summary>
        private void CheckMonsterData(MonsterState monsterState)
        {
            foreach (var cardPointData in monsterState.NormalCardPointDatas)
            {
                // Each card point must name a dice ability the monster owns; with no dice
                // abilities All returns true, so every card point is reported.
                if (monsterState.DiceAbilities.All(dice => dice.Id != cardPointData.BindAbility))
                {
                    Debug.LogError(string.Format("monster {0} {1} can't find bind ability {2}", monsterState.Id,
                        cardPointData.LoaderType, cardPointData.BindAbility));
                }
            }
            foreach (var equipId in monsterState.EquipmentDrops)
            {
                // Equipment drops are checked by their (id, level) key, not by id alone.
                if (!EquipmentDataCache.ContainsKey(equipId.GetIdLevel()))
                {
                    Debug.LogError(string.Format("monster {0} equipment drop {1} can't not find", monsterState.Id, equipId.Id));
                }
            }
            foreach (var equipPoolId in monsterState.EquipmentPools)
            {
                if(!EquipmentPoolCache.ContainsKey(equipPoolId))
                {
                    Debug.LogError(string.Format("monster {0} equipment pool {1} can't not find", monsterState.Id, equipPoolId));
                }
            }
            foreach (var itemId in monsterState.PropDrops)
            {
                if (!_itemDataCache.ContainsKey(itemId.Id))
                {
                    Debug.LogError(string.Format("monster {0} prop drop {1} can't not find", monsterState.Id, itemId.Id));
                }
            }
            foreach (var itemPoolId in monsterState.PropPools)
            {
                if (!PropPoolCache.ContainsKey(itemPoolId))
                {
                    Debug.LogError(string.Format("monster {0} prop pool {1} can't not find", monsterState.Id, itemPoolId));
                }
            }
            foreach (var rewardId in monsterState.Rewards)
            {
                if (!RewardDataCache.ContainsKey(rewardId.Id))
                {
                    Debug.LogError(string.Format("monster {0} reward data {1} can't not find", monsterState.Id, rewardId.Id));
                }
            }
            foreach (var rewardPoolId in monsterState.RewardPools)
            {
                // Reward pools are checked against RewardPoolCache, which LoadRewardPoolDatas
                // fills from JSON.
                if (!RewardPoolCache.ContainsKey(rewardPoolId))
                {
                    Debug.LogError(string.Format("monster {0} reward data {1} can't not find", monsterState.Id, rewardPoolId));
                }
            }
            {
                //check AI is exist
                var tree = Resources.Load<BehaviourTree>("AI/" + monsterState.AI);
                if (tree == null)
                {
                    Debug.LogError(string.Format("monster {0} AI {1} can not find", monsterState.Id, monsterState.AI));
                }
            }
        }

        /// <summary>
        /// Keeps the drops whose EquipmentData accepts classId, by way of
        /// EquipmentData.IsSuitableClass; the entries are looked up by their (id, level) key and
        /// the input order is kept.
        /// </summary>
        public List<LevelItemDropData> FilterEquipment(IList<LevelItemDropData> equips, int classId)
        {
            return equips.Where(equip =>
            {
                if (!EquipmentDataCache.ContainsKey(equip.GetIdLevel()))
                {
                    Debug.LogError("Can't find Equip:" + equip.GetIdLevel());
                }
                EquipmentData data = EquipmentDataCache[equip.GetIdLevel()];
                return data.IsSuitableClass(classId);
            }).ToList();
        }

        /// <summary>
        /// Adds each container entry under its (id, level) key; two entries with the same id and
        /// level make Dictionary.Add throw and stop loading.
        /// </summary>
        private void LoadEquipmentData()
        {
            _equipmentDataCache = new Dictionary<Vector2Int, EquipmentData>();
            List<EquipmentData> equipmentDatas = Resources.Load<EquipmentDataContainer>("Data/EquipmentDataContainer").Contents;
            equipmentDatas.ForEach(data =>
            {
                _equipmentDataCache.Add(data.GetIdLevel(), data);
            });
        }

        /// <summary>
        /// Makes one EquipSplit per distinct id: ids from 1001 to 2000 become simple equipment and
        /// ids from 2001 to 3000 become legend equipment. Any other id, including 1000, is left out
        /// of both lists.
        /// </summary>
        private void SplitEquipmentData()
        {
            _legendEquips = new List<EquipSplit>();
            _simpleEquips = new List<EquipSplit>();
            foreach (var kv in _equipmentDataCache)
            {
                if (kv.Key.x > 1000 && kv.Key.x <= 2000)
                {
                    // The first level of an id met while enumerating supplies the ClassId and
                    // vocabulary kept for that id; later levels are skipped.
                    bool hasThisEquip = false;
                    foreach (var splitEquip in _simpleEquips)
                    {
                        if (splitEquip.Id == kv.Key.x)
                        {
                            hasThisEquip = true;
                            break;
                        }
                    }
                    if (!hasThisEquip)
                    {
                        _simpleEquips.Add(new EquipSplit(kv.Key.x, kv.Value.ClassId, kv.Value.GetVocabulary()));
                    }
                    // Skips the legend check, since an id already placed in the simple range
                    // cannot also fall in the legend range.
                    continue;
                }
                if (kv.Key.x > 2000 && kv.Key.x <= 3000)
                {
                    bool hasThisEquip = false;
                    foreach (var splitEquip in _legendEquips)
                    {
                        if (splitEquip.Id == kv.Key.x)
                        {
                            hasThisEquip = true;
                            break;
                        }
                    }
                    if (!hasThisEquip)
                    {
                        _legendEquips.Add(new EquipSplit(kv.Key.x, kv.Value.ClassId, kv.Value.GetVocabulary()));
                    }
                }
            }
            // Orders by vocabulary and breaks ties by class; the order of ids with equal
            // vocabulary and class is not fixed by this comparison.
            _simpleEquips.Sort((x, y) =>
            {
                return x.VocabularyIns != y.VocabularyIns ? x.VocabularyIns.CompareTo(y.VocabularyIns) : x.Class.CompareTo(y.Class);
            });
            _legendEquips.Sort((x, y) =>
            {
                return x.VocabularyIns != y.VocabularyIns ? x.VocabularyIns.CompareTo(y.VocabularyIns) : x.Class.CompareTo(y.Class);
            });
            // Logs the count of distinct ids from 1000 up, which can differ from the combined size
            // of the two split lists.
            Debug.Log("Equip Count:" + GetEquipmentCount());
        }

        /// <summary>
        /// Ids 1001 to 1500 and 2001 to 2500 are non-passive; every other id, including ids outside
        /// the equipment ranges, counts as passive. For example, 1500 gives false and 1501 gives
        /// true.
        /// </summary>
        public bool IsPassiveEquip(int id)
        {
            if (id > 1000 && id < 1501) return false;
            if (id > 2000 && id < 2501) return false;
            return true;
        }

        /// <summary>
        /// True only for ids 1001 to 2000, the same range SplitEquipmentData puts into the simple
        /// list.
        /// </summary>
        public bool IsSimpleEquip(int id)
        {
            if (id > 1000 && id < 2001) return true;
            return false;
        }

        /// <summary>
        /// Counts distinct ids, not (id, level) entries: ids 1005 at levels 0 and 1 plus id 2001 at
        /// level 0 give 2.
        /// </summary>
        public int GetEquipmentCount()
        {
            return _equipmentDataCache.GroupBy(keyValuePair => keyValuePair.Key.x).
                Count(grp => grp.Key >= 1000);
        }

        /// <summary>
        /// Builds an entity with a fresh random seed; an id and level pair that is missing from the
        /// cache makes the dictionary lookup throw.
        /// </summary>
        public EquipmentEntity GetEquipmentEntity(int id, int level)
        {
            Debug.Log("equips id: " + id + "level: " + level);
            // A negative level is raised to 0, so level -3 looks up (id, 0).
            level = level < 0 ? 0 : level;
            return CastToEquipmentEntity(_equipmentDataCache[new Vector2Int(id, level)]);
        }

        /// <summary>
        /// Level defaults to 0; unlike GetEquipmentEntity, a negative level is not raised to 0.
        /// </summary>
        public EquipmentData GetEquipmentData(int id, int level = 0)
        {
            return _equipmentDataCache[new Vector2Int(id, level)];
        }

        /// <summary>
        /// Draws a new seed from RandomUtility and passes it on, so each call can roll different
        /// stats for the same data.
        /// </summary>
        public EquipmentEntity CastToEquipmentEntity(EquipmentData data)
        {
            int seed = RandomUtility.RandomInt();
            return CastToEquipmentEntity(data, seed);
        }

        /// <summary>
        /// The seed is both handed to ZzRandom.InitState before any roll and stored on the entity,
        /// so the same data and seed can be passed back to this overload.
        /// </summary>
        public EquipmentEntity CastToEquipmentEntity(EquipmentData data, int seed)
        {
            Debug.Log("Parse Equipment:" + data.Id);
            // Seeding comes before the object initializer below, whose GetRandomValue calls roll
            // attack, HP, crit and initial armor.
            ZzRandom.InitState(seed);
            EquipmentEntity equip = new EquipmentEntity
            {
                Id = data.Id,
                Seed = seed,
                Name = data.Name,
                Description = data.Description,
                Icon = data.Image,
                Attack = data.Attack.GetRandomValue(),
                Hp = data.Hp.GetRandomValue(),
                Crit = data.Crit.GetRandomValue(),
                InitArmor = data.InitArmor.GetRandomValue(),
                ClassId = data.ClassId,
                BuildUpPrice = data.BuildUpPrice,
                Level = data.Level,
            };

            // Each dice ability gets its own parameter array rolled from its ranges, in the order
            // the ranges are listed.
            for (int i = 0; i < data.DiceAbilities.Length; i++)
            {
                DiceAbilityRangeData diceAbilityRangeData = data.DiceAbilities[i];
                float[] parameters = null;
                // A dice ability with no parameter ranges is created with null parameters rather
                // than an empty array.
                if (diceAbilityRangeData.Parameters != null)
                {
                    parameters = new float[diceAbilityRangeData.Parameters.Length];
                    for (int j = 0; j < diceAbilityRangeData.Parameters.Length; j++)
                    {
                        parameters[j] = diceAbilityRangeData.Parameters[j].GetRandomValue();
                    }
                }

                // The range data's AttackNum is passed as the attach count, in the same argument
                // position ToMonsterState uses for AttachNum.
                DiceAbility diceAbility = DiceAbility.Create(DiceAbility.AttachType.Equip, diceAbilityRangeData.Id, parameters, diceAbilityRangeData.AttackNum);
                equip.DiceAbilities.Add(diceAbility);
            }

            // Passives are stored as ArchivePassiveData records with rolled parameters, all marked
            // effective.
            foreach (var passiveAbilityData in data.PassiveAbilityDatas)
            {
                ArchivePassiveData archivePassiveData = new ArchivePassiveData
                {
                    Id = passiveAbilityData.Id,
                    Parameters = passiveAbilityData.GetRandomParameters(),
                    IsEffective = true
                };
                equip.PassiveAbilityDatas.Add(archivePassiveData);
            }
            // Init runs only after the dice and passive lists are filled, so it sees the complete
            // equipment.
            equip.Init();
            return equip;
        }

        /// <summary>
        /// Returns ids from the simple split list in their sorted order; bPassive true keeps ids
        /// from 1501 up, false keeps ids below 1501. The result is a new list each call, so callers
        /// can change it freely.
        /// </summary>
        public List<int> GetSimpleEquips(bool bPassive)
        {
            List<int> idList = new List<int>();
            foreach (var equip in _simpleEquips)
            {
                if (bPassive)
                {
                    // The 1501 boundary matches IsPassiveEquip for the simple range; the Contains
                    // check keeps each id once.
                    if (equip.Id >= 1501 && !idList.Contains(equip.Id))
                    {
                        idList.Add(equip.Id);
                    }
                }
                else
                {
                    if (equip.Id < 1501 && !idList.Contains(equip.Id))
                    {
                        idList.Add(equip.Id);
                    }
                }
            }
            // The returned list is a second copy of idList.
            return new List<int>(idList);
        }

        /// <summary>
        /// Same as GetSimpleEquips for the legend list, with the passive boundary at 2501.
        /// </summary>
        public List<int> GetLegendEquips(bool bPassive)
        {
            List<int> idList = new List<int>();
            foreach (var equip in _legendEquips)
            {
                if (bPassive)
                {
                    if (equip.Id >= 2501 && !idList.Contains(equip.Id))
                    {
                        idList.Add(equip.Id);
                    }
                }
                else
                {
                    if (equip.Id < 2501 && !idList.Contains(equip.Id))
                    {
                        idList.Add(equip.Id);
                    }
                }
            }
            return new List<int>(idList);
        }

        /// <summary>
        /// Rebuilds the list on every call; the order of the Add calls fixes which index each map
        /// level gets.
        /// </summary>
        public void LoadMaps()
        {
            _mapLevelList = new List<MapLevelData>();
            _mapLevelList.Add(Resources.Load<MapLevelData>(DataPath.Map0L));
            _mapLevelList.Add(Resources.Load<MapLevelData>(DataPath.Map1L));
            _mapLevelList.Add(Resources.Load<MapLevelData>(DataPath.Map2L));
            _mapLevelList.Add(Resources.Load<MapLevelData>(DataPath.Map3L));
            _mapLevelList.Add(Resources.Load<MapLevelData>(DataPath.Map4L));
            _mapLevelList.Add(Resources.Load<MapLevelData>(DataPath.MapLearnL));
            _mapLevelList.Add(Resources.Load<MapLevelData>(DataPath.MapEndlessL));
        }

        /// <summary>
        /// Level 0 to 6 index the list directly. -1 is the only negative value handled; any other
        /// level outside that range makes the list indexer throw.
        /// </summary>
        public MapLevelData GetMapLevelData(int level)
        {
            if (level == -1)
            {
                // With the seven entries from LoadMaps, Count - 2 is index 5, the entry loaded
                // from DataPath.MapLearnL.
                return _mapLevelList[_mapLevelList.Count - 2];
            }
            else
            {
                return _mapLevelList[level];
            }
        }

        /// <summary>
        /// Items come from an instantiated instance of the ItemList asset, keyed by Id; a duplicate
        /// Id makes Add throw.
        /// </summary>
        public void LoadItemData()
        {
            _itemList = Resources.Load<ItemList>(DataPath.ItemListL);
            _itemDataCache = new Dictionary<int, ItemData>();
            Instantiate(_itemList).Datas.ForEach(x => { _itemDataCache.Add(x.Id, x); });
            SetCookList();
        }

        private void SetCookList()
        {
            _cookList = new List<ItemData>();
        }

        /// <summary>
        /// Goes through GetItemData, so an unknown id is judged by the type of the item keyed 0.
        /// </summary>
        public bool IfEat(int id) {
            return GetItemData(id).Type == ItemType.Eat;
        }

        /// <summary>
        /// An unknown id logs an error and returns the item keyed 0, so the cache needs an entry
        /// with Id 0 for this fallback to work.
        /// </summary>
        public ItemData GetItemData(int id)
        {
            if (!_itemDataCache.ContainsKey(id))
            {
                Debug.LogError("Should not be not found , return 0:" + id);
                return _itemDataCache[0]; //not found
            }
            return _itemDataCache[id];
        }

        public int GetItemCount()
        {
            return _itemDataCache.Count;
        }

        public List<ItemData> GetCookList()
        {
            return _cookList;
        }

        /// <summary>
        /// Entries from an instantiated MapItemList are keyed by their object name; two entries
        /// with the same name make Add throw.
        /// </summary>
        public void LoadPrefabMapData()
        {
            _mapItemList = Resources.Load<MapItemList>(DataPath.MapItemListL);
            _prefabMap = new Dictionary<string, MapItemData>();
            Instantiate(_mapItemList).Datas.ForEach(x => { _prefabMap.Add(x.name, x); });
        }

        /// <summary>
        /// A missing name logs a warning and returns null, so callers must handle null.
        /// </summary>
        public MapItemData GetPrefabMap(string name)
        {
            if (_prefabMap.ContainsKey(name))
            {
                return _prefabMap[name];
            }
            else
            {
                Debug.LogWarning("_prefab not contain this name: " + name);
                return null;
            }
        }

        /// <summary>
        /// Loads switch info, main events and random events from three separate assets; main and
        /// random events share the MainEvent type but have their own caches, so the same Id can
        /// mean different events in each.
        /// </summary>
        public void LoadStoryData()
        {
            _switchInfoList = Resources.Load<SwitchInfoList>(DataPath.SwitchInfoListL);
            _switchInfoCache = new Dictionary<int, SwitchInfo>();
            // Switch info is keyed by its index field.
            Instantiate(_switchInfoList).Datas.ForEach(x => _switchInfoCache.Add(x.index, x));

            _mainEventList = Resources.Load<MainEventList>(DataPath.MainEventListL);
            _mainEventCache = new Dictionary<int, MainEvent>();
            Instantiate(_mainEventList).Datas.ForEach(x => _mainEventCache.Add(x.Id, x));

            _randomEventList = Resources.Load<MainEventList>(DataPath.RandomEventListL);
            _randomEventCache = new Dictionary<int, MainEvent>();
            Instantiate(_randomEventList).Datas.ForEach(x => _randomEventCache.Add(x.Id, x));
        }

        /// <summary>
        /// Like GetItemData, a missing id falls back to the entry keyed 0.
        /// </summary>
        public SwitchInfo GetSwitchInfoData(int id)
        {
            if (!_switchInfoCache.ContainsKey(id))
            {
                Debug.LogError("SwitchInfo key not exist: " + id);
                return _switchInfoCache[0];
            }
            return _switchInfoCache[id];
        }

        public int GetSwitchInfoCount()
        {
            return _switchInfoCache.Count;
        }

        /// <summary>
        /// A missing id falls back to the main event keyed 0 after logging an error.
        /// </summary>
        public MainEvent GetMainEventData(int id)
        {
            if (!_mainEventCache.ContainsKey(id))
            {
                Debug.LogError("MainEvent key not exist: " + id);
                return _mainEventCache[0];
            }
            return _mainEventCache[id];
        }

        public int GetMainEventCount()
        {
            return _mainEventCache.Count;
        }

        /// <summary>
        /// True for ids 1700 to 1799 and 5000 to 5399, both ranges inclusive.
        /// </summary>
        public bool IfFromDice(int id) {
            if ((id > 1699 && id < 1800) || (id > 4999 && id < 5400)) {
                return true;
            }
            return false;
        } 

        /// <summary>
        /// A missing id falls back to the random event keyed 0 after logging an error.
        /// </summary>
        public MainEvent GetRandomEventData(int id)
        {
            if (!_randomEventCache.ContainsKey(id))
            {
                Debug.LogError("Random key not exist: " + id);
                return _randomEventCache[0];
            }
            return _randomEventCache[id];
        }
    
        public int GetRandomEventCount() {
            return _randomEventCache.Count;
        }

        /// <summary>
        /// Only random events can be negative; with the default arguments this checks random event
        /// 0 against Utils.NegativeEvt.
        /// </summary>
        public static bool IfNegativeEvt(RoleEventEnum evtType = RoleEventEnum.RandomEvent, int evtId = 0) {
            if (evtType != RoleEventEnum.RandomEvent) {
                return false;
            }
            // The comparison is strict, so an id equal to Utils.NegativeEvt is not negative.
            return evtId < Utils.NegativeEvt;
        } 

        /// <summary>
        /// Event data is keyed by its index field, not by an Id.
        /// </summary>
        public void LoadEventData() {
            _eventDataList = Resources.Load<EventDataList>(DataPath.EventDataListL);
            _eventDataCache = new Dictionary<int, EventData>();
            Instantiate(_eventDataList).Datas.ForEach(x => { _eventDataCache.Add(x.index, x); });
        }

        /// <summary>
        /// Logs a missing id but has no fallback entry, so the lookup that follows fails for that
        /// id.
        /// </summary>
        public EventData GetEventData(int id) {
            if (!_eventDataCache.ContainsKey(id)) {
                Debug.LogError("id not exist: " + id);
            }
            return _eventDataCache[id];
        }

        public void LoadMapTreeNumsData() {
            _mapTreeNumsDataList = Resources.Load<MapTreeNumsList>(DataPath.MapTreeNumsListL);
            _mapTreeNumsDataCache = new Dictionary<int, MapTreeNums>();
            Instantiate(_mapTreeNumsDataList).Datas.ForEach(x => { _mapTreeNumsDataCache.Add(x.Id, x); });
        }

        /// <summary>
        /// Same pattern as GetEventData: the log comes first and the lookup is direct, with no
        /// fallback.
        /// </summary>
        public MapTreeNums GetTreeNumsData(int id) {
            if (!_mapTreeNumsDataCache.ContainsKey(id)) {
                Debug.LogError("id not exist: " + id);
            }
            return _mapTreeNumsDataCache[id];
        }

        /// <summary>
        /// Rebuilds the dice ability cache from its container; a duplicate Id makes Add throw.
        /// </summary>
        private void LoadDiceAbilityData()
        {
            _diceAbilityCache = new Dictionary<int, DiceAbilityData>();
            List<DiceAbilityData> list = Resources.Load<DiceAbilityDataContainer>("Data/DiceAbilityDataContainer").Contents;
            foreach (var item in list)
            {
                _diceAbilityCache.Add(item.Id, item);
            }
        }

        private void LoadActiveAbilityData()
        {
            _activeAbilityCache = new Dictionary<int, ActiveAbilityData>();
            ActiveAbilityDataContainer container = Resources.Load<ActiveAbilityDataContainer>("Data/ActiveAbilityDataContainer");
            foreach (var item in container.Contents)
            {
                _activeAbilityCache.Add(item.Id, item);
            }
        }

        /// <summary>
        /// A missing id is logged at normal level rather than as an error, and the direct lookup
        /// follows.
        /// </summary>
        public DiceAbilityData GetDiceAbilityData(int id)
        {
            if (!_diceAbilityCache.ContainsKey(id))
            {
                Debug.Log("Dice Ability Cache don't container:" + id);
            }

            return _diceAbilityCache[id];
        }

        public ActiveAbilityData GetActiveAbilityData(int id)
        {
            if (!_activeAbilityCache.ContainsKey(id))
            {
                Debug.LogError($"Database do not contain {id}");
            }
            return _activeAbilityCache[id];
        }

        /// <summary>
        /// Takes a snapshot of the keys and picks one by index from ZzRandom.Range, so the result
        /// follows the current ZzRandom state.
        /// </summary>
        public int RandomGetActiveAbilityId() {
            int[] keys = _activeAbilityCache.Keys.ToArray();
            return keys[ZzRandom.Range(0, keys.Length)];
        }

        /// <summary>
        /// Rebuilds the passive ability cache from its container, keyed by Id.
        /// </summary>
        private void LoadPassiveAbilityData()
        {
            _passiveAbilityCache = new Dictionary<int, PassiveAbilityData>();
            List<PassiveAbilityData> list = Resources.Load<PassiveAbilityDataContainer>("Data/PassiveAbilityDataContainer").Contents;
            foreach (var item in list)
            {
                _passiveAbilityCache.Add(item.Id, item);
            }
        }

        /// <summary>
        /// No check or log: the dictionary indexer handles a missing id.
        /// </summary>
        public PassiveAbilityData GetPassiveAbilityData(int id)
        {
            return _passiveAbilityCache[id];
        }

        public int RandomGetPassiveAbilityId()
        {
            int[] keys = _passiveAbilityCache.Keys.ToArray();
            return keys[ZzRandom.Range(0, keys.Length)];
        }

        /// <summary>
        /// Clears and refills in place so the RewardDataCache view keeps pointing at the same
        /// dictionary.
        /// </summary>
        private void LoadRewardDatas()
        {
            _rewardDataCache.Clear();
            List<RewardData> rewardDatas = Resources.Load<RewardDataContainer>("Data/RewardDataContainer").Contents;
            rewardDatas.ForEach(data => {
                _rewardDataCache.Add(data.Id, data);
            });
        }

        /// <summary>
        /// Buffs come from a JSON text asset deserialized with Json.NET into a list, then keyed by
        /// Id.
        /// </summary>
        private void LoadBuffDatas()
        {
            _buffDataCache.Clear();
            string jsonString = GetTextData("Data/BuffData");
            List<BuffData> buffDatas = JsonConvert.DeserializeObject<List<BuffData>>(jsonString);
            buffDatas.ForEach(data =>
            {
                _buffDataCache.Add(data.Id, data);
            });
        }

        /// <summary>
        /// Keyed by the Vocabulary value itself, so each Vocabulary may appear once in the JSON.
        /// </summary>
        private void LoadVocabularyDatas()
        {
            _vocabularyCache = new Dictionary<Vocabulary, VocabularyData>();
            string jsonString = GetTextData("Data/VocabularyData");
            List<VocabularyData> dataList = JsonConvert.DeserializeObject<List<VocabularyData>>(jsonString);
            dataList.ForEach(data => {
                _vocabularyCache.Add(data.Vocabulary, data);
            });
        }

        /// <summary>
        /// Equipment pools come from JSON and are keyed by pool Id; monsters and
        /// CheckDataParameters refer to pools by these ids.
        /// </summary>
        private void LoadEquipmentPoolDatas()
        {
            _equipmentPoolCache = new Dictionary<int, LevelItemPoolData>();
            string jsonString = GetTextData("Data/EquipmentPoolData");
            List<LevelItemPoolData> equipmentDatas = JsonConvert.DeserializeObject<List<LevelItemPoolData>>(jsonString);
            equipmentDatas.ForEach(data =>
            {
                _equipmentPoolCache.Add(data.Id, data);
            });
        }

        private void LoadPropPoolDatas()
        {
            _propPoolCache = new Dictionary<int, BaseItemPoolData>();
            string jsonString = GetTextData("Data/PropPoolData");
            List<BaseItemPoolData> propPoolDatas = JsonConvert.DeserializeObject<List<BaseItemPoolData>>(jsonString);
            propPoolDatas.ForEach(data =>
            {
                _propPoolCache.Add(data.Id, data);
            });
        }

        /// <summary>
        /// Reward pools come from JSON and are keyed by pool Id, in a newly created dictionary.
        /// </summary>
        private void LoadRewardPoolDatas()
        {
            RewardPoolCache = new Dictionary<int, ItemWeightPoolData>();
            string jsonString = GetTextData("Data/RewardPoolData");
            List<ItemWeightPoolData> rewardPoolDatas = JsonConvert.DeserializeObject<List<ItemWeightPoolData>>(jsonString);
            rewardPoolDatas.ForEach(data =>
            {
                RewardPoolCache.Add(data.Id, data);
            });
        }

        /// <summary>
        /// Class data must be loaded before the image pass, which writes onto the cached ClassData
        /// objects.
        /// </summary>
        private void LoadClassDatas()
        {
            LoadDataContainer<ClassData, ClassDataContainer>(_classCache, "Data/ClassDataContainer", data => data.Id);
            LoadCustomClassImage();
        }

        /// <summary>
        /// Only runs when StreamingAssets/Class exists, and uses the same name matching and static
        /// caching as the monster images.
        /// </summary>
        private void LoadCustomClassImage()
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(Application.streamingAssetsPath + "/Class");
            if (directoryInfo.Exists)
            {
                FileInfo[] fileInfos = directoryInfo.GetFiles();
                List<FileInfo> imageFile = FilterImageFile(fileInfos);
                // The loop index is used as the class key, so this assumes class ids run from 0 to
                // Count - 1 with no gaps; the index 3 looks for "Class3".
                for (int i = 0; i < _classCache.Count; i++)
                {
                    string imageName = "Class" + i;
                    if (CustomClassImages.ContainsKey(imageName))
                    {
                        _classCache[i].Image = CustomClassImages[imageName];
                    }
                    else
                    {
                        var info = imageFile.FirstOrDefault(image => image.Name.Split('.')[0] == imageName);
                        if (info == null) continue;
                        Texture2D texture = LoadCustomImage(info);
                        CustomClassImages.Add(imageName, texture);
                        _classCache[i].Image = texture;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps files whose text after the last dot is png or jpg in any letter case; other
        /// extensions, jpeg among them, are left out.
        /// </summary>
        private List<FileInfo> FilterImageFile(FileInfo[] fileInfos)
        {
            return fileInfos.Where(file =>
            {
                string[] names = file.Name.Split('.');
                // For "Boss.v2.PNG" this takes "PNG" and lowers it to "png".
                string fileNameExtension = names[names.Length - 1].ToLower();
                return (fileNameExtension == "png") || (fileNameExtension == "jpg");
            }).ToList();
        }

        /// <summary>
        /// Reads the whole file into memory and decodes it with Texture2D.LoadImage, which resizes
        /// the texture to the image's own size.
        /// </summary>
        private Texture2D LoadCustomImage(FileInfo fileInfo)
        {
            var fs = new FileStream(fileInfo.FullName, FileMode.Open);
            var imageFileData = new byte[fs.Length];

            fs.Read(imageFileData, 0, imageFileData.Length);
            fs.Close();

            // The 2x2 size is only an initial size; LoadImage replaces it on a successful decode.
            Texture2D tex = new Texture2D(2, 2);
            bool isLoadImage = tex.LoadImage(imageFileData);
            tex.Apply();
            // A file that exists but cannot be decoded logs a message and returns null.
            if (isLoadImage)
            {
                // The texture is named after the file name up to its first dot, the same part used
                // for matching.
                tex.name = fileInfo.Name.Split('.')[0];
                return tex;
            }
            else
            {
                Debug.Log("Texture存在但生成Texture失败");
                return null;
            }

        }

        /// <summary>
        /// Battle learn data is keyed by MonsterId, so each monster may have one entry.
        /// </summary>
        private void LoadBattleLearnDatas()
        {
            LoadDataContainer<BattleLearnData, BattleLearnDataContainer>(_battleLearnDataCache, "Data/BattleLearnDataContainer", data => data.MonsterId);
        }

        /// <summary>
        /// Loads a ScriptableObject container of T1 records and keys each record with func; a
        /// duplicate key makes Add throw partway through.
        /// </summary>
        private void LoadDataContainer<T1, T2>(Dictionary<int, T1> cache, string assetPath, Func<T1, int> func) where T2 : BaseDataContainer<T1>
        {
            // Clearing instead of replacing keeps the same dictionary instance, which the
            // read-only properties expose.
            cache.Clear();
            T2 container = Resources.Load<T2>(assetPath);
            container.Contents.ForEach(data => {
                cache.Add(func(data), data);
            });
        }

        /// <summary>
        /// JSON counterpart of LoadDataContainer: deserializes a list of T2 with Json.NET and keys
        /// each entry with func after clearing the given cache in place.
        /// </summary>
        private void LoadJsonDatas<T2>(Dictionary<int, T2> cache, string jsonPath, Func<T2, int> func)
        {
            cache.Clear();
            string jsonString = GetTextData(jsonPath);
            List<T2> datas = JsonConvert.DeserializeObject<List<T2>>(jsonString);
            datas.ForEach(data =>
            {
                cache.Add(func(data), data);
            });
        }

        /// <summary>
        /// Adds an Odin Inspector button that validates data by building every monster and
        /// equipment entry and checking the pool and reward references. It reads the caches, so
        /// LoadData must have run first.
        /// </summary>
        [Button("Check Data")]
        private void CheckDataParameters()
        {
            CheckMonsterDataParameters("Data/EasyMonsterDataContainer");
            CheckMonsterDataParameters("Data/EndlessMonsterDataContainer");
            foreach (var equip in _equipmentDataCache.Values)
            {
                // Each cast rolls a fresh random seed, which is enough to surface errors in
                // building the entity.
                CastToEquipmentEntity(equip);
            }
            foreach(var poolData in EquipmentPoolCache.Values)
            {
                // Reports every pool entry whose (id, level) key has no equipment data, naming
                // both the pool and the equipment id.
                poolData.Pool.Where(equip => !EquipmentDataCache.ContainsKey(equip.GetIdLevel())).ForEach(equip =>
                {
                    Debug.LogError(string.Format("Equip Pool {0}, Equip {1} can not find", poolData.Id, equip.Id));
                });
            }
            foreach(var poolData in PropPoolCache.Values)
            {
                poolData.Pool.Where(prop => !_itemDataCache.ContainsKey(prop.Id)).ForEach(prop =>
                {
                    Debug.LogError(string.Format("Prop Pool {0}, Prop {1} can not find", poolData.Id, prop.Id));
                });
            }
            foreach(var poolData in RewardPoolCache.Values)
            {
                poolData.Pool.Where(reward => !RewardDataCache.ContainsKey(reward.Id)).ForEach(reward =>
                {
                    Debug.LogError(string.Format("Reward Pool {0}, Reward {1} can not find", poolData.Id, reward.Id));
                });
            }
            foreach(var rewardData in RewardDataCache.Values)
            {
                rewardData.Buffs.Where(buff => !BuffDataCache.ContainsKey(buff.Id)).ForEach(buff =>
                {
                    Debug.LogError(string.Format("Reward {0}, buff {1} can not find", rewardData.Id, buff.Id));
                });
            }
        }
        /// <summary>
        /// Builds each monster at additionalLevel 1 so its formulas and references are checked;
        /// whether scaling applies still depends on the current mode, not on which container is
        /// being checked.
        /// </summary>
        private void CheckMonsterDataParameters(string dataContainer)
        {
            List<MonsterData> monsterDatas = Resources.Load<MonsterDataContainer>(dataContainer).Contents;
            foreach (var monsterData in monsterDatas)
            {
                ToMonsterState(monsterData, 1);
            }
        }

        /// <summary>
        /// Reads the monster's Type through the linear GetMonsterData lookup; IsElite and IsNormal
        /// below work the same way.
        /// </summary>
        public bool IsBoss(int id)
        {
            MonsterData data = GetMonsterData(id);
            return data.Type == MonsterType.Boss;
        }

        public bool IsElite(int id) {
            MonsterData data = GetMonsterData(id);
            return data.Type == MonsterType.Elite;
        }


        public bool IsNormal(int id) {
            MonsterData data = GetMonsterData(id);
            return data.Type == MonsterType.Normal;
        }
    }
}
