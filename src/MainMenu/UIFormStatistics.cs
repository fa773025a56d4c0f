/*
 * Shows the statistics screen. It reads the PassInfo records from the unlock save and reports the
 * three most used equipment pieces and the equipment and story unlock percentages across every
 * mode. For the selected mode it then groups records by role and writes times, counts and average
 * attributes into four text columns. Init must run before OnEnter and the mode buttons, since both
 * use the buttons and text fields it looks up. RoleAtr carries one role's aggregates from the
 * first pass of UpdateInfo to the display pass.
 */
using I2.Loc;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Equip;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Map;

namespace RensaNix.SyreTia.MainMenu
{
    public class UIFormStatistics : MainMenuUIForm
    {
        public override string FormName { get; } = MainMenuConsts.UIFormName.Statistics;

        private Button _normalMode;
        private Button _hellMode;
        private Button _infiniteMode;

        private TextMeshProUGUI _gameLength;
        private TextMeshProUGUI _passAverage;
        private TextMeshProUGUI _passTimes;
        private TextMeshProUGUI _roleAttr;

        private TextMeshProUGUI _equipNormal;
        private TextMeshProUGUI _equipUnlockRate;
        private TextMeshProUGUI _storyUnlockRate;

        /// <summary>
        /// Set from LoadSave.Mode constants and compared against PassInfo.Mode when UpdateInfo
        /// filters records.
        /// </summary>
        private int _mode;//0 normal, 1 hell, 5 infinite

        /// <summary>
        /// Records of the selected mode from the last UpdateInfo call; its count is the overall
        /// pass count and the divisor for the overall average time.
        /// </summary>
        public List<PassInfo> _passInfoShow;

        public override void Init()
        {
            // Each mode button has a child named Bg that marks it as selected; each listener below
            // turns its own Bg on and the other two off, then refreshes.
            _normalMode = transform.Find("ButtonNormalMode").GetComponent<Button>();
            _hellMode = transform.Find("ButtonHellMode").GetComponent<Button>();
            _infiniteMode = transform.Find("ButtonInfiniteMode").GetComponent<Button>();

            _normalMode.onClick.AddListener(() =>
            {
                _mode = LoadSave.Mode.Normal;
                _normalMode.transform.Find("Bg").gameObject.SetActive(true);
                _hellMode.transform.Find("Bg").gameObject.SetActive(false);
                _infiniteMode.transform.Find("Bg").gameObject.SetActive(false);

                UpdateInfo();
            });

            _hellMode.onClick.AddListener(() =>
            {
                _mode = LoadSave.Mode.High;
                _normalMode.transform.Find("Bg").gameObject.SetActive(false);
                _hellMode.transform.Find("Bg").gameObject.SetActive(true);
                _infiniteMode.transform.Find("Bg").gameObject.SetActive(false);

                UpdateInfo();
            });

            _gameLength = transform.Find("ModeDesc/GameLength").GetComponent<TextMeshProUGUI>();
            _passAverage = transform.Find("ModeDesc/PassAverage").GetComponent<TextMeshProUGUI>();
            _passTimes = transform.Find("ModeDesc/PassTimes").GetComponent<TextMeshProUGUI>();
            _roleAttr = transform.Find("ModeDesc/RoleAttr").GetComponent<TextMeshProUGUI>();

            _equipNormal = transform.Find("ModeDesc/EquipNormal").GetComponent<TextMeshProUGUI>();
            _equipUnlockRate = transform.Find("ModeDesc/EquipUnlockRate").GetComponent<TextMeshProUGUI>();
            _storyUnlockRate = transform.Find("ModeDesc/StoryUnlockRate").GetComponent<TextMeshProUGUI>();
        }

