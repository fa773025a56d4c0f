/*
 * Drives an item detail window and a smaller hover tooltip on the map UI. Awake finds every widget
 * by its child path and hides the buttons and ability panels. Start then fetches DataManager and
 * ShowItemUIManager, which the equipment and close paths need. Callers fill the window through
 * SetEquipId, SetEquipCompareExist, SetItem or SetEquipNullInfo. Each builds rich-text strings,
 * refills the pooled ability rows, places the window relative to the canvas centre and opens it;
 * SetButton can then attach actions. The _lockUI flag freezes the shown content, and
 * SetWindowNative closes the window, runs NativeCB once and re-enables the show button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Item;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Item.Equipment;

namespace RensaNix.SyreTia.Map
{
    public class ItemTipUIManager : GameManagerComponent
    {
        /// <summary>
        /// Rich-text marker that stands in for hidden values. It is used for unknown attack and HP,
        /// and ReplaceToXXX puts it in place of every {n} placeholder.
        /// </summary>
        public string ItemTipNotShow = "<color=#AE250A>??</color>";

        [SerializeField] private Sprite _nullSprite;
        [SerializeField]private Sprite _simpleBg;
        [SerializeField]private Sprite _legendBg;
        [SerializeField]private Sprite _legendGem;
        [SerializeField]private Sprite _simpleGem;
        [SerializeField]private Sprite _legendJewelry;
        [SerializeField]private Sprite _simpleJewelry;
        [SerializeField]private Sprite _prop;
        [SerializeField]private Sprite _rune;
        private GameObject _abilityTipsPool;
        private Transform _bg;
        private Image _idImage;
        private TextMeshProUGUI _itemDetail;
        private TextMeshProUGUI _name;
        private Image _icon;
        private TextMeshProUGUI _desc;
        private Animator _anim;
        private Transform _abilityTipsRoot;
        private TextMeshProUGUI _sell;
        private Animator _animBg;
        private Transform _light;
        private Transform _ability;
        /// <summary>
        /// While true, the Set* fill methods leave the window content unchanged and SetWindowNative
        /// does nothing, so a shown tip stays fixed until LockUI(false).
        /// </summary>
        private bool _lockUI;
        private Canvas _canvas;

        private Button _cancelButton;
        private Button _getButton;
        private Button _soldButton;
        private Button _nextButton;
        private Button _lastButton;

        private TextMeshProUGUI _cancelButtonName;
        private TextMeshProUGUI _getButtonName;
        private TextMeshProUGUI _soldButtonName;
        private TextMeshProUGUI _nextButtonName;
        private TextMeshProUGUI _lastButtonName;

        [SerializeField] public Vector3 ToolTipRefreshPos;
        [SerializeField]public Vector3 ToolTipPos;
        [SerializeField]public Vector3 ProgressPos;
        private Transform _toolTip;
        private Transform _abilitySe;
        public SelectUIManager SelectUI;

        private DataManager dataM;
        private ShowItemUIManager showUIM;
        /// <summary>
        /// One-shot callback that SetWindowNative runs when it closes the window. It is cleared
        /// afterwards, so a new one must be assigned for each opening.
        /// </summary>
        public System.Action NativeCB;
        /// <summary>
        /// Callback handed to StartAnim and run once by End.
        /// </summary>
        EndAction _end;
        public Canvas CanvasIns
        {
            get { return _canvas; }
        }

        public Transform ToolTip
        {
            get { return _toolTip; }
        }

        protected override void Awake()
        {
            base.Awake();
            // Every lookup below uses a fixed hierarchy path, so renaming or moving a child in the
            // prefab makes GetComponent fail at startup.
            SelectUI = transform.parent.Find("SelectPanel").GetComponent<SelectUIManager>();
            _canvas = transform.parent.GetComponent<Canvas>();
            _cancelButton = transform.Find("ButtonGroup/Cancel/Button").GetComponent<Button>();
            _getButton = transform.Find("ButtonGroup/Get/Button").GetComponent<Button>();
            _soldButton = transform.Find("Sold/Button").GetComponent<Button>();
            _nextButton = transform.Find("ButtonDir/Next/Button").GetComponent<Button>();
            _lastButton = transform.Find("ButtonDir/Last/Button").GetComponent<Button>();
            // All five button containers start hidden; ActiveButtons in SetButton shows only the
            // ones that get a callback.
            _cancelButton.transform.parent.gameObject.SetActive(false);
            _getButton.transform.parent.gameObject.SetActive(false);
            _soldButton.transform.parent.gameObject.SetActive(false);
            _nextButton.transform.parent.gameObject.SetActive(false);
            _lastButton.transform.parent.gameObject.SetActive(false);

            _cancelButtonName = transform.Find("ButtonGroup/Cancel/Button/Text").GetComponent<TextMeshProUGUI>();
            _getButtonName = transform.Find("ButtonGroup/Get/Button/Text").GetComponent<TextMeshProUGUI>();
            _soldButtonName = transform.Find("Sold/Button/Text").GetComponent<TextMeshProUGUI>();
            _nextButtonName = transform.Find("ButtonDir/Next/Button/Text").GetComponent<TextMeshProUGUI>();
            _lastButtonName = transform.Find("ButtonDir/Last/Button/Text").GetComponent<TextMeshProUGUI>();

            _bg = transform.Find("ItemTipsBG");
            _idImage = _bg.Find("IdImage/Image").GetComponent<Image>();
            _name = _bg.Find("Name").GetComponent<TextMeshProUGUI>();
            _itemDetail = _bg.Find("Panel/ItemTipsText").GetComponent<TextMeshProUGUI>();
            _icon = _bg.Find("Desc/Image").GetComponent<Image>();
            _desc = _bg.Find("Desc/Text").GetComponent<TextMeshProUGUI>();
            _abilityTipsRoot = _bg.Find("Panel/AbilityTips");
            _animBg = _bg.GetComponent<Animator>();
            _light = transform.Find("ItemTipsLight");
            _anim = transform.Find("ItemTipsLight").GetComponent<Animator>();
            // The ability-row pool is taken from the first child of a scene object found by name,
            // so that object must exist when Awake runs.
            _abilityTipsPool = GameObject.Find("ShowItemTipPool").transform.GetChild(0).gameObject;
            _ability = transform.Find("AbilityDesc");
            _ability.gameObject.SetActive(false);
            _sell = transform.Find("ItemTipsBG/Panel/Sell").GetComponent<TextMeshProUGUI>();

            // The tooltip is a sibling of this window under the same parent, so hiding the detail
            // window does not hide the tooltip.
            _toolTip = transform.parent.Find("ToolTipBg");
            _toolTip.gameObject.SetActive(false);
            _abilitySe = _toolTip.Find("AbilityDesc");
            _abilitySe.gameObject.SetActive(false);
        }

        /// <summary>
        /// Reparents the tooltip and picks its scale: 0.67 when it sits under this window's own
        /// parent, 1.17 under any other parent.
        /// </summary>
        public void SetToolTipP(Transform p)
        {
            _toolTip.SetParent(p);
            if (p == transform.parent)
            {
                _toolTip.localScale = new Vector3(0.67f,0.67f,0.67f);
            }
            else
            {
                _toolTip.localScale = new Vector3(1.17f,1.17f,1.17f);
            }
        }
        /// <summary>
        /// Fills the tooltip's phrase slots, one child per phrase. With 3 children and 2 phrases,
        /// children 0 and 1 show text and child 2 is hidden; phrases beyond the child count are
        /// dropped.
        /// </summary>
        private void SetAbility(List<string> phases)
        {
            _abilitySe.GetComponent<RectTransform>().anchoredPosition = GameDef.Get.NormalTipAbiPos;
            _abilitySe.gameObject.SetActive(true);
            for (int i = 0; i < _abilitySe.childCount; i++)
            {
                if (i < phases.Count)
                {
                    _abilitySe.GetChild(i).gameObject.SetActive(true);
                    _abilitySe.GetChild(i).GetChild(0).GetComponent<TextMeshProUGUI>().text = phases[i];
                }
                else
                {
                    _abilitySe.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
        /// <summary>
        /// Shows a tooltip for the equipment's first passive ability, or for its first dice ability
        /// when it is not a passive equip. It reads dataM, so it needs Start to have run.
        /// </summary>
        public void ShowToolTip(EquipmentEntity equip, Vector3 pos, Transform p = null)
        {
            if (p == null)
            {
                SetToolTipP(transform.parent);
            }
            else
            {
                SetToolTipP(p);
            }
            // When the tooltip is already visible, only the parent and scale above change; title,
            // text and position stay as they were until HideToolTip runs.
            if (!_toolTip.gameObject.activeSelf)
            {
                _toolTip.Find("ToolTip/Title").GetComponent<TextMeshProUGUI>().text = equip.Name;
                bool bPassive = dataM.IsPassiveEquip(equip.Id);
                if (bPassive)
                {
                    _toolTip.Find("ToolTip/Desc").GetComponent<TextMeshProUGUI>().text = equip.PassiveAbilities[0].Description;
                    SetAbility(equip.PassiveAbilities[0].GetFullPhrases());
                }
                else
                {
                    _toolTip.Find("ToolTip/Desc").GetComponent<TextMeshProUGUI>().text = equip.DiceAbilities[0].RuntimeAbility.Desc + "\n" + equip.DiceAbilities[0].GetAttachNumDesc();
                    SetAbility(equip.DiceAbilities[0].RuntimeAbility.GetFullPhrases());
                }
                Debug.Log($"#ItemTipUIManager# tooTipPos: {pos}");
                // With no parent given, pos is taken as a world position; with a parent, it is
                // local to that parent.
                if (p == null)
                {
                    _toolTip.position =  pos;
                }
                else
                {
                    _toolTip.localPosition =  pos;
                }
                _toolTip.gameObject.SetActive(true);
            }
        }
        /// <summary>
        /// Text-only version of the tooltip. Passing an empty list to SetAbility hides every phrase
        /// slot.
        /// </summary>
        public void ShowToolTip(string title, string desc, Vector3 pos, Transform p = null)
        {
            if (p == null)
            {
                SetToolTipP(transform.parent);
            }
            else
            {
                SetToolTipP(p);
            }
            if (!_toolTip.gameObject.activeSelf)
            {
                _toolTip.Find("ToolTip/Title").GetComponent<TextMeshProUGUI>().text = title;
                _toolTip.Find("ToolTip/Desc").GetComponent<TextMeshProUGUI>().text = desc;
                SetAbility(new List<string>());
                Debug.Log($"#ItemTipUIManager# tooTipPos: {pos}");
                if (p == null)
                {
                    _toolTip.position =  pos;
                }
                else
                {
                    _toolTip.localPosition =  pos;
                }
                _toolTip.gameObject.SetActive(true);
            }
        }
        public void HideToolTip()
        {
            _toolTip.gameObject.SetActive(false);
        }
        private void Start()
        {
            dataM = GameManagerEntry.GetManager<DataManager>();
            showUIM = GameManagerEntry.GetManager<ShowItemUIManager>();
            // Hides the tooltip when the player dies.
            GameDef.Get.Player.OnDeadAction += HideToolTip;
        }
        /// <summary>
        /// A coin of -1 hides the sell line. The text is still written, so the label keeps the "-1"
        /// value while hidden.
        /// </summary>
        private void SetInfo(string name ,Sprite sprite,string desc, string detail, int coin)
        {
            _name.text = name;
            _icon.sprite = sprite;
            _desc.text = desc;
            _itemDetail.text = detail;
            _sell.gameObject.SetActive(coin != -1);
            _sell.text = I2.Loc.ScriptLocalization.Data_MapInScript_ItemTipUIManager.ItemTipSell + coin.ToString();
        }

        /// <summary>
        /// Sizes the light frame to the background height plus 30. For example, a background 400
        /// high gives a light 430 high with its width kept.
        /// </summary>
        public void SetLightHeight()
        {
            float wHeight;
            Vector2 wSize = _bg.GetComponent<RectTransform>().sizeDelta;
            wHeight = wSize.y;
            Vector2 oHeight = _light.GetComponent<RectTransform>().sizeDelta;
            _light.GetComponent<RectTransform>().sizeDelta = new Vector2(oHeight.x,wHeight + 30f);
        }

        /// <summary>
        /// Rebuilds every button from scratch: old listeners are removed, labels are set, and only
        /// buttons with a non-null callback are shown. Labels are always written, even for hidden
        /// buttons.
        /// </summary>
        public void SetButton(string getName, string cancelName, string soldName, string nextName, string lastName, System.Action get = null, System.Action cancel=null , System.Action sold = null, System.Action next = null, System.Action last = null )
        {
            Debug.Log($"#SetButton# get:{get == null} cancel:{cancel == null} sold:{sold == null}");
            _cancelButton.onClick.RemoveAllListeners();
            _getButton.onClick.RemoveAllListeners();
            _soldButton.onClick.RemoveAllListeners();
            _nextButton.onClick.RemoveAllListeners();
            _lastButton.onClick.RemoveAllListeners();
            _cancelButtonName.text = cancelName;
            _getButtonName.text = getName;
            _soldButtonName.text = soldName;
            _nextButtonName.text = nextName;
            _lastButtonName.text = lastName;
            if (cancel != null)
            {
                // The order matters: the buttons hide first, the caller's action runs next, and
                // SetWindowNative closes the window last, after the action may have changed state.
                _cancelButton.onClick.AddListener((() => ActiveButtons(false)));
                _cancelButton.onClick.AddListener((() => cancel()));
                _cancelButton.onClick.AddListener((SetWindowNative));  
            }
            else
            {
                _cancelButton.transform.parent.gameObject.SetActive(false);
            }
            if (get != null)
            {
                _getButton.onClick.AddListener((() => ActiveButtons(false)));
                _getButton.onClick.AddListener((() => get()));
                _getButton.onClick.AddListener((SetWindowNative));
            }
            else
            {
                _getButton.transform.parent.gameObject.SetActive(false);
            }
            if (sold != null)
            {
                _soldButton.onClick.AddListener((() => ActiveButtons(false)));
                _soldButton.onClick.AddListener((() => sold()));
                _soldButton.onClick.AddListener((SetWindowNative));
            }
            else
            {
                _soldButton.transform.parent.gameObject.SetActive(false);
            }
            if (next != null)
            {
                // Next and Last only run their callback. They neither hide the buttons nor close
                // the window, so the caller can refill the window while it stays open.
                _nextButton.onClick.AddListener((() => next()));
            }
            else
            {
                _nextButton.transform.parent.gameObject.SetActive(false);
            }
            if (last != null)
            {
                _lastButton.onClick.AddListener((() => last()));
            }
            else
            {
                _lastButton.transform.parent.gameObject.SetActive(false);
            }
            // Shows only the buttons whose callback was given; the others keep the hidden state
            // set above.
            ActiveButtons(true,get != null,cancel != null,sold != null,next != null,last != null);
        }

        /// <summary>
        /// Applies active to each button whose flag is true and leaves the rest untouched.
        /// ActiveButtons(false) uses the default flags and so hides all five.
        /// </summary>
        private void ActiveButtons(bool active,
            bool getButtonAction = true,
            bool cancelButtonAction = true,
            bool soldButtonActive = true,
            bool nextButtonActive = true,
            bool lastButtonActive = true
            )
        {
            if (cancelButtonAction)
            {
                _cancelButton.transform.parent.gameObject.SetActive(active);  
            }
            if (getButtonAction)
            {
                _getButton.transform.parent.gameObject.SetActive(active);  
            }
            if (soldButtonActive)
            {
                _soldButton.transform.parent.gameObject.SetActive(active);  
            }
            if (nextButtonActive)
            {
                _nextButton.transform.parent.gameObject.SetActive(active);  
            }
            if (lastButtonActive)
            {
                _lastButton.transform.parent.gameObject.SetActive(active);  
            }
        }

        /// <summary>
        /// Starts the light animation and stores the callback that End will run.
        /// </summary>
        public void StartAnim(EndAction end)
        {
            _anim.Play("tip_light");
            _end = end;
        }

        /// <summary>
        /// The null check makes End act once per StartAnim. It resizes the light, makes the
        /// background fully opaque, runs the callback and clears it, so a second End call does
        /// nothing.
        /// </summary>
        public void End()
        {
            if (_end != null)
            {
                SetLightHeight();
                LoadCBg();
                _end();
                _end = null;
            }
        }

        /// <summary>
        /// Replaces every brace group holding only digits with ItemTipNotShow. For example, "Deal
        /// {0} damage in {12}s" gets the marker in both places. The pattern also matches an empty
        /// "{}".
        /// </summary>
        string ReplaceToXXX(string input)
        {
            string pattern = @"\{\d*\}";  // 匹配 {12345} 的正则
            string replacement = ItemTipNotShow;

            var regex = new System.Text.RegularExpressions.Regex(pattern);
            return regex.Replace(input, replacement);
        }
        /// <summary>
        /// Takes a row from the pool and attaches it under the ability root without keeping its
        /// world position, so it takes the layout position. A null diceNum hides the dice line and
        /// any other value shows it.
        /// </summary>
        private GameObject GetATip(Sprite image, string desc, string diceNum)
        {
            GameObject abilityTip = _abilityTipsPool.GetComponent<SimpleObjectPool>().GetObject(new Vector3(0, 0, 0));
            abilityTip.transform.SetParent(_abilityTipsRoot,false);
            abilityTip.transform.Find("Panel/Image/Image").GetComponent<Image>().sprite = image;
            abilityTip.transform.Find("Panel/Text").GetComponent<TextMeshProUGUI>().text = desc;
            if (diceNum != null)
            {
                abilityTip.transform.Find("DiceAbilityDesc").gameObject.SetActive(true);
                abilityTip.transform.Find("DiceAbilityDesc").GetComponent<TextMeshProUGUI>().text = diceNum;
            }
            else
            {
                abilityTip.transform.Find("DiceAbilityDesc").gameObject.SetActive(false);
            }

            return abilityTip;
        }

        /// <summary>
        /// Makes every UI renderer under the background fully transparent, the opposite of LoadCBg.
        /// </summary>
        void SaveCBg()
        {
            var canvasRenderers = _bg.GetComponentsInChildren<CanvasRenderer>();  
            foreach (var renderer in canvasRenderers)  
            {  
                renderer.SetAlpha(0f);
            }  
        }

        void LoadCBg()
        {
            var canvasRenderers = _bg.GetComponentsInChildren<CanvasRenderer>();  
            foreach (var renderer in canvasRenderers)  
            {  
                renderer.SetAlpha(1f);
            }  
        }
        /// <summary>
        /// Chooses the simple or the legend background by DataManager's simple-equip check for this
        /// id.
        /// </summary>
        private void CheckAndChangeBg(int id)
        {
            bool bNormal = dataM.IsSimpleEquip(id);
            _bg.GetComponent<Image>().sprite = bNormal ? _simpleBg : _legendBg;
        }
        /// <summary>
        /// Same slot filling as the tooltip overload, but for the detail window's own ability
        /// panel, placed at the left or right position from GameDef.
        /// </summary>
        private void SetAbility(List<string> phases, bool left)
        {
            if (left)
            {
                _ability.GetComponent<RectTransform>().anchoredPosition = GameDef.Get.DetailTipAbiLeftPos;
            }
            else
            {
                _ability.GetComponent<RectTransform>().anchoredPosition = GameDef.Get.DetailTipAbiRightPos;
            }
            _ability.gameObject.SetActive(true);
            for (int i = 0; i < _ability.childCount; i++)
            {
                if (i < phases.Count)
                {
                    _ability.GetChild(i).gameObject.SetActive(true);
                    _ability.GetChild(i).GetChild(0).GetComponent<TextMeshProUGUI>().text = phases[i];
                }
                else
                {
                    _ability.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
        
        /// <summary>
        /// Shows a placeholder for an empty slot: left gives the gem title and text, otherwise the
        /// equipment ones. No sell price is shown and the ability rows are hidden.
        /// </summary>
        public void SetEquipNullInfo(bool left, Vector3 pos)
        {
            // 更换底板
            if (!_lockUI)
            {
                ActiveButtons(false);
                _bg.GetComponent<Image>().sprite = _simpleBg;
                _idImage.gameObject.SetActive(false);
                SetInfo(!left ? I2.Loc.ScriptLocalization.Data_MapInScript_ItemTipUIManager.ItemTipEquip : I2.Loc.ScriptLocalization.Data_MapInScript_ItemTipUIManager.ItemTipGem, 
                    _nullSprite, 
                    !left ? I2.Loc.ScriptLocalization.Data_MapInScript_ItemTipUIManager.ItemTipEquipDesc : I2.Loc.ScriptLocalization.Data_MapInScript_ItemTipUIManager.ItemTipGemDesc, 
                    null, 
                    -1);
                // The window is placed at the canvas centre from GameDef.SetScreenCenter, offset
                // by pos.
                transform.position = GameDef.SetScreenCenter(_canvas) + pos;
                _abilityTipsRoot.gameObject.SetActive(false);
                SetWindowActive();
            }
        }
        /// <summary>
        /// When known is false, attack, HP, sell price and the numbers in ability text are masked.
        /// bAbilityLeft chooses which side the phrase panel appears on.
        /// </summary>
        public void SetEquipId(EquipmentEntity EquipInfo, Vector3 pos, bool known = true, bool bAbilityLeft = true)
        {
            Debug.Log("#DragItem# lock: " + _lockUI);
            if (!_lockUI)
            {
                CheckAndChangeBg(EquipInfo.Id);
                bool bPassive = dataM.IsPassiveEquip(EquipInfo.Id);
                bool bNormal = dataM.IsSimpleEquip(EquipInfo.Id);
                _idImage.gameObject.SetActive(true);
                if (bPassive)
                {
                    _idImage.sprite = bNormal ? _simpleGem : _legendGem;
                }
                else
                {
                    _idImage.sprite = bNormal ? _simpleJewelry : _legendJewelry;
                }

                // The lock state comes from the saved unlock data and is appended to the level
                // line through the extra {2} slot added to the localized format.
                bool bUnlock = SingletonBehaviour<LoadSave>.Instance.Unlock.IfEquipUnlock(EquipInfo.Id);
                List<string> phase = new List<string>();
                string sType = !bPassive
                    ? I2.Loc.ScriptLocalization.Data_MapInScript_ItemTipUIManager.ItemTipEquip
                    : I2.Loc.ScriptLocalization.Data_MapInScript_ItemTipUIManager.ItemTipGem;
                string sLock = !bUnlock
                    ? I2.Loc.ScriptLocalization.Data_MapInScript_ItemTipUIManager.ItemTipLock
                    : I2.Loc.ScriptLocalization.Data_MapInScript_ItemTipUIManager.ItemTipUnLock;
                string sLevel = string.Format(I2.Loc.ScriptLocalization.Data_MapInScript_ItemTipUIManager.ItemTipFormatPassive + "{2}", EquipInfo.Level.ToString(), sType,
                    sLock);
                // A ClassId of -1 means no class; any other id appends the class name taken from
                // DataManager's class cache.
                if (EquipInfo.ClassId != -1)
                {
                    string sClass =(string)dataM.ClassCache[EquipInfo.ClassId].Name;
                    sLevel = string.Format("{0}" + I2.Loc.ScriptLocalization.Data_MapInScript_ItemTipUIManager.ItemTipFormatLegend, sLevel, sClass);
                }

                if (known)
                {
                    sLevel = string.Format("{0}" + I2.Loc.ScriptLocalization.Data_MapInScript_ItemTipUIManager.ItemTipFormatProperty, sLevel, Utils.FormatPOrN(EquipInfo.Attack),Utils.FormatPOrN(EquipInfo.Hp));
                }
                else
                {
                    sLevel = string.Format("{0}" + I2.Loc.ScriptLocalization.Data_MapInScript_ItemTipUIManager.ItemTipFormatProperty, sLevel, ItemTipNotShow, ItemTipNotShow);
                }
                // The sell price is a third of the item price, using integer division, so a price
                // of 10 shows 3. Unknown items pass -1, which hides the line.
                SetInfo(string.Format("{0}", EquipInfo.Name),
                    EquipInfo.Icon,
                    EquipInfo.Description,
                    sLevel,
                    !known ? -1 : EquipInfo.Price /3);
                // Earlier rows go back to the pool before new ones are added, so rows from the
                // previous item never pile up.
                CleanTipsChild();
                _abilityTipsRoot.gameObject.SetActive(true);
                foreach (BasePassiveAbility ability in EquipInfo.PassiveAbilities)
                {
                    // Passive abilities without an icon get no row, but their phrases still count
                    // for the phrase panel.
                    if (ability.Icon != null)
                    {
                        string desc = ability.Description;
                        if (!known)
                        {
                            desc = ReplaceToXXX(ability.GetDefaultDescription());
                        }
                        GetATip(ability.Icon, desc, null);
                    }

                    // phase is overwritten on each pass, so the panel shows the phrases of the
                    // last ability listed, and a dice ability comes after every passive one.
                    phase = ability.GetFullPhrases();
                }
                foreach (DiceAbility ability in EquipInfo.DiceAbilities)
                {
                    string desc = ability.RuntimeAbility.Desc;
                    if (!known)
                    {
                        desc = ReplaceToXXX(ability.RuntimeAbility.GetDefaultDescription());
                        // For unknown items the dice line is also masked, from the generic
                        // localized attach-count text.
                        GetATip(ability.RuntimeAbility.Icon, desc, ReplaceToXXX(I2.Loc.ScriptLocalization.CodeText_Ability.DiceAttachNum_Desc));
                    }
                    else
                    {
                        GetATip(ability.RuntimeAbility.Icon, desc, ability.GetAttachNumDesc());
                    }
                    phase = ability.RuntimeAbility.GetFullPhrases();
                }
                transform.position = GameDef.SetScreenCenter(_canvas) + pos;
                // SetWindowActive hides the ability panel when it opens the window, so SetAbility
                // must come after it for the panel to stay visible.
                SetWindowActive();
                SetAbility(phase, bAbilityLeft);
            }
        }
        /// <summary>
        /// Shows EquipInfo beside the stats of CompareEquipInfo. Abilities are paired by index, so
        /// the compared item needs at least as many passive and dice abilities as EquipInfo.
        /// </summary>
        public void SetEquipCompareExist(EquipmentEntity EquipInfo, EquipmentEntity CompareEquipInfo,Vector3 pos, bool left = true)
        {
            if (!_lockUI)
            {
                List<string> phase = new List<string>();
                CheckAndChangeBg(EquipInfo.Id);
                bool bPassive = dataM.IsPassiveEquip(EquipInfo.Id);
                bool bNormal = dataM.IsSimpleEquip(EquipInfo.Id);
                _idImage.gameObject.SetActive(true);
                if (bPassive)
                {
                    _idImage.sprite = bNormal ? _simpleGem : _legendGem;
                }
                else
                {
                    _idImage.sprite = bNormal ? _simpleJewelry : _legendJewelry;
                }

                bool bUnlock = SingletonBehaviour<LoadSave>.Instance.Unlock.IfEquipUnlock(EquipInfo.Id);
                string sLock = !bUnlock ? I2.Loc.ScriptLocalization.Data_MapInScript_ItemTipUIManager.ItemTipLock : I2.Loc.ScriptLocalization.Data_MapInScript_ItemTipUIManager.ItemTipUnLock;
                string sType = !bPassive ? I2.Loc.ScriptLocalization.Data_MapInScript_ItemTipUIManager.ItemTipEquip : I2.Loc.ScriptLocalization.Data_MapInScript_ItemTipUIManager.ItemTipGem;
                // Unlike SetEquipId, the lock text is not added here; it goes into the compare
                // format together with both attack and HP pairs.
                string sLevel = string.Format(I2.Loc.ScriptLocalization.Data_MapInScript_ItemTipUIManager.ItemTipFormatPassive,
                    EquipInfo.Level, sType);
                if (EquipInfo.ClassId != -1)
                {
                    string sClass =(string)dataM.ClassCache[EquipInfo.ClassId].Name;
                    sLevel = string.Format("{0}" + I2.Loc.ScriptLocalization.Data_MapInScript_ItemTipUIManager.ItemTipFormatLegend, sLevel, sClass);
                }

                sLevel = string.Format("{0}" + I2.Loc.ScriptLocalization.Data_MapInScript_ItemTipUIManager.ItemTipFormatCompareEquiped,sLevel,sLock,Utils.FormatPOrN(EquipInfo.Attack),Utils.FormatPOrN(CompareEquipInfo.Attack),Utils.FormatPOrN(EquipInfo.Hp),Utils.FormatPOrN(CompareEquipInfo.Hp));
                SetInfo(string.Format("{0}", EquipInfo.Name),
                    EquipInfo.Icon,
                    EquipInfo.Description,
                    sLevel,
                    EquipInfo.Price / 3);
                CleanTipsChild();
                _abilityTipsRoot.gameObject.SetActive(true);
                // Each row's text comes from CompareDesc or CompareInfo against the ability at the
                // same index, in Equip compare mode.
                for (int i = 0; i < EquipInfo.PassiveAbilities.Count; i++)
                {
                    
                    GetATip(EquipInfo.PassiveAbilities[i].Icon, EquipInfo.PassiveAbilities[i].CompareDesc(CompareEquipInfo.PassiveAbilities[i],BaseAbility.CompareType.Equip), null);
                    phase = EquipInfo.PassiveAbilities[i].GetFullPhrases();
                }

                for (int i = 0; i < EquipInfo.DiceAbilities.Count; i++)
                {
                    GetATip(EquipInfo.DiceAbilities[i].RuntimeAbility.Icon, EquipInfo.DiceAbilities[i].RuntimeAbility.CompareInfo<BaseDiceAbility>(CompareEquipInfo.DiceAbilities[i].RuntimeAbility,BaseAbility.CompareType.Equip),EquipInfo.DiceAbilities[i].GetAttachNumCompare(BaseAbility.CompareType.Equip, CompareEquipInfo.DiceAbilities[i]));
                    phase = EquipInfo.DiceAbilities[i].RuntimeAbility.GetFullPhrases();
                }
                transform.position = GameDef.SetScreenCenter(_canvas) + pos;
                SetWindowActive();
                SetAbility(phase, left);
            }
        }
        /// <summary>
        /// Fills the window for a non-equipment item. A Battle item gets the rune badge, any other
        /// type the prop badge, and a large type heading opens the detail text.
        /// </summary>
        public void SetItem(ItemData itemInfo, Vector3 pos)
        {
            if (!_lockUI)
            {
                _bg.GetComponent<Image>().sprite = _simpleBg;
                _idImage.gameObject.SetActive(true);
                _idImage.sprite = itemInfo.Type == ItemType.Battle ? _rune : _prop;
                string descHead = string.Format("<size=60>{0}</size>\n\n", 
                    itemInfo.Type == ItemType.Battle ? I2.Loc.ScriptLocalization.Data_MapInScript_ItemTipUIManager.ItemTipRune :I2.Loc.ScriptLocalization.Data_MapInScript_ItemTipUIManager.ItemTipProp);
                string detail = descHead;
                object desc = itemInfo.Description;
                // For non-Battle items, otherParam is a flat list of groups split by
                // Utils.SplitNum. In each group the first value is a RoleEventEnum and the second,
                // if present, is its value.
                if (itemInfo.Type != ItemType.Battle &&itemInfo.otherParam != null && itemInfo.otherParam.Length > 0)
                {
                    List<float> tmp = new List<float>();
                    for (int i = 0; i < itemInfo.otherParam.Length; i++)
                    {
                        if (itemInfo.otherParam[i] != Utils.SplitNum)
                        {
                            tmp.Add(itemInfo.otherParam[i]);
                        }
                        else
                        {
                            // A group with only one entry passes SplitNum as the value. For
                            // example, with S for SplitNum, [3, 5, S, 7] gives event 3 with 5,
                            // then event 7 with SplitNum. A null result adds no line.
                            string simple = Utils.FormatEventInDesc(tmp.Count <= 1 ? Utils.SplitNum : tmp[1], (RoleEventEnum)(int)tmp[0], "#AE250A", "#261c08", true, false);
                            if (simple != null)
                            {
                                detail = string.Format("{0}{1}\n", detail ,simple);
                            }
                            tmp.Clear();
                        }
                    }
                    // The list does not need to end with a separator; a group left over after the
                    // loop is formatted here.
                    if (tmp.Count > 0)
                    {
                        string simple = Utils.FormatEventInDesc(tmp.Count <= 1 ? Utils.SplitNum : tmp[1], (RoleEventEnum)(int)tmp[0], "#AE250A", "#261c08", true, false);
                        if (simple != null)
                        {
                            detail = string.Format("{0}{1}\n", detail ,simple);
                        }
                    }
                }
                else if (itemInfo.Type == ItemType.Battle && itemInfo.otherParam != null && itemInfo.otherParam.Length > 0 && (string)itemInfo.Description != null)
                {
                    // A Battle description holds two parts split by '#'. The first part becomes
                    // the short text and the second is a format string filled with the absolute
                    // value of each otherParam entry. For example, "Heal#Restores {0} HP" with
                    // [-4] shows "Heal" and "Restores 4 HP".
                    string[] descGroup = itemInfo.Description.ToString().Split('#');
                    if (descGroup.Length > 1)
                    {
                        desc = descGroup[0];
                        object[] symbol = new object[itemInfo.otherParam.Length];
                        itemInfo.otherParam.Select(Mathf.Abs).ToArray().CopyTo(symbol,0);
                        detail = string.Format("{0}{1}",descHead, 
                            string.Format(descGroup[1], symbol));
                    }
                }

                // The coin item, whose id is Utils.CoinNum, shows no sell line; any other item
                // shows a third of its Money, using integer division.
                SetInfo(string.Format("{0}", itemInfo.Name),
                    itemInfo.Image,
                    desc.ToString(),
                    detail,
                    itemInfo.Id != Utils.CoinNum ? itemInfo.Money/3 : -1);
                transform.position = GameDef.SetScreenCenter(_canvas) + pos;
                _abilityTipsRoot.gameObject.SetActive(false);
            }
            // This call sits outside the lock check, so a locked window that is hidden still
            // opens, with its old content.
            SetWindowActive();
        }

        /// <summary>
        /// Only a change from hidden to shown resets the ability panel; calling it while the window
        /// is open changes nothing.
        /// </summary>
        public void SetWindowActive()
        {
            if (!this.gameObject.activeSelf)
            {
                Debug.Log("#ItemTipUIManager# Been active");
                this.gameObject.SetActive(true);
                _ability.gameObject.SetActive(false);
            }
        }

        public void LockUI(bool lockIns)
        {
            Debug.Log("#DragItem# lockui: " + lockIns);
            _lockUI = lockIns;
        }

        /// <summary>
        /// Works from the last child down so indices stay valid if returning an object detaches it
        /// from the root. Each child needs a PooledObject component that links back to its pool.
        /// </summary>
        void CleanTipsChild()
        {
            for (int i = _abilityTipsRoot.childCount - 1; i >= 0; i--)
            {
                _abilityTipsRoot.GetChild(i).GetComponent<PooledObject>().pool.ReturnObject(_abilityTipsRoot.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Ignored while hidden or locked. Otherwise it runs and clears NativeCB, hides all
        /// buttons, hides the window and re-enables the show button on ShowItemUIManager.
        /// </summary>
        public void SetWindowNative()
        {
            if(this.gameObject.activeSelf && !_lockUI)
            {
                if (NativeCB != null)
                {
                    NativeCB();
                }
                NativeCB = null;
                Debug.Log("#ItemTipUIManager# Been native");
                ActiveButtons(false);
                this.gameObject.SetActive(false);
                showUIM.EnableShowButton(true);
            }
        }
        
    }
}
