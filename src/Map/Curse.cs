/*
 * Lets the player pick curses for each Hard level or Endless round and answers whether a given
 * curse is active. When a level starts, InitCursesWithSelectUI either reuses the curses already
 * stored for that level or empties its entry and opens CurseSelectUI. CurseSelectUI fills that
 * same AnArray one click at a time, then saves and calls back. Game hooks wired in Curse.Start
 * call IsMeet with a fixed curse id and get back whether it is active plus its scaled parameters.
 * Save and Load carry the per-level lists, and CurseSingle.ToString turns an id and parameter into
 * localized text.
 */
namespace RensaNix.SyreTia.Map
{
    using System.Collections.Generic;
    using Sirenix.OdinInspector;
    using UnityEngine;
    using System.Linq;
    using System;
    using RensaNix.SyreTia.GameFramework.Base;
    using RensaNix.SyreTia.GameFramework.LoadSave;
    using global::RensaNix.SyreTia.GameFramework.Template;
    using global::RensaNix.SyreTia.Data;
    using I2.Loc;
    /// <summary>
    /// Holds the per-mode, per-level curse lists. Curses must have an entry at every id position
    /// from 0 upward, because IsMeet and ToString index it by curse id.
    /// </summary>
    public class Curse : MonoBehaviour
    {
        /// <summary>
        /// Pool of curse ids offered for selection, one entry per level. Levels past the end of the
        /// list reuse the last entry.
        /// </summary>
        public List<AnArray> HardRestrict = new List<AnArray>();
        public List<AnArray> EndlessRestrict = new List<AnArray>();
        /// <summary>
        /// Curses chosen for each Hard level, indexed by the level. Endless rounds use the next
        /// list in the same way.
        /// </summary>
        [SerializeField]
        List<AnArray> _currentCusesInHardAll = new List<AnArray>();
        [SerializeField]
        List<AnArray> _currentCusesInEndlessAll = new List<AnArray>();
        /// <summary>
        /// Points at the current level's entry in one of the two lists above. It is the same
        /// object, so ids the selection UI adds are seen here at once.
        /// </summary>
        [SerializeField]
        AnArray _currentCuses = new AnArray();

        [TableList]
        [SerializeField]
        public List<CurseSingle> Curses = new List<CurseSingle>();

        /// <summary>
        /// Scratch map of curse id to repeat count, rebuilt on every ToString call.
        /// </summary>
        private Dictionary<int, int> counter = new Dictionary<int, int> ();

        /// <summary>
        /// Subscribes each game hook with a fixed curse id. The id is the same number
        /// CurseSingle.ToString switches on; for example, the shop hook uses 6, which maps to the
        /// ShopClose text.
        /// </summary>
        private void Start()
        {
            BoardManager bm = GameManagerEntry.GetManager<BoardManager>();
            bm.OnGetAdtLevel += () => IsMeet(0);

            GameDef.Get.Player.OnThrowDice += () => IsMeet(1);

            GameDef.Get.Player.OnStarveChangeBefore += () => IsMeet(2);
            GameDef.Get.Player.OnHpChangeBefore += () => IsMeet(3);

            GameDef.Get.Player.OnStartMoveFunc += () => IsMeet(4);

            GameDef.Get.Player.OnStartMoveFunc += () => IsMeet(5);

            EventManager em = GameManagerEntry.GetManager<EventManager>();
            em.OpenShopFunc += () => IsMeet(6);

            GameDef.Get.Player.OnStartMoveFunc += () => IsMeet(7);

            GameDef.Get.Player.OnMoneyChangeFunc += () => IsMeet(8);

            GameDef.Get.Player.OnTimeChangeFunc += () => IsMeet(9);

            GameDef.Get.CurseIns.IsMeet(10);

            BuildUpUIManager bUIM = GameManagerEntry.GetManager<BuildUpUIManager>();
            bUIM.OnInitChooseUI += () => IsMeet(11);

            EquipBarUIManager eUIM = GameManagerEntry.GetManager<EquipBarUIManager>();
            // Only drag items already in these lists when Start runs get the id 12 and id 17
            // handlers.
            PackListUIManager pUIM = GameManagerEntry.GetManager<PackListUIManager>();
            {
                pUIM.AllDrags.ForEach(a =>
                {
                    a.OnSelectUIFunc += () => IsMeet(12);
                });
                eUIM.DragItems.ForEach(a =>
                {
                    a.OnSelectUIFunc += () => IsMeet(12);
                });
            }

            MainEventUIManager meUIM = GameManagerEntry.GetManager<MainEventUIManager>();
            meUIM.OnAvoidNegativeEvents += () => IsMeet(13);

            bm.OnSetNodesType += () => IsMeet(14);

            ShopUIManager sUIM = GameManagerEntry.GetManager<ShopUIManager>();
            sUIM.PushUpPrice += () => IsMeet(15);

            GameDef.Get.Player.OnStarveChangeBeforeSed += () =>IsMeet(16);

            {
                pUIM.AllDrags.ForEach(a => 
                {
                    a.OnSelectUIFuncDrop += () => IsMeet(17);
                });
            }
        }