        private void UpdateInfo()
        {
            var passInfoList = LoadSave.Instance.LoadUnlock().PassInfoList;
            var equipsStat = new Dictionary<int, int>();

            // Counts how many times each equipment id appears over records of every mode, not just
            // _mode; an id appearing twice in one record counts twice.
            passInfoList.ForEach(x =>
            {
                x.Equips.ForEach(y =>
                {
                    if (equipsStat.ContainsKey(y.Id))
                    {
                        equipsStat[y.Id]++;
                    }
                    else
                    {
                        equipsStat.Add(y.Id, 1);
                    }
                });
            });

            var equipList = equipsStat.ToList();
            // Descending by count, so index 0 is the most used; ties come out in no fixed order
            // because List.Sort is not stable.
            equipList.Sort((pair1, pair2) =>
            {
                return pair2.Value.CompareTo(pair1.Value);
            });

            var dm = GameManagerEntry.GetManager<DataManager>();
            // Slots past the number of distinct ids show "xx", e.g. two ids give name, name, xx.
            _equipNormal.text = string.Format(ScriptLocalization.UI_Start_Stat.EquipUseMost, equipList.Count > 0 ? dm.GetEquipmentData(equipList[0].Key).Name.ToString() : "xx",
                                      equipList.Count > 1 ? dm.GetEquipmentData(equipList[1].Key).Name.ToString() : "xx",
                                      equipList.Count > 2 ? dm.GetEquipmentData(equipList[2].Key).Name.ToString() : "xx");

            // Each rate is multiplied by 100 before it goes into the localized format string, so
            // it reads as a percentage.
            _equipUnlockRate.text = string.Format(ScriptLocalization.UI_Start_Stat.EquipUnlockRate, LoadSave.Instance.LoadUnlock().GetEquipCollectRate() * 100f);
            _storyUnlockRate.text = string.Format(ScriptLocalization.UI_Start_Stat.StoryUnlockRate, LoadSave.Instance.LoadUnlock().GetStoryCollectRate() * 100f);

            _passInfoShow = passInfoList.Where(data => data.Mode == _mode).ToList();

            // With no records in this mode the four per-role columns are blanked, while the
            // equipment lines written above stay.
            if (_passInfoShow.Count <= 0)
            {
                _gameLength.text = string.Empty;
                _passAverage.text = string.Empty;
                _passTimes.text = string.Empty;
                _roleAttr.text = string.Empty;
                return;
            }

            var roleAtrList = new List<RoleAtr>();

            // Roles are keyed by the id of the first active ability, 1 through 6, so roleAtrList
            // always ends with six entries, index i-1 for id i, which the pairing loop below
            // relies on.
            for (int i = 1; i <= 6; i++)
            {
                var passInfoList2 = _passInfoShow.Where(data => data.PlayerInfo.ActiveAbilities[0].Id == i).ToList();

                if (passInfoList2.Count == 0)
                {
                    // A role with no records gets -1 in every field; FormatTime and the overall
                    // sums below treat -1 as no data.
                    roleAtrList.Add(new RoleAtr(-1, -1, -1, -1, -1, -1, -1));
                    continue;
                }
                //通关时间也通关局数
                int gameLength = 0;
                int passAverage;
                int passTimes = passInfoList2.Count;
                //attribute
                int hpSum = 0;
                int atkSum = 0;
                int acSum = 0;
                int furySum = 0;

                passInfoList2.ForEach(x =>
                {
                    // Time is summed in seconds, the unit FormatTime expects.
                    gameLength += x.Time;

                    hpSum += x.PlayerInfo.BaseHp;
                    atkSum += x.PlayerInfo.BaseAttack;
                    acSum += x.PlayerInfo.InitArmor;
                    furySum += (int)(x.PlayerInfo.Crit * 100);//几率

                    var equips = x.Equips;

                    foreach (var data in equips)
                    {
                        // Each item's generated stats are added on top of the base stats, so the
                        // sums are full build totals per run.
                        var equipmentData = data.ToGenerateEquipment();

                        hpSum += equipmentData.Hp;
                        atkSum += equipmentData.Attack;
                        acSum += equipmentData.InitArmor;
                        furySum += (int)(equipmentData.Crit * 100);
                    }
                });

                // Integer division truncates: two runs of 600 and 901 seconds give a total of 1501
                // and an average of 750.
                passAverage = gameLength / passInfoList2.Count;

                // Attribute sums become per-run averages for this role, also truncated; crit was
                // scaled by 100 before summing, so furySum is a whole percent.
                hpSum /= passInfoList2.Count;
                atkSum /= passInfoList2.Count;
                acSum /= passInfoList2.Count;
                furySum /= passInfoList2.Count;

                roleAtrList.Add(new RoleAtr(gameLength, passAverage, passTimes, hpSum, atkSum, acSum, furySum));
            }

            // Cleared first because each column is then built up with += from the three pair rows
            // and the final total row.
            _gameLength.text = string.Empty;
            _passAverage.text = string.Empty;
            _passTimes.text = string.Empty;
            _roleAttr.text = string.Empty;

            // Three rows pair roles 1/2, 3/4 and 5/6 as left/right on each line; a role without
            // data shows -1.
            for (int i = 0; i < 6; i += 2)
            {
                _gameLength.text += string.Format("{0}/{1}\n", FormatTime(roleAtrList[i].GameLength), FormatTime(roleAtrList[i + 1].GameLength));
                _passAverage.text += string.Format("{0}/{1}\n", FormatTime(roleAtrList[i].PassAverage), FormatTime(roleAtrList[i + 1].PassAverage));
                _passTimes.text += string.Format("{0}/{1}\n", roleAtrList[i].PassTimes, roleAtrList[i + 1].PassTimes);
                _roleAttr.text += string.Format("{0},{1},{2},{3}% / {4},{5},{6},{7}%\n", roleAtrList[i].Hp, roleAtrList[i].Atk, roleAtrList[i].Ac, roleAtrList[i].Fury,
                                                roleAtrList[i + 1].Hp, roleAtrList[i + 1].Atk, roleAtrList[i + 1].Ac, roleAtrList[i + 1].Fury);
            }

            int gameLengthSum = 0;
            int hpS = 0;
            int atkS = 0;
            int acS = 0;
            int furyS = 0;

            // The total time adds only roles with data, so the -1 markers don't lower the sum.
            roleAtrList.ForEach(x =>
            {
                if (x.GameLength != -1)
                {
                    gameLengthSum += x.GameLength;
                }
            });

            // Each overall attribute is the mean of the per-role averages, not of single runs, so
            // every role with data weighs the same: role averages of 100 and 200 HP give 150 even
            // if the first has three runs and the second one.
            var validList = roleAtrList.Where(x => x.Hp != -1).ToList();
            validList.ForEach(x =>
            {
                hpS += x.Hp;
            });
            hpS /= validList.Count;

            validList = roleAtrList.Where(x => x.Atk != -1).ToList();
            validList.ForEach(x =>
            {
                atkS += x.Atk;
            });
            atkS /= validList.Count;

            validList = roleAtrList.Where(x => x.Ac != -1).ToList();
            validList.ForEach(x =>
            {
                acS += x.Ac;
            });
            acS /= validList.Count;

            validList = roleAtrList.Where(x => x.Fury != -1).ToList();
            validList.ForEach(x =>
            {
                furyS += x.Fury;
            });
            furyS /= validList.Count;

            _gameLength.text += string.Format("{0}\n", FormatTime(gameLengthSum));
            // The overall average time divides the total by the number of records in this mode, so
            // unlike the attribute line it is weighted per run.
            _passAverage.text += string.Format("{0}\n", FormatTime((gameLengthSum / _passInfoShow.Count)));
            _passTimes.text += string.Format("{0}\n", _passInfoShow.Count);
            _roleAttr.text += string.Format("{0},{1},{2},{3}%\n", hpS, atkS, acS, furyS);
        }

