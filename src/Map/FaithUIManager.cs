/*
 * Runs the endless-mode faith upgrade screen. An optional round banner fades in and out first. The
 * panel then lets the player spend ClickTimes attempts to raise ability levels stored in
 * LoadSave's EndlessUpNewIns. SetWindowActive or ShowOnly sets ClickTimes and refreshes the texts.
 * Each LevelUp click rolls against the ratio that SetOtherText computed, saves only on success,
 * and spends one attempt either way. SetWindowNative closes the screen, runs the stored callback
 * once, and calls LeaveOther to balance the EnterOther made on opening.
 */
using I2.Loc;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.GameFramework.LoadSave;

namespace RensaNix.SyreTia.Map
{
    public class FaithUIManager : GameManagerComponent
    {
        /// <summary>
        /// 回调
        /// </summary>
        protected EndAction _cb = null;
        private Button _go = null;
        private TextMeshProUGUI _clickedTimes = null;
        private TextMeshProUGUI _longestLevel = null;
        private TextMeshProUGUI _cLevel = null;
        private TextMeshProUGUI _killMonsterSum = null;
        private TextMeshProUGUI _killMonsterNow = null;
        private TextMeshProUGUI _nextRound = null;
        private System.Collections.Generic.List<AbilityUI> _abUIs = new System.Collections.Generic.List<AbilityUI>();
        private Transform _panel = null;
        private BoardManager boardM = null;
        private Player playerM = null;
        private ControlDayTime controlM = null;
        /// <summary>
        /// ClickTimes counts the attempts left; every upgrade button is disabled at zero.
        /// </summary>
        private int ClickTimes;
        /// <summary>
        /// These are rich-text colour tags that FaithTip inserts into its tooltip strings.
        /// </summary>
        [SerializeField]
        public string FaithColorLower = "<color =#AE250A>";
        public string FaithColorHigher = "<color =#00250A>";
        /// <summary>
        /// 重写父类方法
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            _panel = transform.Find("Panel");
            _go = _panel.Find("Go/Button").GetComponent<Button>();
            _go.onClick.AddListener(SetWindowNative);

            _longestLevel = _panel.Find("Bg0/LongestLevel/TextMeshPro Text").GetComponent<TextMeshProUGUI>();
            _cLevel = _panel.Find("Bg0/NowLevel/TextMeshPro Text").GetComponent<TextMeshProUGUI>();
            _killMonsterSum = _panel.Find("Bg0/KillMonsterSum/TextMeshPro Text").GetComponent<TextMeshProUGUI>();
            _killMonsterNow = _panel.Find("Bg0/KillMonsterNow/TextMeshPro Text").GetComponent<TextMeshProUGUI>();

            _clickedTimes = _panel.Find("Bg1/KilledBoss").GetComponent<TextMeshProUGUI>();
            Transform bg2 = _panel.Find("Bg2");
            // Creates one AbilityUI per child of Bg2. Child i must contain Bg{i}/AbIcon/Image,
            // Bg{i}/Level, SuccessRatio/TextMeshPro Text and a button B{i}. LevelUp reads that
            // button name's digit to find its entry, so names and order must match.
            for (int i = 0; i < bg2.childCount; i++)
            {
                _abUIs.Add(new AbilityUI());
                _abUIs[i].Sprite = bg2.GetChild(i).Find("Bg" + i + "/AbIcon/Image").GetComponent<Image>();
                _abUIs[i].SuccessRatio = bg2.GetChild(i).Find("SuccessRatio/TextMeshPro Text").GetComponent<TextMeshProUGUI>();
                _abUIs[i].Level = bg2.GetChild(i).Find("Bg" + i + "/Level").GetComponent<TextMeshProUGUI>();
                _abUIs[i].UpLevel = bg2.GetChild(i).Find("B" + i).GetComponent<Button>();
                _abUIs[i].UpLevel.onClick.AddListener(LevelUp);
                // The Light highlight starts hidden; FaithLight toggles it on hover.
                _abUIs[i].UpLevel.transform.parent.Find("Light").gameObject.SetActive(false);
            }

