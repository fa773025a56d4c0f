/*
 * Runs the build-up screen shown between levels and after a death, where the player previews the
 * next boss, unlocks equipment and, after a death, picks a class and active ability.
 * SetWindowActive fills every panel (choose grid, paged show grid, level, mode, player and boss
 * preview) and shows the window; SetWindowNative runs the stored callback and hides it again.
 * Show-cell clicks open a confirm dialog on itemUIM.SelectUI whose Yes handler spends coins, marks
 * the entry unlocked and copies it into the first free unlocked choose slot. The _lock and
 * _lockChoose flags block further clicks until a dialog handler releases them. Start must have
 * resolved the managers before SetWindowActive is called, and _equipsShowList holds entries only
 * once ResetEquipsShowList has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RensaNix.SyreTia.Ability.Active;
using RensaNix.SyreTia.Audio;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Class;
using RensaNix.SyreTia.Data.Equip;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Christina;
using RensaNix.SyreTia.GameFramework.IAP;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.OptionMenu;
using RensaNix.SyreTia.Utility;
using UnityEngine.UI;
using RensaNix.SyreTia.Item.Equipment;
using TMPro;
using DG.Tweening;
using UnityEngine.EventSystems;
using UniRx;
using Sirenix.OdinInspector;

namespace RensaNix.SyreTia.Map
{
    public class BuildUpUIManager : GameManagerComponent
    {
        #region BaseInfo

        /// <summary>
        /// Callback given to SetWindowActive. It runs at most once: SetWindowNative calls and
        /// clears it on close, and a later SetWindowActive calls and clears any callback still
        /// pending.
        /// </summary>
        protected Action _cb;

        /// <summary>
        /// Raised by InitChooseUI on each open. A true Result hides the choose grid behind the
        /// "can't build up" text, but only when not dead. With no subscriber it counts as false;
        /// with several, the delegate returns the last handler's result.
        /// </summary>
        public event Func<CurseResult> OnInitChooseUI;

        [SerializeField]
        public readonly int CellCount = 12;

        [SerializeField]
        private Sprite _spriteLock;

        [SerializeField]
        private Sprite _spriteMask;

        /// <summary>
        /// Selects the legend list over the simple list in SetEquipsWithType.
        /// </summary>
        private bool _bLegend;

        /// <summary>
        /// True lists passive equipment, the Gem button; false lists the rest, the Equip button. It
        /// is also passed to the dataM list getters.
        /// </summary>
        private bool _bPassive;

        /// <summary>
        /// When true, SetEquipsWithType drops entries whose show state is below 1, leaving only
        /// unlocked ones.
        /// </summary>
        private bool _bUnlock;

        /// <summary>
        /// One BuildData per child of EquipChoose, at the same index as its UI cell. Indices 0–2
        /// hold passive equipment and 3–5 the rest, as IfChooseFull, GetFirstNullCell and
        /// InitChooseUI assume.
        /// </summary>
        private List<BuildData> _equipsChooseList;

        /// <summary>
        /// One entry per equipment id above 1000 in EquipmentDataCache. State 1 means unlocked and
        /// 0 means locked, set from save data in InitShowUI.
        /// </summary>
        private List<BuildData> _equipsShowList;

        public List<BuildData> EquipsChooseList => _equipsChooseList;

        #endregion

        public Canvas CanvasIns;

        private List<Transform> _equipsChooseListUI;

        private List<Transform> _equipsShowListUI;

        private Transform _shield;

        private Transform _bossInfo;

        private Transform _playerInfo;

        private Material _playerMaterial;

        private TextMeshProUGUI _playerAbilityInfo;

        private TextMeshProUGUI _modeInfo;

        private SpriteRenderer _playerAbilityIcon;

        private Button _playerNextButton, _playerPreButton, _preButton, _nextButton, _go;

        private Animator _playerNextButtonAnim, _playerPreButtonAnim, _preButtonAnim, _nextButtonAnim, _goAnim;

        private TextMeshProUGUI _coin, _level, _player;

        private Button _simpleButton, _legendButton, _allButton, _unlockButton, _gemButton, _equipButton;

        private Animator _simpleAnim, _legendAnim, _allAnim, _unlockAnim, _gemAnim, _equipAnim;

        private Button _menuButton;

        private Animator _abilitySelectAnimator;

        /// <summary>
        /// Index of the clicked show cell within the current page, not within the whole list; add
        /// _startIndex to reach the list.
        /// </summary>
        private int _showCellIndex = 0;

        /// <summary>
        /// Target choose cell for the next YesShow, or -1 when there is none.
        /// </summary>
        private int _chooseCellIndex = 0;

        /// <summary>
        /// List offset of the first show cell on the current page. It is always a multiple of
        /// CellCount and is reset to 0 by RefreshShowUI.
        /// </summary>
        private int _startIndex = 0;

        private Transform _equipChooseBg, _equipShowContainer;

        /// <summary>
        /// Set true by GoEnd after a post-death save so other code can detect that a new run was
        /// committed.
        /// </summary>
        public bool IfGo = false;

        private Transform _shield2;

        // Manager
        private ChristinaManager christinaM;

        private DataManager dataM;

        private LoadingUIManager loadUIM;

        private Player playerM;

        private LearnUIManager learnUIM;

        private ControlUI3DCamera controlM;

        private SteamUtils steamU;

        private AudioManager audioM;

        private OptionMenuManager optionM;

        private ItemTipUIManager itemUIM;

        #region ChooseUI

        /// <summary>
        /// Index into dataM.ClassCache of the class being shown, stepped by UpdateClassId.
        /// </summary>
        private int _currentClassId;

        /// <summary>
        /// Index into the current class's ActiveAbilities. It is reset to 0 on every class switch,
        /// because indices differ per class.
        /// </summary>
        private int _currentAbilityIndex;

        /// <summary>
        /// Set when a class switch starts and cleared only in SetPlayerInfo, so further switch
        /// clicks are ignored until the player info is redrawn.
        /// </summary>
        private bool _buttonLock;

        /// <summary>
        /// Held true while the drop-equipment dialog for a choose cell is open; UnlockChoose clears
        /// it.
        /// </summary>
        private bool _lockChoose;

        #endregion

        #region ShowUI

        /// <summary>
        /// Equipment ids passing the current filters, in display order. Show cell i on the page
        /// maps to entry i + _startIndex.
        /// </summary>
        private List<int> _currentEquipShowList = new List<int>();

        /// <summary>
        /// Show entry behind the open unlock dialog, read later by YesShow for its id and price.
        /// </summary>
        private BuildData _tmpBuild;

        /// <summary>
        /// Icon of the clicked show cell, copied into the choose cell when the purchase is
        /// confirmed.
        /// </summary>
        private Sprite _sprite;

        /// <summary>
        /// Held true while an unlock dialog for a show cell is open. It also blocks the filter
        /// buttons until UnlockShow runs.
        /// </summary>
        private bool _lock;

        #endregion

        #region All Azazel

        /// <summary>
        /// True for the post-death build, which allows class and ability switching and saves a new
        /// role. False for the next-level build, which only saves progress.
        /// </summary>
        private bool _dead;

        #endregion

        #region Star Console

        /// <summary>
        /// Highlight objects under each button's parent, in the order added in Awake.
        /// CloseAllLights hides them all.
        /// </summary>
        private List<GameObject> _lights = new List<GameObject>();

        /// <summary>
        /// Seed loaded into ZzRandom before each piece of equipment is generated for a choose cell,
        /// then incremented, so successive items get different but reproducible rolls.
        /// </summary>
        private int _seed = 0;

        #endregion

        /// <summary>
        /// Resolves every UI element by hierarchy path and wires the button listeners. A missing
        /// path makes Find return null, and the chained GetComponent then throws, so these strings
        /// must match the prefab. base.Awake runs last, after the caches are filled.
        /// </summary>
        protected override void Awake()
        {
            CanvasIns = GetComponent<Canvas>();
            _shield = transform.Find("Shiled");
            _bossInfo = transform.Find("Bg/BossInfo/Parent");
            _modeInfo = transform.Find("Bg/BossInfo/TextMeshPro Text").GetComponent<TextMeshProUGUI>();
            _equipChooseBg = transform.Find("Bg/EquipChooseBg");
            Transform equipChoose = _equipChooseBg.Find("EquipChoose");
            _equipsChooseList = new List<BuildData>();
            _equipsChooseListUI = new List<Transform>();
            // Each child of EquipChoose becomes a choose cell with a blank BuildData at the same
            // index; ClickOnChooseUI later reads the index back from the clicked object's name.
            for (int i = 0; i < equipChoose.childCount; i++)
            {
                _equipsChooseListUI.Add(equipChoose.GetChild(i));
                _equipsChooseListUI[i].GetComponent<Button>().onClick.AddListener(ClickOnChooseUI);
                _equipsChooseListUI[i].Find("Light").gameObject.SetActive(false);
                _equipsChooseList.Add(new BuildData());
            }

            _shield2 = transform.Find("Shiled2");
            _menuButton = transform.Find("Shiled2/MenuButton").GetComponent<Button>();
            _menuButton.onClick.AddListener(ToggleMenu);
            _equipShowContainer = transform.Find("Bg/EquipShowBg/EquipShow");
            _equipsShowList = new List<BuildData>();
            _equipsShowListUI = new List<Transform>();
            // The show cells share one handler, ChooseThisOne, which parses the cell index from
            // the clicked object's name.
            for (int i = 0; i < _equipShowContainer.childCount; i++)
            {
                _equipsShowListUI.Add(_equipShowContainer.GetChild(i));
                _equipsShowListUI[i].GetComponent<Button>().onClick.AddListener(ChooseThisOne);
            }

            _playerInfo = transform.Find("Bg/PlayerFaceBg");
            _playerAbilityInfo = _playerInfo.Find("Description/TextMeshPro Text").GetComponent<TextMeshProUGUI>();
            _playerAbilityIcon = _playerInfo.Find("ActiveAbility/Icon").GetComponent<SpriteRenderer>();
            _abilitySelectAnimator = _playerInfo.Find("ActiveAbility").GetComponent<Animator>();
            _playerMaterial = _playerInfo.Find("PlayerTexture").GetComponent<Renderer>().material;
            _playerNextButtonAnim = transform.Find("Bg/PlayerFaceBg/NextButtonBg").GetComponent<Animator>();
            _playerPreButtonAnim = transform.Find("Bg/PlayerFaceBg/PrevButtonBg").GetComponent<Animator>();
            _playerNextButton = transform.Find("Bg/PlayerFaceBg/NextButtonBg/Next").GetComponent<Button>();
            _playerPreButton = transform.Find("Bg/PlayerFaceBg/PrevButtonBg/Prev").GetComponent<Button>();
            _playerNextButton.onClick.AddListener(NextPlayer);
            _playerPreButton.onClick.AddListener(PrePlayer);
            _preButtonAnim = transform.Find("Bg/NextOrPrev/PrevButtonBg").GetComponent<Animator>();
            _nextButtonAnim = transform.Find("Bg/NextOrPrev/NextButtonBg").GetComponent<Animator>();
            _preButton = transform.Find("Bg/NextOrPrev/PrevButtonBg/Prev").GetComponent<Button>();
            _nextButton = transform.Find("Bg/NextOrPrev/NextButtonBg/Next").GetComponent<Button>();
            _preButton.onClick.AddListener(PreShowPage);
            _nextButton.onClick.AddListener(NextShowPage);
            // Paging stays off until SetEquipsShowCells or a page click finds another page.
            _preButton.interactable = false;
            _nextButton.interactable = false;
            _simpleAnim = transform.Find("Bg/SimpleOrLegend/SimpleButtonBg").GetComponent<Animator>();
            _legendAnim = transform.Find("Bg/SimpleOrLegend/LegendButtonBg").GetComponent<Animator>();
            _allAnim = transform.Find("Bg/AllOrUnlock/AllButtonBg").GetComponent<Animator>();
            _unlockAnim = transform.Find("Bg/AllOrUnlock/UnlockButtonBg").GetComponent<Animator>();
            _gemAnim = transform.Find("Bg/GemOrEquip/GemButtonBg").GetComponent<Animator>();
            _equipAnim = transform.Find("Bg/GemOrEquip/EquipButtonBg").GetComponent<Animator>();
            _simpleButton = transform.Find("Bg/SimpleOrLegend/SimpleButtonBg/Simple").GetComponent<Button>();
            _legendButton = transform.Find("Bg/SimpleOrLegend/LegendButtonBg/Legend").GetComponent<Button>();
            _allButton = transform.Find("Bg/AllOrUnlock/AllButtonBg/All").GetComponent<Button>();
            _unlockButton = transform.Find("Bg/AllOrUnlock/UnlockButtonBg/Unlock").GetComponent<Button>();
            _gemButton = transform.Find("Bg/GemOrEquip/GemButtonBg/Gem").GetComponent<Button>();
            _equipButton = transform.Find("Bg/GemOrEquip/EquipButtonBg/Equip").GetComponent<Button>();
            _simpleButton.onClick.AddListener(OnClickSimple);
            _legendButton.onClick.AddListener(OnClickLegend);
            _allButton.onClick.AddListener(OnClickAll);
            _unlockButton.onClick.AddListener(OnClickUnlock);
            _gemButton.onClick.AddListener(OnClickGem);
            _equipButton.onClick.AddListener(OnClickEquip);
            _goAnim = transform.Find("Bg/GoButtonBg").GetComponent<Animator>();
            _go = transform.Find("Bg/GoButtonBg/Go").GetComponent<Button>();
            _go.onClick.AddListener(GoNow);
            // These highlights are only collected here and hidden by the call below.
            _lights.Add(_playerNextButton.transform.parent.Find("Light").gameObject);
            _lights.Add(_playerPreButton.transform.parent.Find("Light").gameObject);
            _lights.Add(_preButton.transform.parent.Find("Light").gameObject);
            _lights.Add(_nextButton.transform.parent.Find("Light").gameObject);
            _lights.Add(_simpleButton.transform.parent.Find("Light").gameObject);
            _lights.Add(_legendButton.transform.parent.Find("Light").gameObject);
            _lights.Add(_allButton.transform.parent.Find("Light").gameObject);
            _lights.Add(_unlockButton.transform.parent.Find("Light").gameObject);
            _lights.Add(_gemButton.transform.parent.Find("Light").gameObject);
            _lights.Add(_equipButton.transform.parent.Find("Light").gameObject);
            _lights.Add(_go.transform.parent.Find("Light").gameObject);
            CloseAllLights();
            _coin = transform.Find("Bg/CoinsBg/CoinsText").GetComponent<TextMeshProUGUI>();
            _level = transform.Find("Bg/LevelInfo/Text").GetComponent<TextMeshProUGUI>();
            _player = transform.Find("Bg/PlayerInfo/Text").GetComponent<TextMeshProUGUI>();
            base.Awake();
        }

        public void CloseAllLights()
        {
            Debug.Log("#BUild# AllNative?");
            _lights.ForEach((x) => { x.SetActive(false); });
        }

        /// <summary>
        /// Resolves the other managers. Every later method that uses them needs Start to have run
        /// first.
        /// </summary>
        private void Start()
        {
            christinaM = GameManagerEntry.GetManager<ChristinaManager>();
            dataM = GameManagerEntry.GetManager<DataManager>();
            loadUIM = GameManagerEntry.GetManager<LoadingUIManager>();
            playerM = GameDef.Get.Player;
            learnUIM = GameManagerEntry.GetManager<LearnUIManager>();
            controlM = GameManagerEntry.GetManager<ControlUI3DCamera>();
            audioM = GameManagerEntry.GetManager<AudioManager>();
            optionM = GameManagerEntry.GetManager<OptionMenuManager>();
            itemUIM = GameManagerEntry.GetManager<ItemTipUIManager>();
            // Keeps the coin label in step with every money change, including the deduction in
            // YesShow.
            playerM.OnMoneyChange += (_, money) => { SetCoin(money); };
        }

        public void ToggleMenu()
        {
            optionM.ToggleOptions();
        }

        public void SetCoin(int money)
        {
            // The localized template receives the amount as its single argument.
            _coin.text = string.Format(I2.Loc.ScriptLocalization.Data_MapInScript_BuildUpUIManager.BuildIcon, money.ToString());
        }

        private void InitLevelInfo()
        {
            // Shows the restart caption after a death and the next-level caption otherwise.
            _level.text =
                _dead ? I2.Loc.ScriptLocalization.UI_Map_BuildUp.Restart : I2.Loc.ScriptLocalization.UI_Map_BuildUp.Next;
        }

        private void InitModeInfo()
        {
            // Mode values other than the three handled leave the label's previous text in place.
            int mode = SingletonBehaviour<LoadSave>.Instance.ReadMode();
            switch ((Mode)mode)
            {
                case Mode.Simple:
                    _modeInfo.text = I2.Loc.ScriptLocalization.UI_Start_GameMode.Mode_Easy;
                    break;
                case Mode.Hard:
                    _modeInfo.text = I2.Loc.ScriptLocalization.UI_Start_GameMode.Mode_Hard;
                    break;
                case Mode.Endless:
                    _modeInfo.text = I2.Loc.ScriptLocalization.UI_Start_GameMode.Mode_Infinite;
                    break;
            }
        }

        /// <summary>
        /// Starts from the player's current class and looks up the index of its first active
        /// ability's Type within that class, so the screen opens on what the player already has.
        /// </summary>
        private void InitPlayerInfo()
        {
            _currentClassId = christinaM.PlayerRole.ClassId;
            ClassData classData = dataM.ClassCache[_currentClassId];
            int skill = (int)christinaM.Player.ActiveAbilities[0].Type;
            _currentAbilityIndex = classData.GetActiveAbilityIndex(skill);
            SetPlayerInfo();
        }

        public void SetPlayerInfo()
        {
            ClassData classData = dataM.ClassCache[_currentClassId];
            if (_dead)
            {
                _player.text = string.Format(I2.Loc.ScriptLocalization.Data_MapInScript_BuildUpUIManager.BuildPlayerInfo, classData.Name,
                    classData.Hp, classData.InitArmor, classData.Attack, classData.Crit * 100f);
            }
            else
            {
                _player.text = I2.Loc.ScriptLocalization.Data_MapInScript_BuildUpUIManager.BuildNextPlayerInfo;
            }

            // "_tex" is the texture property name expected by the portrait material's shader.
            _playerMaterial.SetTexture("_tex", classData.Image);
            _buttonLock = false;
            SetPlayerAbility();
        }

        /// <summary>
        /// Resolves the ability's description and icon through
        /// BaseActiveAbility.GetSpecificDescriptions, using the current class and ability index.
        /// </summary>
        private void SetPlayerAbility()
        {
            ClassData classData = dataM.ClassCache[_currentClassId];
            ClassData.LevelValueData active = classData.ActiveAbilities[_currentAbilityIndex];
            BaseActiveAbility bActive = BaseActiveAbility.GetSpecificDescriptions(active);
            _playerAbilityInfo.text = bActive.Description;
            _playerAbilityIcon.sprite = bActive.Icon;
        }

        /// <summary>
        /// Plays the new-ability pop-in once per class. It fires only when the class's
        /// AbilityCollect counter is exactly 1 and the ability is unlocked, then sets the counter
        /// to 2 so later opens skip it.
        /// </summary>
        private void InitAbilityAnimator()
        {
            SingletonBehaviour<LoadSave>.Instance.Unlock.InitAbilityCollectAndPassLayerCounter();
            List<int> counters = SingletonBehaviour<LoadSave>.Instance.Unlock.AbilityCollect;
            Debug.Log($"#Build# abilityCount: {counters[_currentClassId]}");
            if (counters[_currentClassId] == 1)
            {
                if (SingletonBehaviour<LoadSave>.Instance.Unlock.AbilityIsUnLock(_currentClassId))
                {
                    AddNewAbility();
                    SingletonBehaviour<LoadSave>.Instance.Unlock.AbilityCollect[_currentClassId] = 2;
                    Debug.Log($"#Build# After: {counters[_currentClassId]}");
                }
            }
        }

        /// <summary>
        /// Steps _currentClassId by i with wraparound; adding count keeps the value non-negative
        /// for i = -1. Class 0 is always accepted, classes 1–3 only when their IAP flag is set, and
        /// any other index is skipped. The loop also stops if it wraps back to the starting class.
        /// </summary>
        private void UpdateClassId(int i)
        {
            int count = dataM.ClassCache.Count;
            int firstIndex = _currentClassId;
            // Example with count 4 and i = -1 from class 0: (0 - 1 + 4) % 4 = 3. If Role3Enable is
            // false, the next step gives 2.
            _currentClassId = (_currentClassId + i + count) % count;
            while (_currentClassId != firstIndex)
            {
                if (_currentClassId != 0)
                {
                    if (_currentClassId == 1 && IAPManager.Role1Enable ||
                        _currentClassId == 2 && IAPManager.Role2Enable ||
                        _currentClassId == 3 && IAPManager.Role3Enable)
                    {
                        break;
                    }
                    else
                    {
                        _currentClassId = (_currentClassId + i + count) % count;
                    }
                }
                else
                {
                    break;
                }
            }
        }

        public bool IfDead()
        {
            return _dead;
        }

        /// <summary>
        /// Ability switching is allowed only after a death and once the class's ability is
        /// unlocked. The counters are initialized first so the lookup below has an entry for the
        /// class.
        /// </summary>
        public bool CanUpdateAbilityId()
        {
            if (!_dead) return false;
            SingletonBehaviour<LoadSave>.Instance.Unlock.InitAbilityCollectAndPassLayerCounter();
            Debug.Log($"#Build# classId: {_currentClassId}" + $"counter: {SingletonBehaviour<LoadSave>.Instance.Unlock.AbilityCollect[_currentClassId]}");
            return SingletonBehaviour<LoadSave>.Instance.Unlock.AbilityIsUnLock(_currentClassId);
        }

        /// <summary>
        /// Cycles forward through the class's active abilities. With 3 abilities, index 2 becomes
        /// (2 + 1 + 3) % 3 = 0.
        /// </summary>
        public void UpdateAbilityId()
        {
            ClassData classData = dataM.ClassCache[_currentClassId];
            int count = classData.ActiveAbilities.Count;
            _currentAbilityIndex = (_currentAbilityIndex + 1 + count) % count;
            Debug.Log($"#Build# currentClassId: {_currentAbilityIndex}");
            SetPlayerAbility();
        }
        /// <summary>
        /// Plays the dismiss animation only when layer 0 of the ability animator is in the named
        /// state; otherwise nothing happens.
        /// </summary>
        public void CleanAbility()
        {
            if(_abilitySelectAnimator.GetCurrentAnimatorStateInfo(0).IsName("xinjineng_daiji"))
            {
                _abilitySelectAnimator.Play("xinjineng_back", 0, 0f);
            }
        }
        public void AddNewAbility()
        {
            _abilitySelectAnimator.Play("xinjineng_tanchu", 0, 0f);
        }

        /// <summary>
        /// Only the post-death screen allows class changes, and _buttonLock stops repeated clicks.
        /// This updates the class index but does not redraw; SetPlayerInfo must run afterwards to
        /// show the new class and clear the lock.
        /// </summary>
        private void NextPlayer()
        {
            if (!_buttonLock && _dead)
            {
                _buttonLock = true;
                _playerNextButtonAnim.Play("jilei_next_2", -1, 0f);
                _playerInfo.GetComponent<Animator>().Play("huanjuese", -1, 0f);
                _currentAbilityIndex = 0;
                UpdateClassId(1);
                CleanAbility();
            }
        }

        private void PrePlayer()
        {
            if (!_buttonLock && _dead)
            {
                _buttonLock = true;
                _playerPreButtonAnim.Play("jilei_prev_2", -1, 0f);
                _playerInfo.GetComponent<Animator>().Play("huanjuese", -1, 0f);
                _currentAbilityIndex = 0;
                UpdateClassId(-1);
                CleanAbility();
            }
        }

        /// <summary>
        /// Swaps the boss preview. The previous model is given back its Default layer, has its
        /// animator disabled and is returned to its pool. The next boss is then taken from the
        /// matching pool under LandMarkPool.
        /// </summary>
        private void InitBossNext()
        {
            if (_bossInfo.childCount != 0)
            {
                GameObject temp = _bossInfo.GetChild(0).gameObject;
                ChangeLayersRecursively(temp.transform, "Default");
                temp.GetComponent<Animator>().enabled = false;
                temp.GetComponent<PooledObject>().pool.ReturnObject(temp);
            }

            // The dictionary is local and new on each call, so it is rebuilt from the LandMarkPool
            // children every time. Duplicate child names would make Add throw.
            Dictionary<string, GameObject> bossDic = new Dictionary<string, GameObject>();

            if (bossDic.Count == 0)
            {
                GameObject pool = GameObject.Find("LandMarkPool");
                for (int i = 0; i < pool.transform.childCount; i++)
                {
                    bossDic.Add(pool.transform.GetChild(i).name, pool.transform.GetChild(i).gameObject);
                }
            }

            // Boss Animations.
            int bossIndex = GameDef.Get.GetBossIndex();
            // Ids above 8000 map down to the same preview model, for example 8003 selects
            // "Monster_3". A missing key throws KeyNotFoundException.
            if (bossIndex > 8000)
            {
                bossIndex -= 8000;
            }

            GameObject bossObj =
                bossDic["Monster_" + bossIndex].GetComponent<SimpleObjectPool>().GetObject(_bossInfo.position);
            bossObj.transform.parent = _bossInfo;
            bossObj.GetComponent<Animator>().enabled = true;
            // Scales the pooled world-size model down for the UI slot and moves the whole
            // hierarchy onto the BuildUp_3d layer so the UI camera renders it.
            bossObj.transform.localScale = new Vector3(0.042f, 0.042f, 0.042f);
            ChangeLayersRecursively(bossObj.transform, "BuildUp_3d");
        }

        /// <summary>
        /// Applies the layer to the transform and all its descendants, depth first.
        /// </summary>
        public void ChangeLayersRecursively(Transform trans, string name)
        {
            trans.gameObject.layer = LayerMask.NameToLayer(name);
            foreach (Transform child in trans)
            {
                ChangeLayersRecursively(child, name);
            }
        }

        /// <summary>
        /// Disables Go at once so a second press cannot restart the animation. The save and close
        /// happen in GoEnd.
        /// </summary>
        private void GoNow()
        {
            _go.interactable = false;
            _goAnim.Play("jilei_go", -1, 0f);
        }

        /// <summary>
        /// Commits the build. After a death it saves a new role built from the current class and
        /// ability index; otherwise it saves progress for the next level. It then closes the
        /// window, which runs the stored callback.
        /// </summary>
        public void GoEnd()
        {
            loadUIM.SetWindowActive();
            GameDef.Get.PlayerUI.SetRebirthAnim();
            ClassData classData = dataM.ClassCache[_currentClassId];
            ArchiveRoleData playerRoleData = classData.ToArchiveRoleData(_currentAbilityIndex);
            if (_dead)
            {
                SingletonBehaviour<LoadSave>.Instance.SaveAfterBuild(playerRoleData);
            }
            else
            {
                SingletonBehaviour<LoadSave>.Instance.SaveAfterBuildNextLevel();
            }

            CleanAbility();
            if (_dead) IfGo = true;
            SetWindowNative();
        }

        /// <summary>
        /// Filter buttons come in pairs (All/Unlock, Simple/Legend, Gem/Equip). Each swaps the
        /// pair's animations, sets its flag and redraws from page 0. They are ignored while an
        /// unlock dialog holds _lock.
        /// </summary>
        private void OnClickAll()
        {
            if (!_lock)
            {
                _allAnim.Play("jilei_putong_r", 0, 0f);
                _unlockAnim.Play("jilei_chuanshuo", 0, 0f);
                _bUnlock = false;
                RefreshShowUI();
            }
        }

        private void OnClickUnlock()
        {
            if (!_lock)
            {
                _unlockAnim.Play("jilei_chuanshuo_r", 0, 0f);
                _allAnim.Play("jilei_putong", 0, 0f);
                _bUnlock = true;
                RefreshShowUI();
            }
        }

        private void OnClickSimple()
        {
            if (!_lock)
            {
                _simpleAnim.Play("jilei_putong_r", 0, 0f);
                _legendAnim.Play("jilei_chuanshuo", 0, 0f);
                _bLegend = false;
                RefreshShowUI();
            }
        }

        private void OnClickLegend()
        {
            if (!_lock)
            {
                _legendAnim.Play("jilei_chuanshuo_r", 0, 0f);
                _simpleAnim.Play("jilei_putong", 0, 0f);
                _bLegend = true;
                RefreshShowUI();
            }
        }

        /// <summary>
        /// Gem sets _bPassive to true, so it lists the passive equipment that fills choose cells
        /// 0–2.
        /// </summary>
        private void OnClickGem()
        {
            if (!_lock)
            {
                _gemAnim.Play("jilei_putong_r", 0, 0f);
                _equipAnim.Play("jilei_chuanshuo", 0, 0f);
                _bPassive = true;
                RefreshShowUI();
            }
        }

        private void OnClickEquip()
        {
            if (!_lock)
            {
                _equipAnim.Play("jilei_chuanshuo_r", 0, 0f);
                _gemAnim.Play("jilei_putong", 0, 0f);
                _bPassive = false;
                RefreshShowUI();
            }
        }

        /// <summary>
        /// Re-enables the targeted choose cell and clears the target index to -1.
        /// </summary>
        private void EnableEquipChooseButton()
        {
            _equipsChooseListUI[_chooseCellIndex].GetComponent<Button>().interactable = true;
            _chooseCellIndex = -1;
        }

        private void DisableEquipChooseButton()
        {
            _equipsChooseListUI[_chooseCellIndex].GetComponent<Button>().interactable = false;
        }

        /// <summary>
        /// Empties the targeted choose cell by writing a fresh BuildData. When that BuildData's Id
        /// is -1, the overload below sets Equip to null, so the cell counts as free again.
        /// </summary>
        private void DropChooseUIEquip()
        {
            SetChooseUIOther(_chooseCellIndex, new BuildData(), _spriteMask);
        }

        /// <summary>
        /// Opens the drop confirmation only when no dialog is showing. Delegates run in the order
        /// added, so on Yes the cell is emptied before UnlockChoose releases the lock and closes
        /// the tip; No only releases it.
        /// </summary>
        private void ShowSelectUIDropChooseUIEquip(ArchiveEquipmentData equip)
        {
            if (!itemUIM.SelectUI.gameObject.activeSelf)
            {
                itemUIM.SetEquipId(equip.CastToEquipmentEntity(), GameDef.Get.BuildEquipTipPos, true, true);
                itemUIM.SelectUI.SetWindowActive(
                    string.Format(I2.Loc.ScriptLocalization.Data_MapInScript_BuildUpUIManager.BuildDrop),
                    true);
                itemUIM.SelectUI.ClickYesButton += DropChooseUIEquip;
                itemUIM.SelectUI.ClickYesButton += UnlockChoose;
                itemUIM.SelectUI.ClickNoButton += UnlockChoose;
            }
        }

        /// <summary>
        /// State 0 shows the lock sprite and any other state shows the mask. Only GetFirstNullCell
        /// and ClickOnChooseUI treat state 1 as an open slot.
        /// </summary>
        private void SetChooseUIState(int index, int state)
        {
            _equipsChooseList[index].State = state;
            _equipsChooseListUI[index].Find("Lock").GetComponent<Image>().sprite = state == 0 ? _spriteLock : _spriteMask;
        }

        /// <summary>
        /// Stores already generated equipment as it is, for items restored from the save.
        /// </summary>
        private void SetChooseUIOther(int index, ArchiveEquipmentData equip, Sprite sprite)
        {
            _equipsChooseList[index].Id = equip.Id;
            _equipsChooseList[index].Equip = equip;
            _equipsChooseListUI[index].Find("Item").GetComponent<Image>().sprite = sprite;
        }

        /// <summary>
        /// For an id other than -1, rebuilds equipment from data at player level minus one, after
        /// seeding ZzRandom with _seed. The increment afterwards makes the next generated item roll
        /// differently.
        /// </summary>
        private void SetChooseUIOther(int index, BuildData build, Sprite sprite)
        {
            _equipsChooseList[index].Id = build.Id;
            if (build.Id != -1)
            {
                ZzRandom.InitState(_seed);
                ArchiveEquipmentData temp = dataM.GetEquipmentEntity(build.Id, playerM.Level - 1).Save();
                _equipsChooseList[index].Equip = temp;
                _seed++;
                Debug.Log($"#BuildUp# seed: {_seed}");
            }
            else
            {
                _equipsChooseList[index].Equip = null;
            }

            _equipsChooseListUI[index].Find("Item").GetComponent<Image>().sprite = sprite;
        }

        /// <summary>
        /// Checks only Equip, not State. A locked, empty cell therefore makes the group not full
        /// even though GetFirstNullCell cannot use it.
        /// </summary>
        private bool IfChooseFull(bool bPassive)
        {
            int start = bPassive ? 0 : 3;
            int end = bPassive ? 3 : 6;
            for (int i = start; i < end; i++)
            {
                if (_equipsChooseList[i].Equip == null)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Handler for both drop-dialog buttons: it releases the choose lock and closes the item
        /// tip.
        /// </summary>
        private void UnlockChoose()
        {
            Debug.Log($"#Build# UnlockChoose");
            _lockChoose = false;
            itemUIM.SetWindowNative();
        }

        /// <summary>
        /// The cell index is the last character of the clicked object's name minus '0', so names
        /// must end in one digit, for example "Cell4" gives 4. Only unlocked cells that hold
        /// equipment open the drop dialog; any other click releases the lock at once.
        /// </summary>
        private void ClickOnChooseUI()
        {
            if (!_lockChoose && !itemUIM.SelectUI.gameObject.activeSelf)
            {
                Debug.Log($"#Build# LockChoose");
                _lockChoose = true;
                Transform tmp = EventSystem.current.currentSelectedGameObject.transform;
                string originStr = tmp.name;
                _chooseCellIndex = originStr[originStr.Length - 1] - '0';
                Debug.Log($"#Build# _chooseCellIndex: {_chooseCellIndex}" + " state: " + _equipsChooseList[_chooseCellIndex].State);
                if (_equipsChooseList[_chooseCellIndex].State != 0 && _equipsChooseList[_chooseCellIndex].Equip != null)
                {
                    ShowSelectUIDropChooseUIEquip(_equipsChooseList[_chooseCellIndex].Equip);
                }
                else
                {
                    _lockChoose = false;
                }
            }
        }

        /// <summary>
        /// Searches all six choose cells, passive or not, for equipment with the given id.
        /// </summary>
        private bool IfCellInChooseExist(int id)
        {
            foreach (var build in _equipsChooseList)
            {
                if (build.Equip != null)
                {
                    Debug.Log("#Build# build.equip.id:" + build.Equip.Id);
                }

                if (build.Equip != null && build.Equip.Id == id)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the first cell in the group (0–2 passive, 3–5 other) that is unlocked (State 1)
        /// and empty, or -1 when none qualifies.
        /// </summary>
        private int GetFirstNullCell(bool bPassive)
        {
            int start = 0;
            int end = 3;
            if (!bPassive)
            {
                start = 3;
                end = 6;
            }

            for (int i = start; i < end; i++)
            {
                if (_equipsChooseList[i].State == 1 && _equipsChooseList[i].Equip == null)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Returns null for an empty cell and converts stored equipment otherwise.
        /// </summary>
        public EquipmentEntity GetChooseCellEquip(int index)
        {
            ArchiveEquipmentData tmp = GetEquipChooseBuild(index).Equip;
            return tmp?.CastToEquipmentEntity();
        }

        /// <summary>
        /// Draws page cell index from list entry index + _startIndex. The icon is taken from
        /// equipment generated at player level minus one, and the lock sprite comes from the
        /// entry's show state.
        /// </summary>
        private void SetEquipsShowCell(int index)
        {
            BuildData build = GetEquipShowBuild(index + _startIndex);
            Sprite sprite = dataM.GetEquipmentEntity(_currentEquipShowList[index + _startIndex], playerM.Level - 1)
                .Icon;
            Image item = _equipsShowListUI[index].Find("Item").GetComponent<Image>();
            Image lockers = _equipsShowListUI[index].Find("Lock").GetComponent<Image>();
            Button btn = _equipsShowListUI[index].GetComponent<Button>();
            item.sprite = sprite;
            lockers.sprite = build.State == 0 ? _spriteLock : _spriteMask;
            btn.interactable = true;
        }

        /// <summary>
        /// Draws the first count cells. If items remain after this page, Next is enabled; if the
        /// page is short, the remaining cells are blanked and disabled. With 30 items and CellCount
        /// 12, page start 0 enables Next, and page start 24 draws 6 cells and blanks cells 6–11.
        /// </summary>
        private void SetEquipsShowCells(int count, int itemCount)
        {
            for (int i = 0; i < count; i++)
            {
                SetEquipsShowCell(i);
            }

            if (itemCount > _startIndex + CellCount)
            {
                _nextButton.interactable = true;
            }
            else if (itemCount < _startIndex + CellCount)
            {
                // Runs only when the list ends inside this page; an exactly full last page needs
                // no blanking.
                for (int i = count; i < CellCount; i++)
                {
                    Image tmp = _equipsShowListUI[i].Find("Lock").GetComponent<Image>();
                    tmp.sprite = _spriteMask;
                    _equipsShowListUI[i].Find("Item").GetComponent<Image>().sprite = _spriteMask;
                    _equipsShowListUI[i].GetComponent<Button>().interactable = false;
                }
            }
        }

        /// <summary>
        /// Returns null past the end of the filtered list; otherwise it builds the entity at player
        /// level minus one. Both paths set known to false.
        /// </summary>
        public EquipmentEntity GetShowCellEquip(int index, out bool known)
        {
            if (index + _startIndex >= _currentEquipShowList.Count)
            {
                known = false;
                return null;
            }

            EquipmentEntity tmp = dataM.GetEquipmentEntity(_currentEquipShowList[index + _startIndex],
                playerM.Level - 1);
            known = false;
            return tmp;
        }

        private void EnableEquipShowButton()
        {
            _equipsShowListUI[_showCellIndex].GetComponent<Button>().interactable = true;
        }

        private void DisableEquipShowButton()
        {
            _equipsShowListUI[_showCellIndex].GetComponent<Button>().interactable = false;
        }

        /// <summary>
        /// State 0 shows the not-unlocked notice. State 1 checks in turn: already in a choose cell,
        /// no free unlocked slot, class not suited, affordable, not enough coins. Only the
        /// affordable case registers YesShow. UnlockShow is added last in every case, so it runs
        /// after the other Yes handlers.
        /// </summary>
        private void ShowSelectUIUnlockShowEquip(int state)
        {
            if (!itemUIM.SelectUI.gameObject.activeSelf)
            {
                itemUIM.SetEquipId(dataM.GetEquipmentEntity(_tmpBuild.Id, playerM.Level - 1),
                    GameDef.Get.BuildEquipTipPos, false, true);
                if (state == 0)
                {
                    itemUIM.SelectUI.SetWindowActive(
                        I2.Loc.ScriptLocalization.Data_MapInScript_BuildUpUIManager.BuildNotUnlock, true);
                    itemUIM.SelectUI.SetNoNative();
                }
                else if (state == 1)
                {
                    Debug.Log("#Build# id: " + _tmpBuild.Id);
                    int cost = dataM.GetEquipmentEntity(_tmpBuild.Id, playerM.Level - 1).BuildUpPrice;
                    bool exist = IfCellInChooseExist(_tmpBuild.Id);
                    bool bPassive = dataM.IsPassiveEquip(_tmpBuild.Id);
                    int firstNullCell = GetFirstNullCell(bPassive);
                    bool full = IfChooseFull(bPassive);
                    // An id already in any choose cell cannot be bought twice.
                    if (exist)
                    {
                        itemUIM.SelectUI.SetWindowActive(
                            string.Format(I2.Loc.ScriptLocalization.Data_MapInScript_BuildUpUIManager.BuildExit, cost),
                            true);
                        itemUIM.SelectUI.SetNoNative();
                    }
                    else if (firstNullCell == -1)
                    {
                        // Example for a passive item: cells 0 and 1 unlocked and filled, cell 2
                        // locked and empty. GetFirstNullCell returns -1 and IfChooseFull is false,
                        // so the Buy text is shown instead of the full text.
                        string text = full
                            ? string.Format(
                                I2.Loc.ScriptLocalization.Data_MapInScript_BuildUpUIManager.BuildChooseFull,
                                bPassive ? I2.Loc.ScriptLocalization.Data_MapInScript_BuildUpUIManager.BuildPassive : I2.Loc.ScriptLocalization.Data_MapInScript_BuildUpUIManager.BuildDice,
                                cost)
                            : string.Format(I2.Loc.ScriptLocalization.Data_MapInScript_BuildUpUIManager.BuildBuy,
                                bPassive
                                    ? I2.Loc.ScriptLocalization.Data_MapInScript_BuildUpUIManager.BuildPassive
                                    : I2.Loc.ScriptLocalization.Data_MapInScript_BuildUpUIManager.BuildDice, cost);
                        itemUIM.SelectUI.SetWindowActive(text, true);
                        itemUIM.SelectUI.SetNoNative();
                    }
                    else if (!dataM.GetEquipmentEntity(_tmpBuild.Id, playerM.Level - 1)
                        .IsSuitableClass(_currentClassId))
                    {
                        itemUIM.SelectUI.SetWindowActive(
                            I2.Loc.ScriptLocalization.Data_MapInScript_BuildUpUIManager.BuildNotSuitClassId, true);
                        itemUIM.SelectUI.SetNoNative();
                    }
                    else if (playerM.Money >= cost)
                    {
                        // The target slot is fixed now, and the clicked show cell is disabled
                        // until either dialog button re-enables it.
                        _chooseCellIndex = firstNullCell;
                        DisableEquipShowButton();
                        itemUIM.SelectUI.ClickYesButton += YesShow;
                        itemUIM.SelectUI.ClickYesButton += EnableEquipShowButton;
                        itemUIM.SelectUI.ClickNoButton += EnableEquipShowButton;
                        itemUIM.SelectUI.SetWindowActive(
                            string.Format(I2.Loc.ScriptLocalization.Data_MapInScript_BuildUpUIManager.BuildUnlock, cost),
                            true);
                    }
                    else
                    {
                        itemUIM.SelectUI.SetWindowActive(
                            string.Format(I2.Loc.ScriptLocalization.Data_MapInScript_BuildUpUIManager.BuildNotEnough,
                                cost), true);
                        itemUIM.SelectUI.SetNoNative();
                    }
                }

                itemUIM.SelectUI.ClickYesButton += UnlockShow;
                itemUIM.SelectUI.ClickNoButton += UnlockShow;
            }
        }

        /// <summary>
        /// Handler for both unlock-dialog buttons: it releases _lock and closes the item tip.
        /// </summary>
        private void UnlockShow()
        {
            _lock = false;
            Debug.Log($"#Build# ShowUnlock");
            itemUIM.SetWindowNative();
        }

        /// <summary>
        /// Ignored while a dialog is open or another is pending. _lock is set first so fast
        /// repeated clicks open only one dialog.
        /// </summary>
        private void ChooseThisOne()
        {
            if (!_lock && !itemUIM.SelectUI.gameObject.activeSelf)
            {
                _lock = true;
                Debug.Log("#Build# Showlock");
                Transform tmp = EventSystem.current.currentSelectedGameObject.transform;
                // Drops the first six characters of the cell's name and parses the rest as an int,
                // for example "abcdef11" gives 11. A non-numeric remainder throws FormatException.
                _showCellIndex = int.Parse(tmp.name.Remove(0, 6));
                _tmpBuild = GetEquipShowBuild(_showCellIndex + _startIndex);
                if (_tmpBuild.State == 0)
                {
                    ShowSelectUIUnlockShowEquip(0);
                }else if (_tmpBuild.State == 1)
                {
                    _sprite = tmp.Find("Item").GetComponent<Image>().sprite;
                    ShowSelectUIUnlockShowEquip(1);
                }
            }
        }

        /// <summary>
        /// Rebuilds the filtered list and returns to the first page, disabling both pager buttons
        /// before SetEquipsShowCells decides whether Next applies.
        /// </summary>
        private void RefreshShowUI()
        {
            SetEquipsWithType();
            _startIndex = 0;
            _preButton.interactable = false;
            _nextButton.interactable = false;
            int count = 0;
            count = GetEquipCountWithType();
            // Draws at most one page: 30 items gives 12 cells, and 5 items gives 5.
            int showCount = count >= CellCount ? CellCount : count;
            SetEquipsShowCells(showCount, count);
        }

        /// <summary>
        /// Confirms the purchase: marks the show entry unlocked, deducts the price at player level
        /// minus one from the player's money, and fills the reserved choose cell with newly
        /// generated equipment and the copied icon.
        /// </summary>
        private void YesShow()
        {
            BuildData tmp = GetEquipShowBuild(_startIndex + _showCellIndex);
            tmp.State = 1;
            int cost = dataM.GetEquipmentEntity(_tmpBuild.Id, playerM.Level - 1).BuildUpPrice;
            playerM.Money -= cost;
            if (_chooseCellIndex != -1)
            {
                SetChooseUIOther(_chooseCellIndex, _tmpBuild, _sprite);
            }

            Debug.Log("#Build# Equip: " + _tmpBuild.Id);
        }

        /// <summary>
        /// 先按类型刷新装备
        /// </summary>
        private void SetEquipsWithType()
        {
            // Takes a fresh list from dataM for the current legend and passive flags before
            // filtering.
            _currentEquipShowList = _bLegend ? dataM.GetLegendEquips(_bPassive) : dataM.GetSimpleEquips(_bPassive);
            if (_bUnlock)
            {
                // Walks backward so RemoveAt does not shift entries not yet visited. Ids with no
                // matching show entry are kept.
                for (int i = _currentEquipShowList.Count - 1; i >= 0; i--)
                {
                    foreach (var build in _equipsShowList)
                    {
                        if (build.Id == _currentEquipShowList[i] && build.State < 1)
                        {
                            _currentEquipShowList.RemoveAt(i);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 再从已刷新的装备列表拿具体数量
        /// </summary>
        /// <returns>装备数量</returns>
        private int GetEquipCountWithType()
        {
            return _currentEquipShowList.Count;
        }

        /// <summary>
        /// Linear search of _equipsShowList by the id at equipIndex. Returns null when no entry has
        /// that id.
        /// </summary>
        private BuildData GetEquipShowBuild(int equipIndex)
        {
            var targetId = _currentEquipShowList[equipIndex];
            foreach (var build in _equipsShowList)
            {
                if (build.Id == targetId)
                {
                    return build;
                }
            }

            Debug.Log($"#Build# Get something wrong: {targetId}");
            return null;
        }

        private BuildData GetEquipChooseBuild(int chooseId)
        {
            return _equipsChooseList[chooseId];
        }

        /// <summary>
        /// Advances one page. With 30 items, start 12 draws 12 cells because 30 &gt;= 24, and start
        /// 24 draws 30 - 24 = 6. Next is turned off here and re-enabled by SetEquipsShowCells only
        /// when items remain.
        /// </summary>
        private void NextShowPage()
        {
            _nextButtonAnim.Play("jilei_next", -1, 0f);
            _preButton.interactable = true;
            _nextButton.interactable = false;
            _startIndex += CellCount;
            int count = 0;
            count = GetEquipCountWithType();
            int showCount = count >= _startIndex + CellCount ? CellCount : count - _startIndex;
            SetEquipsShowCells(showCount, count);
        }

        /// <summary>
        /// Steps back one page. Earlier pages are always full because the user arrived from a later
        /// one.
        /// </summary>
        private void PreShowPage()
        {
            _preButtonAnim.Play("jilei_prev", -1, 0f);
            _startIndex -= CellCount;
            _nextButton.interactable = true;
            if (_startIndex == 0)
            {
                _preButton.interactable = false;
            }

            // Passing CellCount as both counts draws a full page and skips both tail branches in
            // SetEquipsShowCells, so the Next state set above stands.
            SetEquipsShowCells(CellCount, CellCount);
        }

        /// <summary>
        /// True when any entry in the list has the given Id.
        /// </summary>
        private bool IfExist(List<BuildData> list, int id)
        {
            if (list.Count == 0)
            {
                return false;
            }

            foreach (var data in list)
            {
                if (data.Id == id)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Adds one show entry per equipment id found in the cache keys. Keys share an x across
        /// entries, so IfExist removes duplicates, and only ids above 1000 are kept. Existing
        /// entries stay in place with their State.
        /// </summary>
        private void ResetEquipsShowList()
        {
            IReadOnlyDictionary<Vector2Int, EquipmentData> dic = dataM.EquipmentDataCache;
            foreach (var se in dic)
            {
                if (!IfExist(_equipsShowList, se.Key.x) && se.Key.x > 1000)
                {
                    BuildData temp = new BuildData()
                    {
                        Id = se.Key.x
                    };
                    _equipsShowList.Add(temp);
                }
            }
        }

        /// <summary>
        /// Clears any choose target, refreshes every entry's State from the saved EquipCollect set,
        /// then redraws the grid.
        /// </summary>
        private void InitShowUI()
        {
            _chooseCellIndex = -1;
            _equipsShowList.ForEach((x) =>
            {
                x.State = SingletonBehaviour<LoadSave>.Instance.Unlock.EquipCollect.Contains(x.Id) ? 1 : 0;
            });
            RefreshShowUI();
        }

        /// <summary>
        /// Resets all six choose cells to locked and empty, then asks the subscribers whether
        /// building up is forbidden. After a death the grid is replaced by a message. Otherwise
        /// saved equipment is put back into matching slots and the grid is shown or hidden by that
        /// answer.
        /// </summary>
        private void InitChooseUI()
        {
            for (int i = 0; i < _equipsChooseList.Count; i++)
            {
                SetChooseUIState(i, 0);
                SetChooseUIOther(i, new BuildData(), _spriteMask);
            }

            // Invoked on every open, even after a death, where the answer is not used.
            bool forbid = OnInitChooseUI?.Invoke().Result == true;
            if (_dead)
            {
                _equipChooseBg.Find("EquipChoose").gameObject.SetActive(false);
                _equipChooseBg.Find("EquipText").gameObject.SetActive(true);
                _equipChooseBg.Find("EquipText").GetChild(0).GetComponent<TextMeshProUGUI>().text =
                    I2.Loc.ScriptLocalization.UI_Map_Build.ChooseAfterBuild;
            }
            else
            {
                // Each cell takes the first remaining saved item of its kind, which is removed so
                // it is not placed twice. For example, saved [passive A, active B, passive C]
                // fills cell 0 with A, cell 1 with C and cell 3 with B; cells left without an item
                // stay locked.
                List<ArchiveEquipmentData> lastEquipList =
                    SingletonBehaviour<LoadSave>.Instance.LoadEquipment();
                for (int i = 0; i < _equipsChooseList.Count; i++)
                {
                    if (lastEquipList != null)
                    {
                        for (int j = 0; j < lastEquipList.Count; j++)
                        {
                            if ((i < 3 && dataM.IsPassiveEquip(lastEquipList[j].Id)) ||
                                (i >= 3 && !dataM.IsPassiveEquip(lastEquipList[j].Id)))
                            {
                                SetChooseUIState(i, 1);
                                SetChooseUIOther(i, lastEquipList[j], lastEquipList[j].CastToEquipmentEntity().Icon);
                                lastEquipList.RemoveAt(j);
                                break;
                            }
                        }
                    }
                }

                if (forbid)
                {
                    _equipChooseBg.Find("EquipChoose").gameObject.SetActive(false);
                    _equipChooseBg.Find("EquipText").gameObject.SetActive(true);
                    _equipChooseBg.Find("EquipText").GetChild(0).GetComponent<TextMeshProUGUI>().text =
                        I2.Loc.ScriptLocalization.Map_Curses_BuildUp.CantBuildUp;
                }
                else
                {
                    _equipChooseBg.Find("EquipChoose").gameObject.SetActive(true);
                    _equipChooseBg.Find("EquipText").gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Records the death flag and draws a new seed from ZzRandom. The seed is also kept locally
        /// so the rest of this session generates equipment from the value that was saved.
        /// </summary>
        public BuildSaveData Save()
        {
            var saveData = new BuildSaveData() { BClosed = _dead, BuildSeed = ZzRandom.Range(1, int.MaxValue) };
            _seed = saveData.BuildSeed;
            return saveData;
        }

        /// <summary>
        /// Restores the death flag and the equipment seed from a saved BuildSaveData.
        /// </summary>
        public void Load(BuildSaveData saveData)
        {
            _dead = saveData.BClosed;
            _seed = saveData.BuildSeed;
            Debug.Log($"#BuildUp# seed: {_seed}");
        }

        /// <summary>
        /// Sets the death mode without opening the window.
        /// </summary>
        public void SetAfterDead(bool afterDead)
        {
            _dead = afterDead;
            Debug.Log($"#Build# afterDead: {_dead}");
        }

        /// <summary>
        /// Opens the screen in the given mode. Any pending callback runs first. Initialization
        /// happens only when the object is inactive; when it is already active, func is not stored.
        /// The init order matters: cells and player data are filled before activation, and the
        /// three filter clicks then set the default view (all, simple, passive).
        /// </summary>
        public void SetWindowActive(Action func, bool dead)
        {
            _dead = dead;
            Debug.Log($"#Build# afterDead: {_dead}");
            if (_cb != null)
            {
                _cb();
                _cb = null;
            }

            if (!gameObject.activeSelf)
            {
                // Zero offsets make the overlay fill its parent.
                _shield2.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
                _shield2.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
                _cb = func;
                // The intro tutorial appears only once per install; the PlayerPrefs key records
                // that it was shown.
                if (!PlayerPrefs.HasKey("BuildFirstTime"))
                {
                    PlayerPrefs.SetInt("BuildFirstTime", 1);
                    PlayerPrefs.Save();
                    var tmp = new List<ActionDesc> { new ActionDesc(null, I2.Loc.ScriptLocalization.Data_MapInScript_Learn.Known) };
                    learnUIM.SetWindowActive(I2.Loc.ScriptLocalization.Data_MapInScript_Learn.BuildUpInfo, 0, tmp);
                }

                // Class-switch buttons and the ability slot are visible only after a death.
                _playerPreButton.transform.parent.gameObject.SetActive(_dead);
                _playerNextButton.transform.parent.gameObject.SetActive(_dead);
                _playerInfo.Find("ActiveAbility").gameObject.SetActive(_dead);

                // The shield blocks input while the 3D camera brightness lerps and is hidden in
                // the lerp's end action.
                _shield.gameObject.SetActive(true);
                controlM.StartLerpBrightNess(new EndAction(() =>
                {
                    _shield.gameObject.SetActive(false);
                }), 0f);
                InitChooseUI();
                InitShowUI();
                InitLevelInfo();
                InitModeInfo();
                InitPlayerInfo();
                gameObject.SetActive(true);
                _go.interactable = true;
                OnClickAll();
                OnClickSimple();
                OnClickGem();
                InitBossNext();
                // The one-second delays run the ability pop-in after the screen has appeared and
                // re-enable sound effects.
                if (_dead)
                {
                    Observable.Timer(TimeSpan.FromSeconds(1))
                        .Subscribe((_) => { InitAbilityAnimator(); });
                }

                Observable.Timer(TimeSpan.FromSeconds(1))
                    .Subscribe((_) =>
                    {
                        audioM.MuteEffects(false);
                    });
            }
        }

        /// <summary>
        /// Only acts when the window is open: it runs the stored callback, repopulates the show
        /// list, closes any dialog and hides the window.
        /// </summary>
        public void SetWindowNative()
        {
            if (gameObject.activeSelf)
            {
                if (_cb != null)
                {
                    _cb();
                    _cb = null;
                }

                ResetEquipsShowList();
                itemUIM.SelectUI.Close();
                gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Inspector button from Odin: it unlocks every listed equipment id in the save data, then
        /// redraws the show grid.
        /// </summary>
        [Button("解锁所有装备")]
        public void UnlockAllEquips()
        {
            _equipsShowList.ForEach((x) =>
            {
                SingletonBehaviour<LoadSave>.Instance.Unlock.UnlockEquip(x.Id);
            });
            RefreshShowUI();
        }
    }
}
