/*
 * Captures the run's state as one serializable snapshot and pushes it back into the game. The
 * static factories gather each subsystem's Save() result from GameDef.Get and the GameManagerEntry
 * managers. They differ in which parts are read live, which are inherited from
 * LoadSave.Instance.LoadInherit() and which are reset to empty. Every factory except InitAll
 * writes the current curses into Unlock and stamps the time counters through UpdateTime. LoadData
 * restores in a fixed order: unlocks and curses, then the player, then the role, then the
 * managers, including the equipment bar that receives the role data.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Equip;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Christina;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.GameFramework.LoadSave
{
    public class SaveData
    {
        public PlayerSave PlayerSaveInst;
        public MissionSave MissionSaveInst;
        public BoardSave BoardSaveInst;
        public List<int> PackSaveInst;
        public List<ArchiveEquipmentData> EquipsSaveInst;
        public ArchiveRoleData ChristinaSaveInst;
        public BuildSaveData BuildSaveInst;

        public List<EventContinueSave> EventContinueInst;

        public DateTime NowTime;
        public UnlockInfo Unlock;
        /// <summary>
        /// Set by UpdateTime from LoadSave.Instance.UpdateAllSeconds(true), while LiveTime uses the
        /// false form; SaveAfterBuild and SaveAfterDead then zero LiveTime and call
        /// SetStartTimeLive.
        /// </summary>
        public int AllSecond = 0;
        public int LiveTime = 0;
        /// <summary>
        /// A death is waiting for its build-up: the next start of the run goes there first.
        /// </summary>
        public bool LoadFromBuildUp;

        private void UpdateTime()
        {
            NowTime = DateTime.Now;
            AllSecond = LoadSave.Instance.UpdateAllSeconds(true);
            LiveTime = LoadSave.Instance.UpdateAllSeconds(false);
            UnityEngine.Debug.Log("NowTime: " + NowTime + "\nAllSecond: " + AllSecond + "\nLiveTime: " + LiveTime);
        }

        /// <summary>
        /// Builds a blank save without reading any manager: player, mission and role are left null,
        /// the other parts are empty, and Unlock is a fresh object rather than
        /// LoadSave.Instance.Unlock. LoadData fills the null role with the class-0 default.
        /// </summary>
        public static SaveData InitAll()
        {
            SaveData save = new SaveData
            {
                PlayerSaveInst = null,
                MissionSaveInst = null,
                BoardSaveInst = new BoardSave(),
                PackSaveInst = new List<int>(),
                EquipsSaveInst = new List<ArchiveEquipmentData>(),
                ChristinaSaveInst = null,
                BuildSaveInst = new BuildSaveData(),
                EventContinueInst = new List<EventContinueSave>(),
                NowTime = new DateTime(),
                Unlock = new UnlockInfo(),
                LiveTime = 0
            };
            save.Unlock.DebugThis();
            return save;
        }

        public static SaveData SaveDataAll()
        {
            // Clears both death flags on the live BoardManager before its board is saved, which
            // changes the running game and not only the snapshot.
            GameManagerEntry.GetManager<BoardManager>().AfterDead = false;
            GameManagerEntry.GetManager<BoardManager>().RealDead = false;

            var save = new SaveData
            {
                PlayerSaveInst = GameDef.Get.Player.Save(),
                MissionSaveInst = GameDef.Get.MissionIns.Save(),
                BoardSaveInst = GameManagerEntry.GetManager<BoardManager>().SaveBoard(),
                PackSaveInst = GameManagerEntry.GetManager<PackListUIManager>().Save(),
                EquipsSaveInst = GameManagerEntry.GetManager<EquipBarUIManager>().Save(),
                ChristinaSaveInst = GameManagerEntry.GetManager<ChristinaManager>().PlayerRole.Save(),
                BuildSaveInst = GameManagerEntry.GetManager<BuildUpUIManager>().Save(),
                EventContinueInst = GameManagerEntry.GetManager<EventManager>().Save(),
                Unlock = LoadSave.Instance.Unlock
            };

            save.Unlock.DebugThis();
            save.Unlock.CurseIns = GameDef.Get.CurseIns.Save();

            save.UpdateTime();
            return save;
        }

        /// <summary>
        /// Builds the save carried into the next level: the board is a new BoardSave holding only
        /// RewardCount and a cleared RealDead, and the player part comes from SaveForNextLevel
        /// instead of Save.
        /// </summary>
        public static SaveData SaveNextLevel()
        {
            var save = new SaveData
            {
                BoardSaveInst = new BoardSave()
            };

            save.BoardSaveInst.RealDead = false;
            save.BoardSaveInst.RewardCount = GameManagerEntry.GetManager<BoardManager>().RewardCount;
            UnityEngine.Debug.Log("#LoadSave# save.BoardSaveInst.RewardCount:" +
                                  save.BoardSaveInst.RewardCount);
            save.PackSaveInst = GameManagerEntry.GetManager<PackListUIManager>().Save();
            var role = GameManagerEntry.GetManager<ChristinaManager>().PlayerRole;
            var save_role = role.Save();
            // At level 0 the live role is replaced by its class template. The template index is
            // the first active ability's Id minus (classId*2 + 1); for example, classId 2 and
            // ability Id 6 give 6 - 4 - 1 = 1.
            if (GameDef.Get.Player.Level == 0)
            {
                var classId = role.ClassId;
                var type = role.RoleState.ActiveAbilities[0].Id - classId * 2 - 1;
                save_role = GameManagerEntry.GetManager<Data.DataManager>().
                    ClassCache[classId].ToArchiveRoleData(type);
            }
            save.ChristinaSaveInst = save_role;

            save.PlayerSaveInst = GameDef.Get.Player.SaveForNextLevel();
            save.MissionSaveInst = GameDef.Get.MissionIns.Save();
            save.EquipsSaveInst = GameManagerEntry.GetManager<EquipBarUIManager>().Save();

            save.BuildSaveInst = GameManagerEntry.GetManager<BuildUpUIManager>().Save();

            save.EventContinueInst = GameManagerEntry.GetManager<EventManager>().Save();
            save.Unlock = LoadSave.Instance.Unlock;

            save.Unlock.CurseIns = GameDef.Get.CurseIns.Save();
            save.UpdateTime();
            return save;
        }

        /// <summary>
        /// Returns null when LoadInherit yields nothing; otherwise keeps the inherited save and
        /// overwrites only money, the build data, the equipment and Unlock with current values.
        /// </summary>
        public static SaveData SaveAfterBuildNextLevel()
        {
            SaveData save = LoadSave.Instance.LoadInherit();
            if (save == null)
                return null;
            save.PlayerSaveInst.money = GameDef.Get.Player.Money;
            save.BuildSaveInst = GameManagerEntry.GetManager<BuildUpUIManager>().Save();
            save.EquipsSaveInst = new List<ArchiveEquipmentData>();
            // Equipment comes from the build screen's chosen slots in list order; slots with no
            // Equip are skipped, so the list can be shorter than the slot count.
            foreach(var e in GameManagerEntry.GetManager<BuildUpUIManager>().EquipsChooseList)
            {
                if (e.Equip != null)
                {
                    save.EquipsSaveInst.Add(e.Equip);
                }
            }
            save.Unlock = LoadSave.Instance.Unlock;
            save.Unlock.CurseIns = GameDef.Get.CurseIns.Save();
            save.UpdateTime();
            return save;
        }

        /// <summary>
        /// Starts a new run from the inherited save, or returns null if there is none. Board, pack,
        /// equipment and events are emptied, money is copied, and the role is rebuilt from the
        /// given data through CastToRoleState().Save().
        /// </summary>
        public static SaveData SaveAfterBuild(ArchiveRoleData christina)
        {
            SaveData save = LoadSave.Instance.LoadInherit();
            if (save == null)
                return null;
            save.BoardSaveInst = new BoardSave();
            save.PackSaveInst = new List<int>();
            save.EquipsSaveInst = new List<ArchiveEquipmentData>();
            save.EventContinueInst = new List<EventContinueSave>();

            if (save.PlayerSaveInst == null)
            {
                save.PlayerSaveInst = new PlayerSave();
                save.PlayerSaveInst.Init();
            }
            save.PlayerSaveInst.money = GameDef.Get.Player.Money;

            var playerRole = christina.CastToRoleState();
            save.ChristinaSaveInst = playerRole.Save();
            save.Unlock = LoadSave.Instance.Unlock;
            save.Unlock.CurseIns = GameDef.Get.CurseIns.Save();
            save.UpdateTime();
            save.LiveTime = 0;
            LoadSave.Instance.SetStartTimeLive();

            return save;
        }

        /// <summary>
        /// Builds the save written on death: board, pack and events are empty, the role is reset to
        /// its class template, the player part comes from SaveForDie, and equipment and mission
        /// stay null.
        /// </summary>
        public static SaveData SaveAfterDead()
        {
            SaveData save = new SaveData
            {
                BoardSaveInst = new BoardSave(),
                PackSaveInst = new List<int>(),
                EventContinueInst = new List<EventContinueSave>()
            };

            var classId = GameManagerEntry.GetManager<ChristinaManager>().PlayerRole.ClassId;
            // The template index comes from the class data's GetActiveAbilityIndex for the live
            // ability's Type, not from the Id arithmetic used in SaveNextLevel.
            var type = (int)GameManagerEntry.GetManager<ChristinaManager>().Player.
                ActiveAbilities[0].Type;
            var classData = GameManagerEntry.GetManager<DataManager>().ClassCache[classId];
            var activeIdx = classData.GetActiveAbilityIndex(type);
            var save_role = GameManagerEntry.GetManager<Data.DataManager>().
                ClassCache[classId].ToArchiveRoleData(activeIdx);
            save.ChristinaSaveInst = save_role;
            if (save.PlayerSaveInst == null)
            {
                save.PlayerSaveInst = new PlayerSave();
                save.PlayerSaveInst.Init();
            }
            save.PlayerSaveInst = GameDef.Get.Player.SaveForDie();
            save.BuildSaveInst = GameManagerEntry.GetManager<BuildUpUIManager>().Save();
            save.Unlock = LoadSave.Instance.Unlock;
            save.Unlock.CurseIns = GameDef.Get.CurseIns.Save();
            save.UpdateTime();
            save.LiveTime = 0;
            LoadSave.Instance.SetStartTimeLive();
            return save;
        }

        /// <summary>
        /// Restores a full save into the running game. Unlock must load first, because the curses
        /// are then read from the loaded LoadSave.Instance.Unlock and not from this save's field.
        /// </summary>
        public void LoadData()
        {
            LoadSave.Instance.Unlock.Load(Unlock);
            GameDef.Get.CurseIns.Load(LoadSave.Instance.Unlock.CurseIns);
            if (ChristinaSaveInst == null)
            {
                // 没有任何进度，第一次游戏的默认状态。数据完备性。
                ChristinaSaveInst = GameManagerEntry.GetManager<Data.DataManager>().
                    ClassCache[0].ToArchiveRoleData(0);
            }
            PlayerSaveInst = GameDef.Get.Player.Load(PlayerSaveInst);
            MissionSaveInst = GameDef.Get.MissionIns.Load(MissionSaveInst);

            int level = PlayerSaveInst.level;
            // Only when the FirstTime key is absent, in normal mode with ShowLearnTips set to 1,
            // the level is forced to -1; FirstTime is saved at once, so later loads skip this
            // branch.
            if (UnityEngine.PlayerPrefs.GetInt("ShowLearnTips") == 1 && Unlock.Cmode == LoadSave.Mode.Normal 
                && !UnityEngine.PlayerPrefs.HasKey("FirstTime"))
            {
                UnityEngine.PlayerPrefs.SetInt("FirstTime", 1);
                UnityEngine.PlayerPrefs.Save();
                level = -1;
            }
            GameManagerEntry.GetManager<ChristinaManager>().LoadArchive(ChristinaSaveInst);
            // Set after Player.Load and the role load, so the -1 override or the saved level is
            // what remains.
            GameDef.Get.Player.Level = level;

            GameManagerEntry.GetManager<BoardManager>().Load(BoardSaveInst);
            GameManagerEntry.GetManager<EquipBarUIManager>().Load(EquipsSaveInst, ChristinaSaveInst);
            GameManagerEntry.GetManager<PackListUIManager>().Load(PackSaveInst);

            GameManagerEntry.GetManager<BuildUpUIManager>().Load(BuildSaveInst);

            GameManagerEntry.GetManager<EventManager>().Load(EventContinueInst);
        }

        /// <summary>
        /// Restores only what the build screen needs: unlocks, curses via LoadCursesOnly, the
        /// player and its level, the role and the build data; board, equipment, pack and events are
        /// left as they are.
        /// </summary>
        public void LoadBuildUp()
        {
            LoadSave.Instance.Unlock.Load(Unlock);
            GameDef.Get.CurseIns.Load(LoadSave.Instance.Unlock.CurseIns);
            GameDef.Get.CurseIns.LoadCursesOnly();
            PlayerSaveInst = GameDef.Get.Player.Load(PlayerSaveInst);
            GameDef.Get.Player.Level = PlayerSaveInst.level;
            GameManagerEntry.GetManager<ChristinaManager>().LoadArchive(ChristinaSaveInst);
            GameManagerEntry.GetManager<BuildUpUIManager>().Load(BuildSaveInst);
        }

        /// <summary>
        /// Restarts a battle from this save without touching unlocks, curses, board or build data;
        /// the role is loaded before the equipment bar, which also receives it.
        /// </summary>
        public void LoadBattleRestart()
        {
            PlayerSaveInst = GameDef.Get.Player.Load(PlayerSaveInst);
            GameManagerEntry.GetManager<ChristinaManager>().LoadArchive(ChristinaSaveInst);
            GameManagerEntry.GetManager<EquipBarUIManager>().Load(EquipsSaveInst, ChristinaSaveInst);
            GameManagerEntry.GetManager<PackListUIManager>().Load(PackSaveInst);
            GameManagerEntry.GetManager<EventManager>().Load(EventContinueInst);
        }

        /// <summary>
        /// Json.NET writes the public fields, including the nested parts and Unlock, as indented
        /// JSON; null parts are written as null.
        /// </summary>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