        /// <summary>
        /// Returns "-1" unchanged for the no-data marker. Hours include whole days, so 90000 s
        /// shows as 25:00:00.
        /// </summary>
        private string FormatTime(int second)
        {
            if (second == -1)
            {
                return "-1";
            }

            System.TimeSpan t = System.TimeSpan.FromSeconds(second);

            return string.Format("{0:D2}:{1:D2}:{2:D2}", (int)t.TotalHours, t.Minutes, t.Seconds);
        }

        /// <summary>
        /// Runs on every entry: it calls ShowButtons(false, true) and ShowLogo(false) on the main
        /// menu form, shows the dark effect, then resets to normal mode, so the screen always opens
        /// on normal.
        /// </summary>
        protected override void OnEnter()
        {
            var mainMenuForm = MainMenuUIFormManager.GetUIForm(MainMenuConsts.UIFormName.MainMenu) as UIFormMainMenu;
            mainMenuForm.ShowButtons(false, true);
            mainMenuForm.ShowLogo(false);
            MainMenuUIFormManager.ShowDarkEffect();

            _normalMode.transform.Find("Bg").gameObject.SetActive(true);
            _hellMode.transform.Find("Bg").gameObject.SetActive(false);
            _infiniteMode.transform.Find("Bg").gameObject.SetActive(false);

            _mode = LoadSave.Mode.Normal;
            UpdateInfo();
        }
        /// <summary>
        /// Reverses OnEnter's changes to the main menu form and hides the dark effect.
        /// </summary>
        protected override void OnExit()
        {
            var mainMenuForm = MainMenuUIFormManager.GetUIForm(MainMenuConsts.UIFormName.MainMenu) as UIFormMainMenu;
            mainMenuForm.ShowButtons(true, true);
            mainMenuForm.ShowLogo(true);
            MainMenuUIFormManager.HideDrakEffect();
        }
    }

    /// <summary>
    /// Holds one role's aggregates for one mode: total and average time in seconds, record count,
    /// and per-run average HP, attack, armor and crit percent in Fury; every field is -1 when the
    /// role has no records.
    /// </summary>
    public class RoleAtr
    {
        public RoleAtr(int gamelength, int passAverage, int passTimes, int hp, int atk, int ac, int fury)
        {
            this.GameLength = gamelength;
            this.PassAverage = passAverage;
            this.PassTimes = passTimes;
            this.Hp = hp;
            this.Atk = atk;
            this.Ac = ac;
            this.Fury = fury;
        }

        public int GameLength;
        public int PassAverage;
        public int PassTimes;
        public int Hp;
        public int Atk;
        public int Ac;
        public int Fury;
    }
}
