/*
 * Holds one scene's tunable map, tip, sound and debug settings, and exposes the Player, its
 * PlayerUI, its MovingCamera, the Mission and the Curse found in Awake through a static Get
 * instance. Other code reaches these settings and references through GameDef.Get. Odin inspector
 * buttons change player state, add items, equipment or missions, or open windows through managers
 * from GameManagerEntry. Boss choice is cached in CBossId, so repeated queries on the same level
 * agree. The static NativeAllUI resets shared blackboard values and closes every window. Heritage
 * records the equipment, pack contents and a level, and EndlessParam groups the endless-mode
 * upgrade numbers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Playables;
using DG.Tweening;
using Sirenix.OdinInspector;
using NodeCanvas.Framework;

using RensaNix.SyreTia.Procedure;
using RensaNix.SyreTia.Procedure.Main;
using RensaNix.SyreTia.GameFramework;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Map {
    /// <summary>
    /// Public fields here are serialized by Unity, so values saved in the scene or prefab override
    /// these initializers. Only the fields marked NonSerialized are guaranteed to start from the
    /// values written in code.
    /// </summary>
    public class GameDef : MonoBehaviour {
        // 地图 - 非无尽模式 -最大层数
        [FoldoutGroup("地图 - 非无尽模式 -最大层数")]
        public int MaxLevel = 4;
        // 地图 - 无尽模式 -最大层数
        [FoldoutGroup("地图 - 无尽模式 -最大层数")]
        public int MaxLevelInEndless = 5;
        // 地图 - 移动 - 移动步数 * this = 饥饿消耗
        [FoldoutGroup("地图 - 移动 - 移动步数 * this = 饥饿消耗")]
        public float MovingStarveRatio = 0.5f;
        // 地图 - 移动 - 能够丢出的最大步数
        [FoldoutGroup("地图 - 移动 - 能够丢出的最大步数")]
        public int DiceMaxNum = 7;
        // 地图 - 时间 - 初始时间
        [FoldoutGroup("地图 - 时间 - 初始时间")]
        public int InitTime = 11;
        // 地图 - 时间 - 度过一天要用的时间
        [FoldoutGroup("地图 - 时间 - 度过一天要用的时间")]
        public int OneDay = 24;
        // 地图 - 饥饿 - 初始饥饿值
        [FoldoutGroup("地图 - 饥饿 - 初始饥饿值")]
        public int InitStarve = 30;
        // 地图 - 血量饥饿 - 移动前低于这个比率说一句话
        [FoldoutGroup("地图 - 血量饥饿 - 移动前低于这个比率说一句话")]
        public float SayLowerThenThisRatio = 0.3f;
        // 地图 - 显示 - 显示在左上角的永久属性个数
        [FoldoutGroup("地图 - 显示 - 显示在左上角的永久属性个数")]
        public int MaxForever = 3;
        // 地图 - 云彩 - 使用材质
        [FoldoutGroup("地图 - 云彩 - 使用材质")]
        public Material MaterialFollow;
        // 地图 - Debug
        [FoldoutGroup("地图 - Debug")]
        public bool IsStarve = true;
        // 地图 - Debug
        [FoldoutGroup("地图 - Debug")]
        public bool IsSetStep = false;
        // 地图 - Debug
        [FoldoutGroup("地图 - Debug")]
        public int SetStepByHand = 6;
        // 地图 - Debug
        [FoldoutGroup("地图 - Debug")]
        public bool IsAvoidBattle = false;

        // 手机 - Tip - 物品栏 - Tip的相对屏幕中间偏移位置
        [FoldoutGroup("手机 - Tip - 物品栏 - Tip的相对屏幕中间偏移位置")]
        public Vector3 ItemTipPos = new Vector3(0f, 0f, 0f);
        // 手机 - Tip - 装备栏 - Tip的相对屏幕中间偏移位置
        [FoldoutGroup("手机 - Tip - 装备栏 - Tip的相对屏幕中间偏移位置")]
        public Vector3 EquipTipPos = new Vector3(0f, 0f, 0f);
        // 手机 - Tip - 地图上其他图标(金币，进度条，等等) - Tip的相对屏幕中间偏移位置
        [FoldoutGroup("手机 - Tip - 地图上其他图标(金币，进度条，等等) - Tip的相对屏幕中间偏移位置")]
        public Vector3 MapTipPos = new Vector3(0f, 0f, 0f);
        // 手机 - Tip - 商店里物品的普通tip(非详细内容tip) - 相对于屏幕中间的偏移位置
        [FoldoutGroup("手机 - Tip - 商店里物品的普通tip(非详细内容tip) - 相对于屏幕中间的偏移位置")]
        public Vector3 ShopItemTipPos = new Vector3(0f, 0f, 0f);
        // 手机 - Tip - 商店里装备的普通tip(非详细内容tip) - 相对于屏幕中间的偏移位置
        [FoldoutGroup("手机 - Tip - 商店里装备的普通tip(非详细内容tip) - 相对于屏幕中间的偏移位置")]
        public Vector3 ShopEquipTipPos = new Vector3(0f, 0f, 0f);
        // 手机 - Tip - build界面装备- Tip的相对屏幕中间偏移位置
        [FoldoutGroup("手机 - Tip - build界面装备- Tip的相对屏幕中间偏移位置")]
        public Vector3 BuildEquipTipPos = new Vector3(0f, 0f, 0f);
        // 手机 - Tip - 角色信息tip - tip的相对位移
        [FoldoutGroup("手机 - Tip - 角色信息tip - tip的相对位移")]
        public Vector3 RoleInfoTipPos = new Vector3(0f, 0f, 0f);

        // 手机 - Tip - 普通Tip - 左边技能位置
        [FoldoutGroup("手机 - Tip - 普通Tip - 左边技能位置")]
        public Vector3 NormalTipAbiPos = new Vector3(-327f, -288f, 0f);
        // 手机 - Tip - 详细Tip - 左边技能位置
        [FoldoutGroup("手机 - Tip - 详细Tip - 左边技能位置")]
        public Vector3 DetailTipAbiLeftPos = new Vector3(-890f, -77f, 0f);
        // 手机 - Tip - 详细Tip - 右边技能位置
        [FoldoutGroup("手机 - Tip - 详细Tip - 右边技能位置")]
        public Vector3 DetailTipAbiRightPos = new Vector3(760f, -77f, 0f);
        // 手机 - Tip - build界面 - Select二选一ui偏移位置
        [FoldoutGroup("手机 - Tip - build界面 - Select二选一ui偏移位置")]
        public Vector3 BuildSelectPos = new Vector3(0f, 0f, 0f);
        // 手机 - Tip - 非build界面 - Select二选一ui偏移位置
        [FoldoutGroup("手机 - Tip - 非build界面 - Select二选一ui偏移位置")]
        public Vector3 BuildNotSelectPos = new Vector3(0f, 0f, 0f);
        // 手机 - Tip - build界面 - 技能描述位置
        [FoldoutGroup("手机 - Tip - build界面 - 技能描述位置")]
        public Vector3 BuiidAbiDescPos = new Vector3(0f, 0f, 0f);

        // 保存 - Tip - 使用图标
        [FoldoutGroup("保存 - Tip - 使用图标")]
        public Sprite SaveIcon;
        // 地图 - Tip - 位置
        [FoldoutGroup("地图 - Tip - 位置")]
        public Vector3 PosEquipbarRight = new Vector3(14.5f, 1f, 0f);
        // 地图 - Tip - 位置
        [FoldoutGroup("地图 - Tip - 位置")]
        public Vector3 PosEquipbarLeft = new Vector3(13.5f, 1f, 0f);
        // 地图 - Tip - 位置
        [FoldoutGroup("地图 - Tip - 位置")]
        public Vector3 PosOther = new Vector3(-11.5f, -15f, 0f);
        // 地图 - Tip - 位置
        [FoldoutGroup("地图 - Tip - 位置")]
        public Vector3 PosPack = new Vector3(15.5f, 5f, 0f);
        // 地图 - Tip - 位置
        [FoldoutGroup("地图 - Tip - 位置")]
        public Vector3 PosPackBT = new Vector3(11f, 5.5f, 0f);

        // 所有 - 声音
        [FoldoutGroup("所有 - 声音")]
        public string Fly_AudioStart;
        // 所有 - 声音
        [FoldoutGroup("所有 - 声音")]
        public string Fly_AudioEnd;
        // 所有 - 声音
        [FoldoutGroup("所有 - 声音")]
        public string Fly_CoinAudioEnd;
        // 所有 - 声音
        [FoldoutGroup("所有 - 声音")]
        public string High_AudioStart;

        // UI - 宝箱 - 打开一个宝箱
        [FoldoutGroup("UI - 宝箱 - 打开一个宝箱")]
        public int[] ItemInTreasure = new int[] { 10010, -1, 2012, 2013 };
        // UI - 物品 - 直接添加物品
        [FoldoutGroup("UI - 物品 - 直接添加物品")]
        public int[] ItemWaitForAdd = new int[] { 1001, 7 };
        // UI - 装备 - 直接添加装备
        [FoldoutGroup("UI - 装备 - 直接添加装备")]
        public int[] EquipWaitForAdd = new int[] { 1001, 1002, 1003, 2001, 2002, 2003 };
        // UI - 战斗 - 直接遭遇怪物
        [FoldoutGroup("UI - 战斗 - 直接遭遇怪物")]
        public int SetABattleId = 1;
        // UI - 随机事件 - 打开随机事件
        [FoldoutGroup("UI - 随机事件 - 打开随机事件")]
        public int RandomEvtId = 0;
        // UI - 必然事件 - 打开必然事件
        [FoldoutGroup("UI - 必然事件 - 打开必然事件")]
        public int MainEvtId = 0;
        // 任务 - 直接添加任务
        [FoldoutGroup("任务 - 直接添加任务")]
        public int MissionId = 0;
        // 无尽模式 - 升级参数
        [FoldoutGroup("无尽模式 - 升级参数")]
        public EndlessParam EndlessParamIns = new EndlessParam();
        // 宝箱 - 掉落 - 金币范围
        [FoldoutGroup("宝箱 - 掉落 - 金币范围")]
        public int[] TreasureCoins = new int[] { 1, 3 };
        // 宝箱 - 宝箱怪 - 触发概率
        [FoldoutGroup("宝箱 - 宝箱怪 - 触发概率")]
        public int TreasureMonster = 10;

        /// <summary>
        /// NonSerialized fields are neither shown nor saved by Unity, so each run starts them from
        /// their initializers; ContinueMonsters therefore starts as null, not as an empty list.
        /// </summary>
        [NonSerialized]
        // 连续战斗，防一逃避
        public List<int> ContinueMonsters = null;
        [NonSerialized]
        public int TreasureCounter = 0;
        [NonSerialized]
        public int BattleCounter = 0;

        [NonSerialized]
        // 传家宝
        public Heritage HeritageIns;
        /// <summary>
        /// The setter of LevelLearnState below accepts any int, so the three meanings listed here
        /// are not enforced anywhere in this class.
        /// </summary>
        [NonSerialized]
        // -1是新手引导，0是死亡界面，1是开始战斗界面
        private int _levelLearnState = -1;
        [NonSerialized]
        // 死亡次数
        public int DeadTimes = 0;
        /// <summary>
        /// Boss id last picked by CreateBossIndex. GetBossIndex keeps returning it while it is
        /// still in the current level's boss list.
        /// </summary>
        [NonSerialized]
        public int CBossId = 0;

        // 在onDestory中取消退出游戏的选择
        [NonSerialized]
        public bool IsEnableKillMe = false;

        /// <summary>
        /// Base UV offset for the cloud material. Awake replaces this zero value with (25, 25)
        /// before SetMaterialFollow can use it.
        /// </summary>
        private Vector2 _offset = new Vector2();
        private PlayerUI _playerUI;
        private Player _player;
        private MovingCamera _camera;
        private Mission _mission;
        private Curse _curse;
        /// <summary>
        /// Set in Awake, so it is null until the first GameDef wakes; if several exist, the one
        /// that woke last wins.
        /// </summary>
        public static GameDef Get { get; private set; }

        public Player Player {
            get { return _player; }
        }
        public PlayerUI PlayerUI {
            get { return _playerUI; }
        }
        public MovingCamera Camera {
            get { return _camera; }
        }
        public Mission MissionIns {
            get { return _mission; }
        }

        public Curse CurseIns {
            get { return _curse; }
        }
        /// <summary>
        /// The order matters: _playerUI and _camera are looked up from _player, so the child
        /// "Player" must exist and carry a Player, and it needs a child "MovingCamera". If either
        /// is missing, Find returns null and Awake throws. Mission and Curse must sit on this same
        /// GameObject, or the accessors return null.
        /// </summary>
        void Awake() {
            Get = this;
            _player = transform.Find("Player").GetComponent<Player>();
            _mission = GetComponent<Mission>();
            _curse = GetComponent<Curse>();
            _playerUI = _player.GetComponent<PlayerUI>();
            _camera = _player.transform.Find("MovingCamera").GetComponent<MovingCamera>();
            _offset = new Vector2(25f, 25f);

            // Reset on every Awake, so a serialized or previous true value never carries into a
            // new scene instance.
            IsEnableKillMe = false;
        }

        [FoldoutGroup("成就 - 打败个怪物")]
        public void FeatAMonster() {
            SingletonBehaviour<SyreTia.GameFramework.LoadSave.LoadSave>.Instance.Unlock.AddMonster(-1);
        }

        [FoldoutGroup("地图 - Debug")]
        [Button("加100金币")]
        public void AddCoin() {
            _player.Money += 100;
        }

        [FoldoutGroup("地图 - Debug")]
        [Button("-1金币")]
        public void MinusCoin() {
            _player.Money -= 1;
        }

        [FoldoutGroup("地图 - Debug")]
        [Button("加满血")]
        public void AddMaxHp() {
            _player.AddToMaxHp();
        }

        [FoldoutGroup("地图 - Debug")]
        [Button("-1血")]
        public void MinusHp() {
            _player.UpdateHp(-1);
        }

        [FoldoutGroup("地图 - Debug")]
        [Button("加满体力")]
        public void AddMaxStarve() {
            _player.AddToMaxStarve();
        }

        [FoldoutGroup("地图 - Debug")]
        [Button("扣光体力")]
        public void AddMinStarve() {
            // Subtracts a fixed 100 instead of the current value. It empties the bar only when
            // Starve is at most 100, unless Player limits the value itself.
            _player.Starve -= 100f;
        }

        [FoldoutGroup("地图 - Debug")]
        [Button("通过最后关")]
        public void Pass2() {
            _player.PassForce(true);
        }

        [FoldoutGroup("地图 - Debug")]
        [Button("通过当前关")]
        public void Pass() {
            _player.PassForce(false);
        }

        [FoldoutGroup("地图 - Debug")]
        [Button("当前任务完成+1")]
        public void MissionPlus() {
            // Assumes a mission is active; with no CurrentMission this throws.
            _mission.CurrentMission.Counter += 1;
        }

        /// <summary>
        /// Moves the cloud texture against the given position, scaled by the material's own _sc
        /// value. Example: offset (25, 25), _sc 0.1 and pos (10, 20) give _U = 25 - 1 = 24 and _V =
        /// 25 - 2 = 23. Because this edits the shared Material, every renderer using it shifts
        /// together.
        /// </summary>
        public void SetMaterialFollow(Vector3 pos) {
            float sc = MaterialFollow.GetFloat("_sc");
            MaterialFollow.SetFloat("_U", _offset.x - pos.x * sc);
            MaterialFollow.SetFloat("_V", _offset.y - pos.y * sc);
        }

        [FoldoutGroup("UI - 宝箱 - 打开一个宝箱")]
        [Button("打开一个宝箱")]
        public void DebugATreasure() {
            ShowItemUIManager itemUIManager = GameManagerEntry.GetManager<ShowItemUIManager>();
            // Fills the item window with the configured ItemInTreasure list first. Opening the
            // window afterwards means it shows these entries.
            itemUIManager.SetCurrentItems(ItemInTreasure, 10, false, false, false);
            itemUIManager.SetWindowActive(null);
        }

        [FoldoutGroup("UI - 商店 - 打开商店")]
        [Button("打开商店")]
        public void DebugShop() {
            ShopUIManager shopUIManager = GameManagerEntry.GetManager<ShopUIManager>();
            shopUIManager.SetWindowActive(null);
        }

        [FoldoutGroup("UI - 随机事件 - 打开随机事件")]
        [Button("打开随机事件窗口")]
        public void DebugRandomEvt() {
            MainEventUIManager mainEvtUiManager = GameManagerEntry.GetManager<MainEventUIManager>();
            // The same window serves both event kinds. False here and true in DebugMainEvt choose
            // between them, with the id taken from RandomEvtId or MainEvtId.
            mainEvtUiManager.SetWindowActive(null, RandomEvtId, false);
        }

        [FoldoutGroup("UI - 必然事件 - 打开必然事件")]
        [Button("打开必然事件窗口")]
        public void DebugMainEvt() {
            MainEventUIManager mainEvtUiManager = GameManagerEntry.GetManager<MainEventUIManager>();
            mainEvtUiManager.SetWindowActive(null, MainEvtId, true);
        }

        [FoldoutGroup("UI - 通关页面 - 打开通关页面")]
        [Button("打开通关页面")]
        public void DebugActive() {
            PassInfoUIManager passInfoUIManager = GameManagerEntry.GetManager<PassInfoUIManager>();
            passInfoUIManager.SetWindowActive(null);
        }
        
        [FoldoutGroup("UI - 物品 - 直接添加物品")]
        [Button("点击添加物品")]
        void AddDefaultItem() {
            DataManager dataManager = GameManagerEntry.GetManager<DataManager>();
            PackListUIManager packListUiManager = GameManagerEntry.GetManager<PackListUIManager>();
            // Each id is looked up and placed in the first free pack slot. If no slot is returned,
            // that item is skipped silently. A missing id makes itemData null, and reading its
            // Type then throws.
            for (int i = 0; i < ItemWaitForAdd.Length; i++) {
                int id = ItemWaitForAdd[i];
                var itemData = dataManager.GetItemData(id);
                DragItem dgItem = null;
                // 如果是战斗技能类型，需要返回同id的
                if (itemData.Type == ItemType.Battle) {
                    // Battle-type items ask for a slot by their own id, so the pack can match
                    // items with the same id, as the note above says; other items take any free
                    // slot.
                    dgItem = packListUiManager.GetFirstNullItemBattle(itemData.Id);
                } else {
                    dgItem = packListUiManager.GetFirstNullItem(itemData.Id);
                }
                if (dgItem != null) {
                    dgItem.SetItem(itemData);
                }
            }
        }
       
        [FoldoutGroup("UI - 装备 - 直接添加装备")]
        [Button("点击添加装备")]
        void AddDefaultEquip() {
            EquipBarUIManager equipBarUIManager = GameManagerEntry.GetManager<EquipBarUIManager>();
            for (int i = 0; i < EquipWaitForAdd.Length; i++) {
                // The array index is used as the equipment slot, so the six default ids fill slots
                // 0 to 5; a longer array needs that many slots on the bar.
                equipBarUIManager.LoadEquip(i, EquipWaitForAdd[i]);
            }
        }

        [FoldoutGroup("UI - 装备 - 强行添加新解锁装备")]
        [Button("点击添加装备")]
        void AddNewUnlockEquips() {
            DataManager dataManager = GameManagerEntry.GetManager<DataManager>();
            foreach(int equipId in EquipWaitForAdd) {
                // Each configured id is turned into an equipment entity through DataManager and
                // registered as unlocked on the player, whatever the save data holds.
                _player.AddUnlockEquip(dataManager.GetEquipmentEntity(equipId, 0));
            }
        }

        [FoldoutGroup("UI - 战斗 - 直接遭遇怪物")]
        [Button("直接遭遇一个怪物")]
        public void GetABattle() {
            DataManager dataManager = GameManagerEntry.GetManager<DataManager>();
            // Event data 0 is the template for a battle here. Its Clone is placed on the current
            // board node, and then the monster id and the negated Utils.SplitNum are written into
            // the first two otherParams, which must therefore hold at least two entries.
            Data.Event.EventData battleEvent = dataManager.GetEventData(0);
            TreeNode node = BoardManager.GetCurrentNode();
            node.nodeEvent = battleEvent.Clone();
            node.nodeEvent.otherParams[0] = SetABattleId;
            node.nodeEvent.otherParams[1] = -Utils.SplitNum;

            // Sent only after the node's event is prepared, so whatever handles "ShowItemDirect"
            // sees the forced battle.
            _player.SendIdleEvent("ShowItemDirect");
        }
        
        [FoldoutGroup("存档 - 装备 - 解锁所有装备")]
        [Button("解锁所有装备")]
        void UnlockAllEquip() {
            SingletonBehaviour<SyreTia.GameFramework.LoadSave.LoadSave>.Instance.Unlock.UnlockAllEquip();
        }

        [FoldoutGroup("任务 - 直接添加任务")]
        [Button("直接添加任务")]
        void SetMission() {
            _mission.SetCurrentMission(MissionId);
        }

        public void InitHeritageIns(bool pass) {
            HeritageIns = Heritage.InitHeritage(pass);
        }

        public int LevelLearnState {
            get {
                return _levelLearnState;
            }
            set {
                _levelLearnState = value;
            }
        }

        public int CreateBossIndex() {
            BoardManager boardManager = GameManagerEntry.GetManager<BoardManager>();
            var levelData = boardManager.LevelData;
            // Picks one entry of the current level's Bosses array and stores it, so later
            // GetBossIndex calls return the same boss.
            CBossId = levelData.Bosses[ZzRandom.Range(0, levelData.Bosses.Length)];
            Debug.Log(String.Format("#Player# create bossId: {0}", CBossId));
            return CBossId;
        }

        /// <summary>
        /// Returns the cached boss while it belongs to the current level and rolls a new one
        /// otherwise. Example: Bosses {3, 7} and CBossId 0 means 0 is not found, so a boss is
        /// rolled and cached; after a level change to {9}, the cached id is rolled again. If 0 is
        /// itself a listed boss, the initial value is returned without rolling.
        /// </summary>
        public int GetBossIndex() {
            BoardManager boardManager = GameManagerEntry.GetManager<BoardManager>();
            var levelData = boardManager.LevelData;
            var allBosses = new List<int>(levelData.Bosses);
            if (allBosses.Contains(CBossId)) {
                return CBossId;
            } else {
                return CreateBossIndex();
            }
        }

        /// <summary>
        /// 初始化界面栈用到的UI
        /// 主要保证界面栈清理时调用的所有close可以起到作用
        /// 界面栈会清除所有瞬时的界面，主要为Build,Battle等
        /// 而DialogUI,ItemTipUi,ItemShowUI等不会清除
        /// </summary>
        public static void NativeAllUI() {
            MainProcedureManager mainProcedureManager = GameManagerEntry.GetManager<MainProcedureManager>(); // 存放全局变量，黑板
            IBlackboard blackboard = mainProcedureManager.ProcedureOwner.blackboard;

            // These blackboard keys are shared global state for the main procedure, and they are
            // returned to their start values before any window is touched.
            blackboard.SetValue("mySpriteListEnum", SpriteListEnum.EndCell);
            blackboard.SetValue("BeforeMoving", 0);
            blackboard.SetValue("VisitedBoss", false);
            blackboard.SetValue("MoveOrStop", false);
            blackboard.SetValue("MovingDie", false);

            MovingUIManager movingUIManager = GameManagerEntry.GetManager<MovingUIManager>();
            // The moving UI is switched off first and on again at the very end, so it finishes
            // active, and any OnDisable/OnEnable it has run around the full reset.
            movingUIManager.gameObject.SetActive(false);

            BuildUpUIManager buildUpUiManager = GameManagerEntry.GetManager<BuildUpUIManager>();
            // Some managers are reset through their own SetWindowNative or SetWindowNativeOnly
            // calls instead of plain deactivation. DialogUI, ItemTipUI and others are simply
            // switched off here.
            buildUpUiManager.SetWindowNative();

            ItemTipUIManager itemTipUiManager = GameManagerEntry.GetManager<ItemTipUIManager>();
            itemTipUiManager.gameObject.SetActive(false);
            
            ShowItemUIManager showItemUiManager = GameManagerEntry.GetManager<ShowItemUIManager>();
            showItemUiManager.SetWindowNativeOnly();
            DialogUIManager dialogUiManager = GameManagerEntry.GetManager<DialogUIManager>();
            dialogUiManager.gameObject.SetActive(false);

            DeadInfoUIManager deadInfoUiManager = GameManagerEntry.GetManager<DeadInfoUIManager>();
            deadInfoUiManager.gameObject.SetActive(false);

            FaithUIManager faithUiManager = GameManagerEntry.GetManager<FaithUIManager>();
            faithUiManager.gameObject.SetActive(false);

            MainEventUIManager mainEvtUiManager = GameManagerEntry.GetManager<MainEventUIManager>();
            mainEvtUiManager.gameObject.SetActive(false);

            ShopUIManager shopUiManager = GameManagerEntry.GetManager<ShopUIManager>();
            shopUiManager.gameObject.SetActive(false);

            RoleInfoUIManager roleInfoUiManager = GameManagerEntry.GetManager<RoleInfoUIManager>();
            roleInfoUiManager.gameObject.SetActive(false);

            RewardMapUIManager rewardMapUiManager = GameManagerEntry.GetManager<RewardMapUIManager>();
            rewardMapUiManager.gameObject.SetActive(false);
            
            LearnUIManager learnUiManager = GameManagerEntry.GetManager<LearnUIManager>();
            learnUiManager.gameObject.SetActive(false);

            TabUIManager tabUiManager = GameManagerEntry.GetManager<TabUIManager>();
            tabUiManager.gameObject.SetActive(false);

            PassInfoUIManager passInfoUiManager = GameManagerEntry.GetManager<PassInfoUIManager>();
            passInfoUiManager.SetWindowNative();
            CurseSelectUI curseSelectUi = GameManagerEntry.GetManager<CurseSelectUI>();
            curseSelectUi.gameObject.SetActive(false);

            BattleManager battleManager = GameManagerEntry.GetManager<BattleManager>();
            // Battle state is closed through BattleManager rather than by hiding a GameObject.
            battleManager.DeactivateBattle();

            movingUIManager.gameObject.SetActive(true);
        }
        #region Static Method
        /// <summary>
        /// Converts the viewport centre at the camera's near plane to world space, then adds the
        /// canvas plane distance along world z. This matches the canvas plane only when the camera
        /// looks along +z.
        /// </summary>
        public static Vector3 SetScreenCenter(Canvas canvas) {
            return canvas.worldCamera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, canvas.worldCamera.nearClipPlane)) + new Vector3(0f, 0f, canvas.planeDistance);
        }
        public static Vector3 SetScreenPos(Canvas canvas, Vector3 vec3) {
            Debug.Log(String.Format("#GameDef# width: {0} height: {1}", Screen.currentResolution.width, Screen.currentResolution.height));
            Debug.Log(String.Format("#GameDef# width: {0} height: {1}", Screen.width, Screen.height));
            int width = (Screen.currentResolution.width) / 1920;
            int height = (Screen.currentResolution.height) / 1080;
            Debug.Log(String.Format("#GameDef# width: {0} height: {1}", width, height));
            // vec3.x and vec3.y are viewport coordinates, where 0 to 1 spans the screen, and
            // vec3.z is extra depth beyond the canvas plane. Example: (0.5, 0.5, 2) gives the
            // SetScreenCenter point pushed 2 further along z.
            return canvas.worldCamera.ViewportToWorldPoint(new Vector3(vec3.x, vec3.y, canvas.worldCamera.nearClipPlane)) + new Vector3(0f, 0f, canvas.planeDistance + vec3.z);
        }
        #endregion
    }

    [Serializable]
    public class Heritage {
        /// <summary>
        /// Equipment and pack contents recorded from a finished or failed run, plus the level
        /// reached.
        /// </summary>
        public List<int> Equips;
        public List<int> Props;
        public int Level;

        /// <summary>
        /// The lists are stored by reference, so later changes to the lists passed in also change
        /// this Heritage.
        /// </summary>
        public Heritage(List<int> equips, List<int> props, int level) {
            Equips = equips;
            Props = props;
            Level = level;
        }
        
        public static Heritage InitHeritage(bool pass) {
            EquipBarUIManager equipBarUiManager = GameManagerEntry.GetManager<EquipBarUIManager>();
            PackListUIManager packListUiManager = GameManagerEntry.GetManager<PackListUIManager>();
            var player = GameDef.Get.Player;
            // 若不是无尽模式则为null
            if (SingletonBehaviour<SyreTia.GameFramework.LoadSave.LoadSave>.Instance.Unlock.Cmode != (int)Mode.Hard) {
                Debug.Log(String.Format("#EndlessMode# 保存遗产 pass: {0} level: {1}" , pass, player.Level));
                if (pass) {
                    return new Heritage(equipBarUiManager.GetAllFormatEquips(), packListUiManager.Save(), 0);
                } else {
                    return new Heritage(equipBarUiManager.GetAllFormatEquips(), packListUiManager.Save(), player.Level);
                }
            } else {
                return null;
            }
        }
    }

    [Serializable]
    public class EndlessParam {
        public int HpUp = 5;
        public int AttackUp = 1;
        public int ArmorUpP = 3;
        public int CritUpP = 4;
        public int LevelUnlock = 5;
        public int[] HpUnlockAb = new int[] { 15 };
        public int[] AttackUnlockAb = new int[] { 25 };
        public int[] ArmorUnlockAb = new int[] { 15 };
        public int[] CritUnlockAb = new int[]{ 5 };
    }
}