        /// <summary>
        /// Points _currentCuses at the stored curses for the current level when that entry is
        /// non-empty, without opening any UI. Otherwise _currentCuses keeps whatever it held
        /// before.
        /// </summary>
        public void LoadCursesOnly()
        {
            UnlockInfo unlock = SingletonBehaviour<LoadSave>.Instance.Unlock;
            Mode cMode = (Mode)unlock.Cmode;
            if(cMode == Mode.empty)
            {
                return;
            }
            // Hard uses the unlocked Hard level as the index. Any other non-empty mode uses the
            // Endless world round.
            int levelIndex = cMode == Mode.Hard ? unlock.HardLevel : unlock.EndlessUpNewIns.GetWorldRound();
            List<AnArray> pool = cMode == Mode.Endless ? _currentCusesInEndlessAll : _currentCusesInHardAll;
            List<AnArray> restricts = cMode == Mode.Endless ? EndlessRestrict : HardRestrict;
            int selectUINum = cMode == Mode.Endless ? levelIndex + 1 : levelIndex;

            // Grows the pool so levelIndex is a valid index. For example, with Count 2 and level
            // 4, three entries are added, covering indices 2 to 4.
            if (pool.Count <= levelIndex)
            {
                pool.AddRange(Enumerable.Repeat(new AnArray(), levelIndex - pool.Count + 1));
            }
            Debug.Log($"#Curse# {pool[levelIndex].CursesIds.Count}");
            if (pool[levelIndex].CursesIds.Count > 0)
            {
                _currentCuses = pool[levelIndex];
                return;
            }
        }

        /// <summary>
        /// Entry point at level start. The end callback runs either at once, when curses already
        /// exist, or after the selection UI finishes. In the empty mode neither happens.
        /// </summary>
        public void InitCursesWithSelectUI(Action end)
        {
            UnlockInfo unlock = SingletonBehaviour<LoadSave>.Instance.Unlock;
            Mode cMode = (Mode)unlock.Cmode;
            if (cMode == Mode.empty)
            {
                return; 
            }
            int levelIndex = cMode == Mode.Hard ? unlock.HardLevel : unlock.EndlessUpNewIns.GetWorldRound();
            List<AnArray> pool = cMode == Mode.Endless ? _currentCusesInEndlessAll : _currentCusesInHardAll;
            List<AnArray> restricts = cMode == Mode.Endless ? EndlessRestrict : HardRestrict;
            // Number of picks the player must make. Endless round 0 gives 1 pick, while Hard level
            // 0 gives 0, which makes Show close and finish at once.
            int selectUINum = cMode == Mode.Endless ? levelIndex + 1 : levelIndex;

            if (pool.Count <= levelIndex)
            {
                pool.AddRange(Enumerable.Repeat(new AnArray(), levelIndex - pool.Count + 1));
            }
            // Curses were already chosen for this level, for example from a loaded save, so they
            // are reused and no selection is shown.
            if(pool[levelIndex].CursesIds.Count > 0)
            {
                _currentCuses = pool[levelIndex];
                end?.Invoke();
                return;
            }
            // A fresh AnArray is shared by the pool slot, _currentCuses and the UI, so every pick
            // lands in the saved list.
            pool[levelIndex] = new AnArray();
            AnArray ccurse = pool[levelIndex];
            _currentCuses = pool[levelIndex];

            CurseSelectUI csUIM = GameManagerEntry.GetManager<CurseSelectUI>();
            // Uses the restrict entry for this level, or the last entry when the list is shorter.
            // For example, with 3 entries and level 5, entry 2 is used.
            List<int> restrictCurse = restricts.Count <= levelIndex ? restricts[restricts.Count - 1].CursesIds.ToList() : restricts[levelIndex].CursesIds.ToList();
            csUIM.Show(selectUINum, ccurse, restrictCurse, end);
        }

