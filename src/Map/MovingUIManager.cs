/*
 * Drives the map screen's heads-up display. Awake looks up fixed child paths under this transform
 * and caches the buttons, texts and renderers found there. Start then wires them to events from
 * the player, the board and the mission object. Player events push money, hunger and HP into texts
 * and shader-driven bars, and idle events switch the role-info and mission-award buttons on or
 * off. Mission callbacks live in static actions on MissionSingle, so Start clears them before
 * subscribing. Each bar keeps its running DOTween tween in a field, so a new value can kill the
 * old tween before starting another.
 */
using DG.Tweening;
using I2.Loc;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Christina;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.OptionMenu;

namespace RensaNix.SyreTia.Map
{
    public class MovingUIManager : GameManagerComponent
    {
        /// <summary>
        /// Ease and duration shared by the HP, hunger and time tweens; the progress marker in
        /// MovePlayerProgress uses its own InSine ease and EndTime instead.
        /// </summary>
        [SerializeField] Ease _ease = Ease.OutSine;
        [SerializeField] float _during = 1f;

        public int EndPoint;
        /// <summary>
        /// Travel time for the whole progress bar; MovePlayerProgress scales it by path / RoundMax,
        /// e.g. EndTime 3, path 2, max 5 gives 1.2 seconds.
        /// </summary>
        public float EndTime;
        /// <summary>
        /// Added to Money on a refresh, so being negative it deducts 10; the confirmation text
        /// shows the negated value, 10.
        /// </summary>
        public readonly int RefreshMissionMoney = -10;
        /// <summary>
        /// Each array is a base value at [0] plus a per-step value at [1]: e.g. WidthWithMaxRound
        /// {200, 50} with RoundMax 5 gives width 200 + 4 * 50 = 400, and MoveToPoints places the
        /// player at [0] + [1] * path.
        /// </summary>
        public float[] WidthWithMaxRound, MoveToPoints, BossPoints;

        private BoardManager boardM;
        private DataManager dataM;
        private ChristinaManager christinaM;
        private OptionMenuManager optionM;
        private FaithUIManager faithM;
        private ItemTipUIManager tipUIM;

        private Transform _coin;
        private Transform _continueContainer;
        private Button _roleInfoButton;
        private Animator _roleInfoAnimator;
        private Button _menuButton;
        private Button _endlessButton;
        private Button _passInfoButton;
        private Transform _curse;
        private TextMeshProUGUI _starveText, _hpText, _moneyText;
        private List<TextMeshProUGUI> _propertyTexts;
        //时间
        const float maxScaleX = 1;
        private Renderer _timeMaterial, _hpMaterial, _starveMaterial;
        /// <summary>
        /// Kept so that SetHp, SetStarve and SetTime can kill a tween that is still running before
        /// starting a new one.
        /// </summary>
        private Tween tweenHp = null, tweenStarve = null, tweenTime = null;

        //进度条
        private Transform _player, _barImage, _boss;
        private TextMeshProUGUI _modeText, _killedBoss;

        //Go
        private Button _go, _goBattle;

        //Mission
        private TextMeshProUGUI _missionDesc, _awardDesc;
        private Button _getMissionAward, _refreshMission;

