/*
 * Shows the recorded clears for the current game mode, one row per PassInfo entry read from the
 * saved unlock data. SetWindowActive locks other controls through ControlDayTime, keeps an
 * optional callback and builds the rows with CreateItems. SetWindowNative destroys the rows, runs
 * and clears the callback, releases control and hides the window; the Go button and the player's
 * idle, death and cell events also call it. Each row gives its equipment list to the PassInfoUITip
 * children and names each child after its index, so the tip can find the matching equipment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Class;
using RensaNix.SyreTia.Data.Equip;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;

namespace RensaNix.SyreTia.Map
{
    /// <summary>
    /// Plain record of one clear; Time is in seconds, as CreateItems reads it through
    /// TimeSpan.FromSeconds.
    /// </summary>
    public class PassInfo
    {
        /// <summary>
        /// 难度
        /// </summary>
        public int Mode;
        /// <summary>
        /// 通关时的难度等级
        /// </summary>
        public int HardLevel;
        public String Username;
        public int Time;
        public ArchiveRoleData PlayerInfo;
        public List<ArchiveEquipmentData> Equips;

        public PassInfo(int mode, int hardLevel, string username, int time, ArchiveRoleData player, List<ArchiveEquipmentData> equips)
        {
            Mode = mode;
            HardLevel = hardLevel;
            Username = username;
            Time = time;
            PlayerInfo = player;
            Equips = equips;
        }
    }

    /// <summary>
    /// 通关信息窗口管理器
    /// </summary>
    public class PassInfoUIManager : GameManagerComponent
    {
        /// <summary>
        /// Callback stored by SetWindowActive and invoked once by the next SetWindowNative, which
        /// then clears it.
        /// </summary>
        protected EndAction _cb;

        public GameObject Item;
        public Sprite NullImage;
        public Vector3 TipEquipPos = Vector3.zero;

        private Button _go;
        private Transform _itemContainer;
        private GameObject _notPass;
        private DataManager dataM;
        private ControlDayTime controlM;
        // 通关信息
        List<PassInfo> pass;

        protected override void Awake()
        {
            base.Awake();
            _notPass = transform.Find("Panel/Scroll View/NotPass").gameObject;
            _itemContainer = transform.Find("Panel/Scroll View/Viewport/Content");
            _go = transform.Find("Panel/Go/Button").GetComponent<Button>();
            // The Go button closes the window through the same path as the other close events.
            _go.onClick.AddListener(SetWindowNative);
        }

        #region Mono内置函数

        private void Start()
        {
            dataM = GameManagerEntry.GetManager<DataManager>();
            controlM = GameManagerEntry.GetManager<ControlDayTime>();
            GameDef.Get.Player.OnSendIdleEvtAction += _ => SetWindowNative();
            GameDef.Get.Player.OnDeadAction += SetWindowNative;
            GameDef.Get.Player.ShowCellAction += SetWindowNative;
        }

        #endregion

        /// <summary>
        /// 制作物品
        /// </summary>
        public void CreateItems()
        {
            // 获得当前模式的通关信息
            var mode = SingletonBehaviour<LoadSave>.Instance.Unlock.Cmode;
            // Keeps only entries recorded in the current mode and sorts them by HardLevel, then by
            // Time, both ascending. For example, (2, 300), (1, 900), (1, 400) come out as (1,
            // 400), (1, 900), (2, 300).
            pass = SingletonBehaviour<LoadSave>.Instance.Unlock.PassInfoList.Where(x => x.Mode == mode).ToList();
            // 排序
            pass.Sort((t1, t2) => t1.HardLevel == t2.HardLevel ? t1.Time.CompareTo(t2.Time) : t1.HardLevel.CompareTo(t2.HardLevel));
            // 如果没有通关信息，显示提示
            if (pass == null || pass.Count == 0)
            {
                _notPass.SetActive(true);
                return;
            }
            else
            {
                _notPass.SetActive(false);
            }
            // 遍历通过信息，生成对应的物体
            for (int i = 0; i < pass.Count; i++)
            {
                GameObject go = Instantiate(Item, _itemContainer, false);
                Transform content = go.transform.Find("BgContent");
                // 难度
                string modeName = string.Empty;
                // Mode 0 shows the easy label, mode 1 shows the hard label followed by the level,
                // and any other mode gets an empty label.
                if (mode == 0)
                {
                    modeName = I2.Loc.ScriptLocalization.UI_Start_GameMode.Mode_Easy;
                }
                else if (mode == 1)
                {
                    modeName = I2.Loc.ScriptLocalization.UI_Start_GameMode.Mode_Hard + pass[i].HardLevel;
                }

                content.Find("mode").GetComponent<TextMeshProUGUI>().text = modeName;
                // 姓名
                content.Find("UserName").GetComponent<TextMeshProUGUI>().text = pass[i].Username;
                // 通关时间
                TimeSpan ts = TimeSpan.FromSeconds(pass[i].Time);
                // Uses the hours component of the TimeSpan, so 3725 seconds shows 01:02:05 and
                // whole days are not shown.
                content.Find("Time").GetComponent<TextMeshProUGUI>().text = $"{ts.Hours:D2}:{ts.Minutes:D2}:{ts.Seconds:D2}";
                // 角色名
                ClassData cd = dataM.ClassCache[pass[i].PlayerInfo.Class];
                // 初始加值

                int hp = 0;
                int atk = 0;
                int armor = 0;
                int crit = 0;
                hp += pass[i].PlayerInfo.BaseHp;
                atk += pass[i].PlayerInfo.BaseAttack;
                armor += pass[i].PlayerInfo.InitArmor;
                // Crit is stored as a fraction and shown as a whole percent, truncated separately
                // for each source. For example, a base of 0.05 and one equip at 0.125 add 5 and
                // 12, giving 17%.
                crit += (int)(pass[i].PlayerInfo.Crit * 100);
                // 遍历装备后加值
                List<ArchiveEquipmentData> equips = pass[i].Equips;
                foreach (var equip in equips)
                {
                    ArchiveEquipmentData.GenerateEquipment ee = equip.ToGenerateEquipment();
                    hp += ee.Hp;
                    atk += ee.Attack;
                    armor += ee.InitArmor;
                    crit += (int)(ee.Crit * 100);
                }

                content.Find("Name").GetComponent<TextMeshProUGUI>().text = cd.Name;
                // hp
                content.Find("Hp").GetComponent<TextMeshProUGUI>().text = hp.ToString();
                // 护甲
                content.Find("Armor").GetComponent<TextMeshProUGUI>().text = armor.ToString();
                // 攻击力
                content.Find("Attack").GetComponent<TextMeshProUGUI>().text = atk.ToString();
                // 暴击
                content.Find("Crit").GetComponent<TextMeshProUGUI>().text = $"{crit}%";
                // 技能图标
                var d = dataM.GetActiveAbilityData(pass[i].PlayerInfo.ActiveAbilities[0].Id);
                // Only the first active ability's icon is shown, so PlayerInfo.ActiveAbilities
                // needs at least one entry.
                content.Find("Ability").GetChild(0).GetComponent<Image>().sprite = d.Icon;
                Transform equipContainer = content.Find("Equip");
                // 加载图标后，保存装备信息
                for (int childNumber = 0; childNumber < equipContainer.childCount; childNumber++)
                {
                    // Icons up to the equipment count get the equip icon, the shared list and
                    // their index as their name. Children past that count get NullImage and the
                    // name -1, which PassInfoUITip reads as no equipment.
                    if (childNumber < equips.Count)
                    {
                        equipContainer.GetChild(childNumber).GetComponent<Image>().sprite = equips[childNumber].CastToEquipmentEntity().Icon;
                        equipContainer.GetChild(childNumber).GetComponent<PassInfoUITip>().Equips = equips;
                        // 在PassInfoUITip这个类中，取得Gesture在父物体中的Index
                        equipContainer.GetChild(childNumber).name = childNumber.ToString();
                    }
                    else
                    {
                        equipContainer.GetChild(childNumber).GetComponent<Image>().sprite = NullImage;
                        equipContainer.GetChild(childNumber).name = "-1";
                    }
                }
            }
        }

        /// <summary>
        /// 开启-关闭窗口
        /// </summary>
        public void TogglePassInfoUI()
        {
            if (gameObject.activeSelf)
            {
                SetWindowNative();
            }
            else
            {
                SetWindowActive(null);
            }
        }

        /// <summary>
        /// 设置窗口可见
        /// </summary>
        public void SetWindowActive(EndAction func)
        {
            if (!gameObject.activeSelf)
            {
                // Runs only while the window is hidden, so EnterOther, storing the callback and
                // building the rows happen once per opening.
                controlM.EnterOther();
                _cb = func;
                CreateItems();
                gameObject.SetActive(true);
            }
        }

        public void SetWindowNative()
        {
            // 摧毁所有子元素
            for (int i = _itemContainer.childCount - 1; i >= 0; --i)
            {
                // The rows are destroyed so the next CreateItems starts from an empty container.
                Destroy(_itemContainer.GetChild(i).gameObject);
            }
            // 可能有回调函数，完成回调
            if (_cb != null)
            {
                _cb();
                _cb = null;
            }
            // 解锁控制
            controlM.LeaveOther();
            // 窗口可见性关闭
            gameObject.SetActive(false);
        }
    }
}