        /// <summary>
        /// Builds a debug string: the list's runtime type name, a colon, then each element preceded
        /// by a space.
        /// </summary>
        public static string LogList<T>(List<T> list)
        {
            string log = $"{list.GetType()} : ";
            list.ForEach(x => log = $"{log} {x}");
            return log;
        }

        /// <summary>
        /// Public wrapper so other code can query a curse id directly.
        /// </summary>
        public CurseResult IsMeetOut(int id)
        {
            return IsMeet(id);
        }
        /// <summary>
        /// Returns whether curse id is in the current level's set. Params is given only when it is.
        /// </summary>
        private CurseResult IsMeet(int id = -1)
        {
            // The default -1 and the empty mode both report "not active" with no params.
            if (id == -1 || SingletonBehaviour<LoadSave>.Instance.Unlock.Cmode == (int)Mode.empty)
            {
                return new CurseResult { Result = false, Params = null };
            }
            bool isContain = false;
            {
                isContain = _currentCuses.CursesIds.Contains(id);
                // Copies the parameters so that scaling for repeats never changes the shared
                // CurseSingle data.
                int[] cloneParams = Curses[id].Params.ToArray();
                {
                    if (Curses[id].IsMulti)
                    {
                        // A multi curse picked several times scales only its last parameter. For
                        // example, Params {5, 10} picked 3 times gives {5, 30}.
                        int manyTimes = _currentCuses.CursesIds.Where(x => x == id).ToArray().Length;
                        cloneParams[cloneParams.Length - 1] *= manyTimes;
                    }
                    return new CurseResult { Result = isContain, Params = isContain ? cloneParams : null };
                }
            }
        }

        /// <summary>
        /// Lists each distinct current curse on its own line. Repeats are folded into one line with
        /// the last parameter multiplied by the count.
        /// </summary>
        public override string ToString()
        {
            counter.Clear();
            _currentCuses.CursesIds.ForEach(x =>
            {
                if (!counter.ContainsKey(x))
                {
                    counter.Add(x, 1);
                }
                else
                {
                    ++counter[x];
                }
            });
            // Returns null rather than an empty string when no curses are active.
            if(counter.Count == 0)
            {
                return null;
            }
            string str = string.Empty;
            foreach (KeyValuePair<int,int> item in counter)
            {
                int[] pm = Curses[item.Key].Params;
                // For example, ids [2, 2, 7] give counter {2: 2, 7: 1}, so curse 2 is printed with
                // its last param times 2. A curse without params passes -1.
                str = $"{str}{CurseSingle.ToString(item.Key, pm.Length <= 0 ? -1 : pm[pm.Length - 1] * item.Value)}\n";
            }
            return str;
        }

        /// <summary>
        /// The save holds the live lists, not copies, so later picks also change the returned
        /// object.
        /// </summary>
        public CurseSave Save()
        {
            Debug.Log($"#Curse# Save Hard {_currentCusesInHardAll.Count} Endless: {_currentCusesInEndlessAll.Count}");
            CurseSave save = new CurseSave();
            save.HardLevel = _currentCusesInHardAll;
            save.EndlessLevel = _currentCusesInEndlessAll;
            return save;

        }

        /// <summary>
        /// Replaces both per-level lists. A null list in the save becomes empty, so indexing code
        /// can rely on a non-null list.
        /// </summary>
        public void Load(CurseSave save)
        {
            _currentCusesInHardAll = save.HardLevel == null ? new List<AnArray> { } : save.HardLevel;
            _currentCusesInEndlessAll = save.EndlessLevel == null ? new List<AnArray> { } : save.EndlessLevel;
            UnlockInfo unlock = SingletonBehaviour<LoadSave>.Instance.Unlock;
            Debug.Log($"#Curse# Load Hard {_currentCusesInHardAll.Count} Endless: {_currentCusesInEndlessAll.Count}");
        }