            _nextRound = transform.Find("OpenNextRound").GetComponent<TextMeshProUGUI>();
            // The round banner stays hidden until OpenNextRound.
            _nextRound.gameObject.SetActive(false);
        }

        void Start()
        {
            boardM = GameManagerEntry.GetManager<BoardManager>();
            playerM = GameDef.Get.Player;
            controlM = GameManagerEntry.GetManager<ControlDayTime>();
        }

        /// <summary>
        /// 打开新的一轮
        /// </summary>
        public void OpenNextRound(EndAction _cb)
        {
            _nextRound.text = string.Format(
           ScriptLocalization.UI_Faith.OpenRound,
           this.boardM.GetRound());
            // Alpha starts at 0 so the banner fades in from invisible. It takes 2 s to appear and
            // 2 s to vanish while the panel is hidden.
            _nextRound.color = new Color(_nextRound.color.r, _nextRound.color.g, _nextRound.color.b, 0);
            _nextRound.gameObject.SetActive(true);
            _panel.gameObject.SetActive(false);
            gameObject.SetActive(true);
            controlM.EnterOther();
            _nextRound.DOFade(1, 2.0f).OnComplete(() =>
            {
                _nextRound.DOFade(0, 2.0f).OnComplete(() =>
                {
                    // Deactivating the object first lets SetWindowActive's activeSelf check pass.
                    // bEnter is false because EnterOther was already called when the banner
                    // opened.
                    gameObject.SetActive(false);
                    _nextRound.gameObject.SetActive(false);
                    _panel.gameObject.SetActive(true);
                    SetWindowActive(_cb, true, false);
                });
            });
        }

