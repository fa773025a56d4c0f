using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Equip;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Map;

namespace RensaNix.SyreTia.GameFramework.LoadSave
{
    /// <summary>
    /// 存档管理器. The run snapshot (SaveData) is one JSON file under persistentDataPath, written
    /// whole by every save; the unlock information (Unlock) lives in memory for the whole session
    /// and goes into that file with every snapshot, or alone through SaveUnlockOnly.
    /// </summary>
    public class LoadSave : SingletonBehaviour<LoadSave>
    {
        /// <summary>
        /// Game modes as stored in UnlockInfo.Cmode; the values match Map.Mode (Simple, Hard,
        /// Endless), so either can be cast from ReadMode. Constants rather than an enum, because
        /// callers both switch on them and keep ReadMode's result as a plain int.
        /// </summary>
        public static class Mode
        {
            public const int Normal = 0;   //简单
            public const int High = 1;     //困难
            public const int Endless = 5;  //无尽
        }

        private const string SaveFileName = "SaveData.json";

        /// <summary>
        /// Levels in one endless world round: GameDef.MaxLevelInEndless of the Main scene, which
        /// is not loaded while the menu picks the starting round.
        /// </summary>
        private const int LevelsPerWorldRound = 5;

        /// <summary>
        /// Layer, counted from 1, that a class must have cleared once before its second active
        /// ability can be chosen (UnlockInfo.AbilityIsUnLock).
        /// </summary>
        public int MainAbilityUnlockLayer = 3;

        //解锁信息，跨局保留
        public UnlockInfo Unlock { get; private set; } = new UnlockInfo();

        //死亡原因
        public bool KilledByMonster { get; set; }
        public int KilledByMonsterId { get; set; }

        //死亡后下一次进入主流程时直接进入构筑界面
        private bool _loadFromBuildUp;

        //计时：已累计的秒数和开始计时的时刻(不受timeScale影响)
        private float _allSeconds;
        private float _liveSeconds;
        private float _startTimeAll;
        private float _startTimeLive;

        private static string SavePath
        {
            // Read on every use, since persistentDataPath may point elsewhere between runs.
            get { return Path.Combine(Application.persistentDataPath, SaveFileName); }
        }

        /// <summary>
        /// The unlock information of the stored save is taken in as soon as the manager exists, so
        /// the main menu can show mode, records and collections before any run is loaded.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            SaveData save = ReadSave();
            if (save != null)
            {
                Unlock.Load(save.Unlock);
                _loadFromBuildUp = save.LoadFromBuildUp;
            }
            _startTimeAll = Time.unscaledTime;
            _startTimeLive = Time.unscaledTime;
        }

        #region 文件