        protected override void Awake()
        {
            base.Awake();

            _continueContainer = transform.Find("ContinueEvents/Viewport/Content");
            _starveText = transform.Find("TimeHpStarve/Bars/Canvas/StarveText").GetComponent<TextMeshProUGUI>();
            _hpText = transform.Find("TimeHpStarve/Bars/Canvas/HpText").GetComponent<TextMeshProUGUI>();
            _propertyTexts = new List<TextMeshProUGUI>();
            // Takes only odd-index children of Detail, so _propertyTexts[k] is child 2k+1; six
            // children give texts from children 1, 3 and 5, which SetForeverEvent then addresses
            // by index.
            for (int i = 1; i < transform.Find("PropertyForever/Detail").childCount; i+=2)
            {
                _propertyTexts.Add(transform.Find("PropertyForever/Detail").GetChild(i).GetComponent<TextMeshProUGUI>());
            }

            var rightButtons = transform.Find("RightButtons");
            _coin = rightButtons.Find("Money");
            _moneyText = _coin.Find("Text").GetComponent<TextMeshProUGUI>();
            _roleInfoButton = rightButtons.Find("RoleInfoButton").GetComponent<Button>();
            _roleInfoButton.onClick.AddListener(CleanAbility);
            _roleInfoAnimator = rightButtons.Find("RoleInfoButton").GetComponent<Animator>();
            _menuButton = rightButtons.Find("MenuButton").GetComponent<Button>();
            _menuButton.onClick.AddListener(ToggleMenuButton);
            _endlessButton = rightButtons.Find("EndlessButton").GetComponent<Button>();
            _endlessButton.onClick.AddListener(ToggleEndlessButton);
            // Both buttons start hidden; EndButtonActive shows one of them once OnBoardLoad
            // reports the mode.
            _endlessButton.gameObject.SetActive(false);
            _passInfoButton = rightButtons.Find("PassInfoButton").GetComponent<Button>();        
            _passInfoButton.gameObject.SetActive(false);

            _go = rightButtons.Find("Go").GetComponent<Button>();
            _go.onClick.AddListener(Go);
            _goBattle = rightButtons.Find("GoBattle").GetComponent<Button>();
            _goBattle.onClick.AddListener(GoBattle);

            _curse = rightButtons.Find("Curses");

            _hpMaterial = transform.Find("TimeHpStarve/Bars/Canvas/HpBar").GetComponent<Renderer>();
            _starveMaterial = transform.Find("TimeHpStarve/Bars/Canvas/StarveBar").GetComponent<Renderer>();
            _timeMaterial = transform.Find("TimeHpStarve/Bars/Time").GetComponent<Renderer>();

            _player = transform.Find("ProgressBar/Image/Player");
            _boss = transform.Find("ProgressBar/Image/Boss");
            _barImage = transform.Find("ProgressBar/BarImage");
            _modeText = transform.Find("TimeHpStarve/Mode").GetComponent<TextMeshProUGUI>();
            _killedBoss = transform.Find("ProgressBar/Image/Boss/KilledBoss").GetComponent<TextMeshProUGUI>();

            _missionDesc = transform.Find("Mission/MissionDesc").GetComponent<TextMeshProUGUI>();
            _awardDesc = transform.Find("Mission/AwardDesc").GetComponent<TextMeshProUGUI>();
            _getMissionAward = transform.Find("Mission/GetRewardButton").GetComponent<Button>();
            _refreshMission = transform.Find("Mission/RefreshButton").GetComponent<Button>();
        }

        private void Start()
        {
            // These manager fields stay null until Start runs, so the handlers below that use them
            // must not fire earlier.
            boardM = GameManagerEntry.GetManager<BoardManager>();
            dataM = GameManagerEntry.GetManager<DataManager>();
            christinaM = GameManagerEntry.GetManager<ChristinaManager>();
            optionM = GameManagerEntry.GetManager<OptionMenuManager>();
            faithM = GameManagerEntry.GetManager<FaithUIManager>();
            tipUIM = GameManagerEntry.GetManager<ItemTipUIManager>();

            var p = GameDef.Get.Player;
            // Entering idle enables the role-info button and the award button; sending an idle
            // event disables both again.
            p.InIdleAction += EnableRoleInfoButton;
            p.InIdleAction += () => SetMissionInteractableOrNot(true);
            p.OnSendIdleEvtAction += _ => DisableRoleInfoButton();
            p.OnSendIdleEvtAction += _ => SetMissionInteractableOrNot(false);

            p.MoveEndAction += MovePlayerProgress;

            p.OnMoneyChange += (_, money) => SetMoney(money);
            p.OnStarveChange += (_, starve) => SetStarve(starve);
            p.OnUpdateHp += SetHp;

            boardM.OnBoardLoad += EndButtonActive;
            boardM.OnBoardLoad += CursesButtonActive;

            var mission = GameDef.Get.MissionIns;
            // Bars animate toward the new values whenever the player moves or their money, hunger
            // or HP change.
            MissionSingle.CanGetAwardAction = null;//此处用清理掉原注册进去的事件，避免重复
            MissionSingle.CanGetAwardAction += CanGetMissionAward;

            // On mission init the award button is hidden and the refresh button shown, then the
            // award description is written.
            mission.OnInit += _ => SetMissionActiveOrNot(false);
            mission.OnInit += desc => SetMissionAwardText(desc);

            _refreshMission.onClick.AddListener(() =>
            {

                // Skips opening the prompt while the select window is already showing, which would
                // otherwise add RefreshMission to ClickYesButton a second time.
                if (!tipUIM.SelectUI.gameObject.activeSelf)
                {
                    tipUIM.SelectUI.SetWindowActive(string.Format(ScriptLocalization.Map_Mission_UI_Tip.MissionRefreshDesc, -GameManagerEntry.GetManager<MovingUIManager>().RefreshMissionMoney), false);
                    tipUIM.SelectUI.ClickYesButton += RefreshMission;
                }
            });

            MissionSingle.OnPlus = null;//此处用清理掉原注册进去的事件，避免重复
            MissionSingle.OnPlus += UpdateMission;

            MissionSingle.AfterGetAwardAction = null;//此处用清理掉原注册进去的事件，避免重复
            // After an award is claimed, the mission is re-initialised and the refresh button
            // shown again.
            MissionSingle.AfterGetAwardAction += GameDef.Get.MissionIns.Init;
            MissionSingle.AfterGetAwardAction += () => SetMissionRefreshActiveOrNot(true);
        }