        /// <summary>
        /// Clears the current level's chosen curses and persists unlock data. If the pool never
        /// reached this level, nothing changes.
        /// </summary>
        public void CleanCurses()
        {
            UnlockInfo unlock = SingletonBehaviour<LoadSave>.Instance.Unlock;
            Mode cMode = (Mode)unlock.Cmode;
            int levelIndex = cMode == Mode.Hard ? unlock.HardLevel : unlock.EndlessUpNewIns.GetWorldRound();
            if (cMode == Mode.empty)
            {
                return;
            }
            List<AnArray> pool = cMode == Mode.Endless ? _currentCusesInEndlessAll : _currentCusesInHardAll;
            List<AnArray> restricts = cMode == Mode.Endless ? EndlessRestrict : HardRestrict;
            int selectUINum = cMode == Mode.Endless ? levelIndex + 1 : levelIndex;
            if (pool.Count <= levelIndex) { return; }
            pool[levelIndex] = new AnArray();
            SingletonBehaviour<LoadSave>.Instance.SaveUnlockOnly();

        }
    }

    /// <summary>
    /// Wrapper around an id list so lists of lists can be serialized. The same id may appear more
    /// than once for multi curses.
    /// </summary>
    [Serializable]
    public class AnArray
    {
        public List<int> CursesIds = new List<int>();
    }

    /// <summary>
    /// Serialized form of both per-level curse lists. Clean resets both to empty.
    /// </summary>
    public class CurseSave
    {
        public List<AnArray> HardLevel;
        public List<AnArray> EndlessLevel;

        public void Clean()
        {
            HardLevel = new List<AnArray>();
            EndlessLevel = new List<AnArray>();
        }
    }
    /// <summary>
    /// Static data for one curse. When IsMulti is true, the curse may be picked repeatedly and its
    /// last parameter scales with the count.
    /// </summary>
    [Serializable]
    public class CurseSingle
    {
        public int Id;
        public CurseType Type;
        public int[] Params;
        public bool IsMulti;
        /// <summary>
        /// Formats this curse using its last parameter, or -1 when it has none.
        /// </summary>
        public override string ToString()
        {
             return ToString(Id, Params.Length <= 0 ? -1 : Params[Params.Length - 1]);

        }

        /// <summary>
        /// Maps a curse id to its localized template and fills in param. Case 9 shows the value
        /// negated, case 13 treats param as an item id and shows that item's name, and unknown ids
        /// give an empty string.
        /// </summary>
        public static string ToString(int id, int param)
        {
            DataManager dm = GameManagerEntry.GetManager<DataManager>();
            switch (id)
            {
                case 0: return string.Format(ScriptLocalization.Map_Curses.MonsterStimulant, param);
                case 1: return string.Format(ScriptLocalization.Map_Curses.CantThrow, param);
                case 2: return string.Format(ScriptLocalization.Map_Curses.ConsumeStarveDiscount, param);
                case 3: return string.Format(ScriptLocalization.Map_Curses.ConsumeHpDiscount, param);
                case 4: return string.Format(ScriptLocalization.Map_Curses.DropItemWhenGo, param);
                case 5: return string.Format(ScriptLocalization.Map_Curses.DropEquipWhenGo, param);
                case 6: return string.Format(ScriptLocalization.Map_Curses.ShopClose);
                case 7: return string.Format(ScriptLocalization.Map_Curses.ConsumeMoneyWhenGo, param);
                case 8: return string.Format(ScriptLocalization.Map_Curses.NoMoreMoney, param);
                case 9: return string.Format(ScriptLocalization.Map_Curses.ConsumeMoreStarveWhenGo, -param);
                case 10: return string.Format(ScriptLocalization.Map_Curses.CantUseRune);
                case 11: return string.Format(ScriptLocalization.Map_Curses.CantBuildUp);
                case 12: return string.Format(ScriptLocalization.Map_Curses.CantSold);
                case 13: return string.Format(ScriptLocalization.Map_Curses.CantUse, dm.GetItemData(param).Name);
                case 14: return string.Format(ScriptLocalization.Map_Curses.MoreNegativeEvt, param);
                case 15: return string.Format(ScriptLocalization.Map_Curses.ItemMoreExpensive, param);
                case 16: return string.Format(ScriptLocalization.Map_Curses.ConsumeHpWhenConsumeStarve);
                case 17: return string.Format(ScriptLocalization.Map_Curses.CantDropItem);
                default: return string.Empty;

            }
        }
    }
    /// <summary>
    /// Modal panel that offers SelectUINum random curses per step until the required number is
    /// picked.
    /// </summary>
    public class CurseSelectUI : GameManagerComponent
    {
        TMPro.TextMeshProUGUI _title;
        List<UnityEngine.UI.Button> _selectButton = new List<UnityEngine.UI.Button>();
        List<TMPro.TextMeshProUGUI> _selectButtonText = new List<TMPro.TextMeshProUGUI>();
        public readonly int SelectUINum = 3;