        /// <param name="index"></param>
        /// <returns></returns>
        public AbilityUI GetAbiInfo(int index)
        {
            // The index is not range-checked against the Bg2 children.
            return _abUIs[index];
        }
        /// <summary>
        /// 提升
        /// </summary>
        private void LevelUp()
        {
            // The clicked button is taken to be the EventSystem's current selection. It is
            // disabled while the click is handled.
            GameObject click = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
            click.GetComponent<Button>().interactable = false;

            string curString = click.name;
            // The button name's second character is a digit: "B2" gives '2' - 48 = 2.
            int index = curString[1] - 48;

            // Random.Range(0, 100) yields 0 to 99, and only rolls above ratio fail. With ratio 30,
            // rolls 0 to 30 succeed, a 31% chance. With ratio 100 the roll never fails.
            if (Random.Range(0, 100) > _abUIs[index].ratio)
            {
                ClickTimes--;
                SetOtherText();
                click.GetComponent<Button>().interactable = true;
                UpdateAbUI();
                return;
            }

            var endless = SingletonBehaviour<LoadSave>.Instance.Unlock.EndlessUpNewIns;
            // Only a successful roll raises the level and saves the unlock data. The failure
            // branch above saves nothing.
            endless.AbiLevel[index]++;

            SingletonBehaviour<LoadSave>.Instance.SaveUnlockOnly();

            ClickTimes--;
            SetOtherText();
            click.GetComponent<Button>().interactable = true;
            // UpdateAbUI runs after the button is re-enabled, so when ClickTimes reaches zero it
            // disables every button, including this one.
            UpdateAbUI();
        }
        /// <summary>
        /// 刷新
        /// </summary>
        private void UpdateAbUI()
        {
            _abUIs.ForEach(x =>
            {
                // Buttons stay enabled only while attempts remain.
                x.UpLevel.interactable = ClickTimes > 0;
            });
        }
        private void SetOtherText()
        {
            _clickedTimes.text = string.Format("x{0}", ClickTimes);
            var endless = SingletonBehaviour<LoadSave>.Instance.Unlock.EndlessUpNewIns;
            // Records a new best round in memory. This method itself does not save it.
            var worldRound = endless.GetWorldRound();
            if (worldRound > endless.WorldRoundMax)
            {
                endless.WorldRoundMax = worldRound;
            }
            _longestLevel.text = string.Format(I2.Loc.ScriptLocalization.UI_Faith.LongestLevel, endless.WorldRoundMax);
            _cLevel.text = string.Format(I2.Loc.ScriptLocalization.UI_Faith.CurrentLevel, endless.GetWorldRound());
            _killMonsterSum.text = string.Format(I2.Loc.ScriptLocalization.UI_Faith.KilledMonsterSum, endless.KilledMonsterSum);
            _killMonsterNow.text = string.Format(I2.Loc.ScriptLocalization.UI_Faith.KilledMonsterNow, endless.KilledMonsterNow);
            for (int i = 0; i < _abUIs.Count; i++)
            {
                int LevelCount = endless.LevelCount;
                int lv = endless.AbiLevel[i];
                // The success ratio is 10 when LevelCount is at most lv; otherwise it is
                // (LevelCount - lv) * 20, capped at 100. With LevelCount 7: lv 5 gives 40, lv 1
                // gives 120 capped to 100, and lv 7 gives 10.
                int temp = LevelCount <= lv ? 10 : (LevelCount - lv) * 20;
                if (temp > 100)
                {
                    temp = 100;
                }
                _abUIs[i].SuccessRatio.text = string.Format(I2.Loc.ScriptLocalization.UI_Faith.SuccessRatio, temp);
                _abUIs[i].ratio = temp;
                _abUIs[i].Level.text = string.Format(I2.Loc.ScriptLocalization.UI_Faith.Level, lv);
            }
        }
        /// <summary>
        /// 设置是否显示页面
        /// </summary>
        /// <param name="func">完成回调</param>
        /// <param name="pass">是否通过了当前难度</param>
        public void SetWindowActive(EndAction func, bool pass, bool bEnter)
        {
            // A call while the window is already shown does nothing, so the existing callback and
            // control state are kept.
            if (gameObject.activeSelf == false)
            {
                if (bEnter)
                {
                    controlM.EnterOther();
                }
                //回调
                _cb = func;
                EndlessUpNew endless = SingletonBehaviour<LoadSave>.Instance.Unlock.EndlessUpNewIns;
                // Passing grants the full MaxLevelInEndless attempts. Otherwise the attempts are
                // LevelCount modulo that value; with a maximum of 5 and LevelCount 12, that gives
                // 2.
                ClickTimes = !pass ? endless.LevelCount % GameDef.Get.MaxLevelInEndless : GameDef.Get.MaxLevelInEndless;
                UpdateAbUI();
                SetOtherText();
                gameObject.SetActive(true);
            }
        }
        /// <summary>
        /// 直接关闭页面
        /// </summary>
        public void SetWindowNative()
        {
            // Clears the player's unlocked-equipment list, which
            // EquipBarUIManager.UnlockEquipsCountDown fills, before the callback runs. The
            // callback is nulled afterwards so it fires at most once per opening.
            playerM.ClearUnlockEquip();
            if (_cb != null)
            {
                _cb();
                _cb = null;
            }
            // LeaveOther runs on every close, matching the EnterOther made by whichever path
            // opened the window.
            controlM.LeaveOther();
            gameObject.SetActive(false);
        }
        /// <summary>
        /// 直接打开页面
        /// </summary>
        public void ShowOnly()
        {
            controlM.EnterOther();
            // A view-only opening with no attempts. Unlike SetWindowActive, it does not check
            // whether the window is already active.
            ClickTimes = 0;
            UpdateAbUI();
            SetOtherText();
            gameObject.SetActive(true);
        }

        /// <summary>
        /// 切换状态
        /// </summary>
        public void Toggle()
        {
            // Toggle checks activeSelf, so it only opens a closed window and only closes an open
            // one.
            if (gameObject.activeSelf)
            {
                SetWindowNative();
            }
            else
            {
                ShowOnly();
            }
        }
    }
}