        private void RefreshMission()
        {
            var mission = GameDef.Get.MissionIns;
            // A refresh goes ahead only if money stays at zero or above: with 10 money 10 + (-10)
            // = 0 passes, with 9 nothing happens.
            if (GameDef.Get.Player.Money + RefreshMissionMoney >= 0)
            {
                GameDef.Get.Player.Money += RefreshMissionMoney;
                mission.Init();
            }
        }

        private void Go()
        {
            GameDef.Get.Player.Go();
        }
        private void GoBattle()
        {
            GameDef.Get.GetABattle();
        }
        private void SetMissionInteractableOrNot(bool interactable)
        {
            _getMissionAward.interactable = interactable;
        }
        /// <summary>
        /// Award and refresh buttons are shown as opposites: showing one hides the other.
        /// </summary>
        private void SetMissionActiveOrNot(bool active)
        {
            _getMissionAward.gameObject.SetActive(active);
            SetMissionRefreshActiveOrNot(!active);
        }
        private void SetMissionRefreshActiveOrNot(bool active)
        {
            _refreshMission.gameObject.SetActive(active);
        }

        private void UpdateMission(string desc)
        {
            _missionDesc.text = desc;
        }
        private void SetMissionAwardText(string desc)
        {
            _awardDesc.text = desc;
        }
        /// <summary>
        /// Shows the award button and replaces any earlier click handler, so each click runs only
        /// the latest openTreasure; the click hides both mission buttons before invoking it.
        /// </summary>
        private void CanGetMissionAward(System.Action openTreasure)
        {
            SetMissionActiveOrNot(true);
            _getMissionAward.onClick.RemoveAllListeners();
            _getMissionAward.onClick.AddListener(() =>
            {
                SetMissionActiveOrNot(false);
                SetMissionRefreshActiveOrNot(false);
                openTreasure?.Invoke();//the next callback；之前允许空的，所以这里要验证一下
            });
        }

        /// <summary>
        /// Only in mode 5 is the label filled with the endless world round; any other mode hides it
        /// and returns.
        /// </summary>
        public void SetCurrentKilledBoss()
        {
            int mode = SingletonBehaviour<LoadSave>.Instance.Unlock.Cmode;
            if (mode != 5)
            {
                _killedBoss.gameObject.SetActive(false);
                return;
            }
            _killedBoss.text = SingletonBehaviour<LoadSave>.Instance.Unlock.EndlessUpNewIns.GetWorldRound().ToString();
        }
        /// <summary>
        /// Modes outside the three cases leave the label empty; Hard appends the level, e.g. level
        /// 3 gives the Hard label followed by "3".
        /// </summary>
        public void SetCurrentMode()
        {
            string text = string.Empty;
            int mode = SingletonBehaviour<LoadSave>.Instance.Unlock.Cmode;
            int hardLevel = SingletonBehaviour<LoadSave>.Instance.Unlock.HardLevel;
            switch ((Mode)mode)
            {
                case Mode.Simple: text = ScriptLocalization.UI_Start_GameMode.Mode_Easy; break;
                case Mode.Hard: text = $"{ScriptLocalization.UI_Start_GameMode.Mode_Hard}{hardLevel}"; break;
                case Mode.Endless: text = ScriptLocalization.UI_Start_GameMode.Mode_Infinite; break;
            }
            _modeText.text = text;
        }