        /// <summary>
        /// The stored snapshot, or null when there is none or it cannot be read.
        /// </summary>
        private SaveData ReadSave()
        {
            string path = SavePath;
            if (!File.Exists(path))
            {
                return null;
            }
            try
            {
                // Replace keeps lists that constructors fill from being appended to.
                return JsonConvert.DeserializeObject<SaveData>(File.ReadAllText(path),
                    new JsonSerializerSettings {ObjectCreationHandling = ObjectCreationHandling.Replace});
            }
            catch (JsonException e)
            {
                Debug.LogError("#LoadSave# save unreadable: " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Written to a temporary file first, so a failed write leaves the old save whole.
        /// </summary>
        private void WriteSave(SaveData save)
        {
            string path = SavePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            string tmp = path + ".tmp";
            File.WriteAllText(tmp, save.ToJson());
            File.Move(tmp, path, true);
            Debug.Log("#LoadSave# saved: " + path);
        }

        /// <summary>
        /// Writes a run snapshot and takes its times as the counted ones: a snapshot that starts a
        /// new life saves LiveTime 0, and the live count restarts from there.
        /// </summary>
        private void WriteSnapshot(SaveData save)
        {
            if (save == null)
            {
                Debug.LogWarning("#LoadSave# nothing to save");
                return;
            }
            save.LoadFromBuildUp = _loadFromBuildUp;
            WriteSave(save);
            _allSeconds = save.AllSecond;
            _liveSeconds = save.LiveTime;
        }

        /// <summary>
        /// Blank run that keeps the unlock information of this session.
        /// </summary>
        private SaveData NewGameSave()
        {
            SaveData save = SaveData.InitAll();
            save.Unlock = Unlock;
            return save;
        }

        #endregion

        #region 存档

        public void Save()
        {
            WriteSnapshot(SaveData.SaveDataAll());
        }

        public void SaveAfterDead()
        {
            WriteSnapshot(SaveData.SaveAfterDead());
        }

        public void SaveAfterBuild(ArchiveRoleData christina)
        {
            WriteSnapshot(SaveData.SaveAfterBuild(christina));
        }

        public void SaveNextLevel()
        {
            WriteSnapshot(SaveData.SaveNextLevel());
        }

        public void SaveAfterBuildNextLevel()
        {
            WriteSnapshot(SaveData.SaveAfterBuildNextLevel());
        }

        /// <summary>
        /// Rewrites only the unlock part of the stored save (with the curses picked so far when a
        /// run is open); the rest of the run stays as it was last saved.
        /// </summary>
        public void SaveUnlockOnly()
        {
            if (GameDef.Get != null)
            {
                Unlock.CurseIns = GameDef.Get.CurseIns.Save();
            }
            SaveData save = ReadSave() ?? NewGameSave();
            save.Unlock = Unlock;
            WriteSave(save);
        }

        /// <summary>
        /// New game: the run starts blank, the unlock information is kept, and the curses picked in
        /// the last run are dropped so that each level asks for them again.
        /// </summary>
        public void ResetToDefault()
        {
            Unlock.CurseIns.Clean();
            _loadFromBuildUp = false;
            WriteSave(NewGameSave());
        }

        /// <summary>
        /// Puts the chosen class into the stored save; from then on it is no longer a new game.
        /// </summary>
        public void UpdatePlayerInfo(ArchiveRoleData christina)
        {
            SaveData save = ReadSave() ?? NewGameSave();
            save.ChristinaSaveInst = christina;
            WriteSave(save);
        }

        /// <summary>
        /// The heritage is taken: cleared in the run only. The stored save keeps it until the next
        /// snapshot, which holds the pieces taken instead, so a reload before then offers it again.
        /// </summary>
        public void CleanHeritageIns()
        {
            GameDef.Get.HeritageIns = null;
        }

        #endregion

        #region 读档

        /// <summary>
        /// Restores the whole run; with no save a blank one is loaded, so a first start gets the
        /// defaults. The counted times continue from the saved ones.
        /// </summary>
        public void Load()
        {
            SaveData save = ReadSave() ?? NewGameSave();
            _allSeconds = save.AllSecond;
            _liveSeconds = save.LiveTime;
            _startTimeAll = Time.unscaledTime;
            _startTimeLive = Time.unscaledTime;
            CleanRunCells();
            save.LoadData();
        }

        /// <summary>
        /// The equipment bar and the pack take the saved run's contents in place of what they
        /// show, so they are emptied first (the equipment taken off the role that wore it, which
        /// the load replaces).
        /// </summary>
        private static void CleanRunCells()
        {
            GameManagerEntry.GetManager<EquipBarUIManager>().CleanAllCells();
            GameManagerEntry.GetManager<PackListUIManager>().CleanAllCells();
        }

        public void LoadBuildUp()
        {
            SaveData save = ReadSave();
            if (save == null)
            {
                Debug.LogError("#LoadSave# no save for the build-up");
                return;
            }
            save.LoadBuildUp();
        }

        public void LoadBattleRestart()
        {
            SaveData save = ReadSave();
            if (save == null)
            {
                Debug.LogError("#LoadSave# no save to restart the battle from");
                return;
            }
            CleanRunCells();
            save.LoadBattleRestart();
        }

        /// <summary>
        /// The stored save as it is, the base that the after-build snapshots start from; null when
        /// there is none.
        /// </summary>
        public SaveData LoadInherit()
        {
            return ReadSave();
        }

        /// <summary>
        /// Equipment of the stored save, offered again in the build-up after a level; null when
        /// the save holds none.
        /// </summary>
        public List<ArchiveEquipmentData> LoadEquipment()
        {
            SaveData save = ReadSave();
            return save == null ? null : save.EquipsSaveInst;
        }

        /// <summary>
        /// The unlock information with the stored save's read into it, its counters sized for every
        /// class once DataManager has loaded them (the class screen reads them by class id).
        /// </summary>
        public UnlockInfo LoadUnlock()
        {
            SaveData save = ReadSave();
            if (save != null)
            {
                Unlock.Load(save.Unlock);
            }
            DataManager data = GameManagerEntry.GetManager<DataManager>();
            if (data != null && data.ClassCache.Count > 0)
            {
                Unlock.InitAbilityCollectAndPassLayerCounter();
            }
            return Unlock;
        }

        /// <summary>
        /// A new game when nothing is saved or no class has been chosen yet (a blank save, such as
        /// the one a mode change writes, has no role).
        /// </summary>
        public bool IfNewGame()
        {
            SaveData save = ReadSave();
            return save == null || save.ChristinaSaveInst == null;
        }

        #endregion

        #region 构筑

        /// <summary>
        /// The flag is kept in the stored save as well, so a run quit between a death and its
        /// build-up goes to the build-up when it is continued.
        /// </summary>
        public void SetLoadFromBuildUp()
        {
            StoreLoadFromBuildUp(true);
        }

        public void CleanLoadFromBuildUp()
        {
            StoreLoadFromBuildUp(false);
        }

        /// <summary>
        /// The stored save holds the same flag as this manager (read in Awake, written with every
        /// snapshot), so it is rewritten only when the flag changes.
        /// </summary>
        private void StoreLoadFromBuildUp(bool value)
        {
            if (_loadFromBuildUp == value)
            {
                return;
            }
            _loadFromBuildUp = value;
            SaveData save = ReadSave();
            if (save != null)
            {
                save.LoadFromBuildUp = value;
                WriteSave(save);
            }
        }

        public bool IfLoadFromBuildUp()
        {
            return _loadFromBuildUp;
        }

        /// <summary>
        /// True for the build-up after a death, as the build screen saved it; a save without build
        /// data counts as after death, the only way in here.
        /// </summary>
        public bool LoadBuildUpType()
        {
            SaveData save = ReadSave();
            return save == null || save.BuildSaveInst == null || save.BuildSaveInst.BClosed;
        }

        #endregion

        #region 模式

        public int ReadMode()
        {
            return Unlock.Cmode;
        }

        public bool IfEndlessMode()
        {
            return Unlock.Cmode == Mode.Endless;
        }

        public void SetMode(int mode, int hardLevel)
        {
            Unlock.Cmode = mode;
            Unlock.HardLevel = hardLevel;
            SaveUnlockOnly();
        }

        /// <summary>
        /// Endless starts at the given world round: LevelCount is put on that round's first level.
        /// </summary>
        public void SetMode(int mode, int hardLevel, int worldRound)
        {
            Unlock.Cmode = mode;
            Unlock.HardLevel = hardLevel;
            Unlock.EndlessUpNewIns.LevelCount = worldRound * LevelsPerWorldRound;
            SaveUnlockOnly();
        }

        /// <summary>
        /// Hard levels open, one by one: a clear in normal mode opens level 1, and a clear of hard
        /// level n opens level n + 1. 0 while normal mode has not been cleared.
        /// </summary>
        public int IfCanHard()
        {
            List<PassInfo> passes = Unlock.PassInfoList;
            if (!passes.Any(x => x.Mode == Mode.Normal))
            {
                return 0;
            }
            int highest = passes.Where(x => x.Mode == Mode.High).Select(x => x.HardLevel).DefaultIfEmpty(0).Max();
            return highest + 1;
        }

        /// <summary>
        /// Endless opens once hard mode has been cleared at any level.
        /// </summary>
        public bool IfCanEndless()
        {
            return Unlock.PassInfoList.Any(x => x.Mode == Mode.High);
        }

        public int ReadWorldRoundMax()
        {
            return Unlock.EndlessUpNewIns.WorldRoundMax;
        }

        #endregion

        #region 计时

        public void SetStartTimeAll()
        {
            _startTimeAll = Time.unscaledTime;
        }

        /// <summary>
        /// Counting goes on from the seconds this life already has; a new life has them set to 0
        /// by its snapshot.
        /// </summary>
        public void SetStartTimeLive()
        {
            _startTimeLive = Time.unscaledTime;
        }

        /// <summary>
        /// Adds the seconds since the last start or update and returns the total: the whole game's
        /// when all is true, the current life's otherwise.
        /// </summary>
        public int UpdateAllSeconds(bool all)
        {
            float now = Time.unscaledTime;
            if (all)
            {
                _allSeconds += now - _startTimeAll;
                _startTimeAll = now;
                return (int) _allSeconds;
            }
            _liveSeconds += now - _startTimeLive;
            _startTimeLive = now;
            return (int) _liveSeconds;
        }

        /// <summary>
        /// Seconds of the current life, the time a clear is recorded with.
        /// </summary>
        public int LoadLiveTime()
        {
            return UpdateAllSeconds(false);
        }

        #endregion
    }
}