        /// <summary>
        /// Expects Bg/Title and Bg/Panel children, each panel child having a Button and a text as
        /// its first child. Button i and text i line up by index.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            _title = transform.Find("Bg/Title").GetComponent<TMPro.TextMeshProUGUI>();
            Transform panel = transform.Find("Bg/Panel");
            for (int i = 0; i < panel.childCount; i++)
            {
                UnityEngine.UI.Button btn = panel.GetChild(i).GetComponent<UnityEngine.UI.Button>();
                TMPro.TextMeshProUGUI tmp = panel.GetChild(i).GetChild(0).GetComponent<TMPro.TextMeshProUGUI>();
                _selectButton.Add(btn);
                _selectButtonText.Add(tmp);
            }
        }

        /// <summary>
        /// One selection step. Each click adds a curse to ccurse and calls Show again with one
        /// fewer remaining, until 0 hides the panel, saves unlock data and calls end.
        /// </summary>
        public void Show(int remainCurseNum, AnArray ccurse, List<int> restrictCurse, Action end)
        {
            if (remainCurseNum <= 0)
            {
                Hide();
                SingletonBehaviour<LoadSave>.Instance.SaveUnlockOnly();
                end?.Invoke();
                return;
            }
            // Enters the paused state only on the first step, so repeated calls during one
            // selection do not call EnterOther again.
            if(!this.gameObject.activeSelf)
            {
                GameManagerEntry.GetManager<ControlDayTime>().EnterOther();
                this.gameObject.SetActive(true);

            } 
            Debug.Log($"#Curse# ccurse: {Curse.LogList(ccurse.CursesIds)}");
            // Drops ids already picked unless their curse is multi, so a single-use curse cannot
            // be offered twice.
            restrictCurse = restrictCurse.Where(x => GameDef.Get.CurseIns.Curses[x].IsMulti || !ccurse.CursesIds.Contains(x)).ToList();
            Debug.Log($"#Curse# restrictCurse after: {Curse.LogList(restrictCurse)}");
            List<int> selectCurses = new List<int>();
            // Draws with replacement, using Unity's int Range with an exclusive upper bound, so
            // two buttons can show the same curse.
            for (int i = 0; i < SelectUINum; i++)
            {
                selectCurses.Add(restrictCurse[UnityEngine.Random.Range(0, restrictCurse.Count - 0)]);
            }
            _title.text = string.Format(ScriptLocalization.Map_Curses_CursesSelectUI.Title, remainCurseNum);
            for (int i = 0; i < SelectUINum; i++)
            {
                Debug.Log($"#CurseUI# i: {i} selectCurses[i]: {selectCurses[i]}");
                _selectButtonText[i].text = GameDef.Get.CurseIns.Curses[selectCurses[i]].ToString();
                _selectButton[i].onClick.RemoveAllListeners();
                _selectButton[i].onClick.AddListener(() =>
                {
                    string name = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name;
                    // Reads the clicked button's index from the last character of its GameObject
                    // name. For example, a name ending in '2' gives 50 - 48 = 2.
                    int index = name[name.Length - 1] - 48;
                    Debug.Log($"#CurseUI# index: {index} name: {name} ccurse: {Curse.LogList(ccurse.CursesIds)}");
                    ccurse.CursesIds.Add(selectCurses[index]);
                    Show(remainCurseNum - 1, ccurse, restrictCurse, end);
                });
            }

        }

        /// <summary>
        /// Calls LeaveOther only when the panel was open, matching the single EnterOther in Show.
        /// </summary>
        public void Hide()
        {
            if (this.gameObject.activeSelf)
            {
                GameManagerEntry.GetManager<ControlDayTime>().LeaveOther();
                this.gameObject.SetActive(false);
            }
        }
    }

}