        /// <summary>
        /// Index 2 is shown as a percentage with one decimal, e.g. 0.125 becomes "+12.5%"; other
        /// indexes are rounded to whole numbers, e.g. 3 becomes "+3" and -2 becomes "-2". Zero
        /// counts as non-negative and gets a plus sign. The index must lie within _propertyTexts.
        /// </summary>
        public void SetForeverEvent(int index, float value)
        {
            if (index == 2)
            {
                Debug.Log($"#MovingUI# 永久事件设置值: {value}");
                _propertyTexts[index].text = $"{((value >= 0) ? "+" : string.Empty)}{value * 100:N1}%";
            }
            else
            {
                _propertyTexts[index].text = $"{((value >= 0) ? "+" : string.Empty)}{value:0}";
            }
        }

        public void ToggleMenuButton()
        {
            optionM.ToggleOptions();
        }
        public void ToggleEndlessButton()
        {   
            faithM.Toggle();
        }

        /// <summary>
        /// The curse button is hidden only in Simple mode.
        /// </summary>
        public void CursesButtonActive(int mode)
        {
            bool value = mode == (int)Mode.Simple ? true : false;
            _curse.gameObject.SetActive(!value);
        }
        /// <summary>
        /// Endless mode shows the endless button and hides pass info; every other mode does the
        /// reverse.
        /// </summary>
        public void EndButtonActive(int mode)
        {
            bool value = mode == (int)Mode.Endless ? true : false;
            _endlessButton.gameObject.SetActive(value);
            _passInfoButton.gameObject.SetActive(!value);
        }

        public void DisableRoleInfoButton()
        {
            _roleInfoButton.interactable = false;
        }
        public void EnableRoleInfoButton()
        {
            _roleInfoButton.interactable = true;
        }

        public Transform GetContinueContainer()
        {
            return _continueContainer;
        }
        public Vector3 GetRoleInfoButtonPos()
        {
            return _roleInfoButton.transform.position;
        }
        public Vector3 GetCoinButtonPos()
        {
            return _coin.position;
        }

        /// <summary>
        /// Plays the back animation from its start only while layer 0 is in the "xinjineng_daiji"
        /// state; in any other state a click changes nothing here.
        /// </summary>
        public void CleanAbility()
        {
            if (_roleInfoAnimator.GetCurrentAnimatorStateInfo(0).IsName("xinjineng_daiji"))
            {
                _roleInfoAnimator.Play("xinjineng_back", 0, 0);
            }
        }

        /// <summary>
        /// Restarts the pop-out animation from frame 0, even if it is already playing.
        /// </summary>
        public void AddNewAbility()
        {
            _roleInfoAnimator.Play("xinjineng_tanchu", 0, 0);
        }

        /// <summary>
        /// Sizes the bar and places the boss from RoundMax, with a fixed height of 90, then resets
        /// and moves the player marker.
        /// </summary>
        public void InitProgressBar()
        {
            int max = boardM.LevelData.RoundMax;
            _barImage.GetComponent<RectTransform>().sizeDelta = new Vector2(WidthWithMaxRound[0] + (max - 1) * WidthWithMaxRound[1], 90);
            _boss.localPosition = new Vector3(BossPoints[0] + (max - 1) * BossPoints[1], 0, 0);
            InitPlayerProgress();
        }

        public void InitPlayerProgress()
        {
            _player.localPosition = new Vector3(MoveToPoints[0], 0, 0);
            MovePlayerProgress();
        }

        /// <summary>
        /// A path of 0 uses a rate of 0.1 rather than 0, so moving back to the start still takes a
        /// tenth of EndTime. The tween starts after a 0.2 second delay.
        /// </summary>
        public void MovePlayerProgress()
        {
            int path = boardM.GetCurrentPath();
            int max = boardM.LevelData.RoundMax;
            float rate = (float)path / max;
            if (path == 0)
            {
                rate = 0.1f;
            }
            DOTween.To(
                () =>
                {
                    return _player.localPosition;
                },
                x =>
                {
                    _player.localPosition = x;
                },
                new Vector3(MoveToPoints[0] + MoveToPoints[1] * path, 0, 0),
                EndTime * rate).SetDelay(0.2f).SetEase(Ease.InSine);

                                
        }

        public void SetMoney(int value)
        {
            _moneyText.text = value.ToString();
        }

        /// <summary>
        /// The bar rate is HP over MaxHp, e.g. 30 / 40 gives 0.75, before scaling by maxScaleX.
        /// </summary>
        public void SetHp()
        {
            var hp = christinaM.Player.Hp;
            if(tweenHp != null && tweenHp.IsPlaying())
            {
                tweenHp.Kill();
                tweenHp = null;
            }
            _hpText.text = $"{hp.ToString()}/{christinaM.Player.MaxHp}";
            float rate = (float)hp / christinaM.Player.MaxHp;
            LerpToHp(_hpMaterial.material, maxScaleX * rate);
        }

        /// <summary>
        /// The getter returns the shader value captured when the tween is created, so each tween
        /// runs from the bar's current _line value to tgt.
        /// </summary>
        private void LerpToHp(Material material, float tgt)
        {
            float now = material.GetFloat("_line");

            tweenHp = DOTween.To(
                () =>
                { return now; },
                x =>
                { material.SetFloat("_line", x); },
                tgt, _during).SetEase(_ease);

        }

        /// <summary>
        /// The text truncates hunger, e.g. 37.8 shows as 37, while the bar rate keeps the fraction.
        /// </summary>
        public void SetStarve(float starve)
        {
            if (tweenStarve != null && tweenStarve.IsPlaying())
            {
                tweenStarve.Kill();
                tweenStarve = null;
            }
            _starveText.text = $"{((int)starve).ToString()}/{GameDef.Get.InitStarve}";
            float rate = starve / GameDef.Get.InitStarve;
            LerpToStarve(_starveMaterial.material, maxScaleX * rate);

        }

        private void LerpToStarve(Material material, float tgt)
        {
            float now = material.GetFloat("_line");

            tweenStarve = DOTween.To(
                () =>
                { return now; },
                x =>
                { material.SetFloat("_line", x); },
               tgt, _during).SetEase(_ease);
        }

        public void SetTime(float time)
        {
            if(tweenTime != null && tweenTime.IsPlaying())
            {
                tweenTime.Kill();
                tweenTime = null;
            }
            LerpToTime((int)time);

        }

        /// <summary>
        /// The offset target is 1 - time / OneDay, e.g. OneDay 100 and time 25 give 0.75.
        /// </summary>
        private void LerpToTime(int time)
        {
            Vector2 offset = _timeMaterial.material.GetTextureOffset("_tex");

            float rate = 1f - (float)time / GameDef.Get.OneDay;
            // If the target is above the current offset, e.g. offset 0.2 and target 0.9, a tween
            // toward 0 is started first. offset.y is then set to 1 for the tween that follows.
            // Both getter lambdas share the captured offset, and only the last tween is kept in
            // tweenTime.
            if(rate > offset.y)
            {
                tweenTime = DOTween.To(
                () =>
                { return offset.y; },
                x =>
                { _timeMaterial.material.SetTextureOffset("_tex", new Vector2(0, x)); },
                0f, _during).SetEase(_ease);
                offset.y = 1f;
            }
            

            tweenTime = DOTween.To(
                () =>
                { return offset.y; },
                x =>
                { _timeMaterial.material.SetTextureOffset("_tex", new Vector2(0, x)); },
               rate, _during).SetEase(_ease);
        }
    }
}
