/*
 * Runs one slot of the item UI. The slot holds an ExchangeInfo (an item or a piece of equipment),
 * shows its sprite, and reacts to clicks and long presses according to the name of its grandparent
 * panel: show panel, pack, battle pack or equip bar. A click opens the item tip with buttons for
 * take, use, drop or sell, or for paging to a neighbouring show-panel cell. Taking copies Info
 * into an empty target slot and tweens a pooled sprite between the two; only when the tween ends
 * does the source clear itself and turn buttons back on. Manager references are fetched in Start,
 * so every handler that uses them relies on Start having run.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Item;
using RensaNix.SyreTia.Audio;
using RensaNix.SyreTia.Item;
using RensaNix.SyreTia.Item.Equipment;
using RensaNix.SyreTia.GameFramework;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Christina;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.GameFramework.LoadSave;
using I2.Loc;
using DigitalRubyShared;

namespace RensaNix.SyreTia.Map
{
    public class DragItem : MonoBehaviour
    {
        /// <summary>
        /// The slot's content. SetItem and SetEquip keep at most one of ItemInfo and EquipInfo set,
        /// and a slot counts as filled only when the relevant info and the image sprite are both
        /// present.
        /// </summary>
        public ExchangeInfo Info = new ExchangeInfo();
        public event Action OnEquipDropAction;
        public event Action OnItemDropAction;
        /// <summary>
        /// Queried while the tip buttons are built: a Result equal to true hides the Sell button.
        /// With several subscribers, the multicast invocation returns only the last one's result.
        /// </summary>
        public event Func<CurseResult> OnSelectUIFunc;
        /// <summary>
        /// Same rule as OnSelectUIFunc, but a true Result hides the Drop button.
        /// </summary>
        public event Func<CurseResult> OnSelectUIFuncDrop;
        public event Action<int> OnUseProp;
        /// <summary>
        /// Raised after a fly tween ends, with the item id now held by the target slot. It is not
        /// raised for equipment or when there is no target.
        /// </summary>
        public event Action<int> OnFlyEnd;

        private const string PackName = "PackList";
        private const string PackBTName = "PackForBattle";
        private const string ShowName = "ShowItemPanel";
        private const string EquipBarName = "EquipBar";
        /// <summary>
        /// The grandparent's name is compared with the four constants above and decides how the
        /// slot behaves. It is read once in Awake, so reparenting later has no effect.
        /// </summary>
        private string _curParentName;
        private Image _curImage;
        public Image CurImage { get { return _curImage; } }
        private Button _curItemButton;
        private Transform _dragAnim;
        private GameObject _flySpritePool;

        private FadeInOutUIManager fadeUIM;
        private ChristinaManager christinaM;
        private DataManager dataM;
        private ItemTipUIManager itemTipUIM;
        private ShowItemUIManager showUIM;
        private ShopUIManager shopUIM;
        private Player playerM;
        private PackListUIManager packUIM;
        private EquipBarUIManager equipUIM;
        private EventManager eventM;
        private AudioManager audioM;
        private RoleInfoUIManager roleUIM;
        private MovingUIManager movingUIM;
        private SteamUtils steamU;

        void Awake()
        {
            // The hierarchy must be slot → cell → panel. A missing parent or grandparent throws
            // here.
            _curParentName = transform.parent.parent.name;
            _curImage = GetComponent<Image>();
            // Hides the slot at once if it starts with no sprite.
            SetUIImageColor(_curImage);
            _curItemButton = GetComponent<Button>();
            _curItemButton.interactable = true;
            _curItemButton.onClick.AddListener(OnClickButton);
            // Fly sprites come from the SimpleObjectPool on the first child of the scene object
            // "FlySpritePool". The lookup throws if that object is absent.
            _flySpritePool = GameObject.Find("FlySpritePool").transform.GetChild(0).gameObject;
            // DropAnim is a sibling of this slot under the same cell. PlayDropAnim reuses it to
            // show the dropped sprite.
            _dragAnim = transform.parent.Find("DropAnim");
            // The long-press hookup is optional. Only slots that carry the gesture component get
            // OnTap.
            if (GetComponent<LongPressGestureRecognizerComponentScript>() != null)
            {
                GetComponent<LongPressGestureRecognizerComponentScript>().GestureView = gameObject;
                GetComponent<LongPressGestureRecognizerComponentScript>().GestureStateUpdated.AddListener(OnTap);
            }
        }

        /// <summary>
        /// Long-press handler. It only shows a tooltip for an empty equip-bar cell, appearing on
        /// Began and closing on Ended, and it does nothing while the build-up panel is open.
        /// </summary>
        public void OnTap(DigitalRubyShared.GestureRecognizer gesture)
        {
            if(GameManagerEntry.GetManager<BuildUpUIManager>().gameObject.activeSelf == true)
            {
                return;
            }

            if (_curParentName == EquipBarName && Info.EquipInfo == null)
            {
                if (gesture.State == GestureRecognizerState.Began)
                {
                    string parentName = transform.parent.name;
                    // Takes the cell's last character as a digit. For example, a cell name ending
                    // in '4' gives 4, which is above 2, so the tip is placed as if on the right
                    // side. Only a trailing digit gives a meaningful index.
                    int num = parentName[parentName.Length - 1] - '0';
                    bool isRight = (num > 2 ? true : false);

                    // itemTipUIM is assigned in Start, so this handler depends on Start having run
                    // first.
                    itemTipUIM.SetEquipNullInfo(isRight, GameDef.Get.EquipTipPos);
                }
                else if (gesture.State == GestureRecognizerState.Ended)
                {
                    itemTipUIM.SetWindowNative();
                }
            }
        }

        /// <summary>
        /// Managers are resolved here and not in Awake, presumably so that they are all registered
        /// by then. Awake must not touch these fields.
        /// </summary>
        void Start()
        {
            fadeUIM            = GameManagerEntry.GetManager<FadeInOutUIManager>();
            christinaM         = GameManagerEntry.GetManager<ChristinaManager>();
            dataM              = GameManagerEntry.GetManager<DataManager>();
            itemTipUIM         = GameManagerEntry.GetManager<ItemTipUIManager>();
            showUIM            = GameManagerEntry.GetManager<ShowItemUIManager>();
            shopUIM            = GameManagerEntry.GetManager<ShopUIManager>();
            playerM            = GameDef.Get.Player;
            packUIM            = GameManagerEntry.GetManager<PackListUIManager>();
            equipUIM           = GameManagerEntry.GetManager<EquipBarUIManager>();
            eventM             = GameManagerEntry.GetManager<EventManager>();
            audioM             = GameManagerEntry.GetManager<AudioManager>();
            roleUIM            = GameManagerEntry.GetManager<RoleInfoUIManager>();
            movingUIM          = GameManagerEntry.GetManager<MovingUIManager>();
            // Any item drop refreshes the main event UI, along with whatever external subscribers
            // exist.
            OnItemDropAction  += GameManagerEntry.GetManager<MainEventUIManager>().UpdateUI;
        }

        /// <summary>
        /// Fills the tip for a show-panel item: Take calls GetItem, Give Up only closes the tip,
        /// and Next and Last page through the other show cells.
        /// </summary>
        private void SetItem()
        {
            itemTipUIM.SetItem(Info.ItemInfo, GameDef.Get.ItemTipPos);
            itemTipUIM.SetButton(ScriptLocalization.Map_ItemTip_Button.Take, ScriptLocalization.Map_ItemTip_Button.GiveUp, string.Empty, ScriptLocalization.Map_ItemTip_Button.Next, ScriptLocalization.Map_ItemTip_Button.Last, () => GetItem(), () => { }, null, () => NextCell(), () => LastCell());
        }

        /// <summary>
        /// Fills the tip for show-panel equipment. If the same equipment id is already on the equip
        /// bar, the tip compares the two; otherwise it shows the new one alone.
        /// </summary>
        private void SetEquip()
        {
            DragItem tmpE = equipUIM.EquipExist(Info.EquipInfo.Id);
            if (tmpE != null)
            {
                itemTipUIM.SetEquipCompareExist(Info.EquipInfo, tmpE.Info.EquipInfo, GameDef.Get.EquipTipPos, true);
            }
            else
            {
                itemTipUIM.SetEquipId(Info.EquipInfo, GameDef.Get.EquipTipPos, true, true);
            }
            itemTipUIM.SetButton(ScriptLocalization.Map_ItemTip_Button.Take, ScriptLocalization.Map_ItemTip_Button.GiveUp, string.Empty, ScriptLocalization.Map_ItemTip_Button.Next, ScriptLocalization.Map_ItemTip_Button.Last, () => GetEquip(), () => { }, null, () => NextCell(), () => LastCell());
        }

        /// <summary>
        /// Walks from cellNum through the six show cells, wrapping at each end, and returns the
        /// first one that has both content and a sprite. Five steps visit every other cell exactly
        /// once. For example, cellNum 4 with next set checks 5, 0, 1, 2, 3. It returns null when
        /// all of them are empty, and it never returns the starting cell.
        /// </summary>
        private DragItem GetCell(bool next, int cellNum)
        {
            for (int i = 5; i > 0; i--)
            {
                if (next) cellNum++;
                else cellNum--;
                if (next)
                {
                    if (cellNum == 6) cellNum = 0;
                }
                else
                {
                    if (cellNum == -1) cellNum = 5;
                }
                DragItem toItem = showUIM.DragItems[cellNum];
                if (toItem.Info.ItemInfo != null && toItem._curImage.sprite != null)
                {
                    return toItem;
                }
                else if(toItem.Info.EquipInfo != null && toItem._curImage.sprite != null)
                {
                    return toItem;
                }
            }
            return null;
        }

        private void GetCell(bool next)
        {
            int showCell = -1;
            // The show index is read from the ninth character of the cell's name. Names of 8
            // characters or fewer leave showCell at -1, and paging then does nothing.
            if(transform.parent.name.Length > 8)
            {
                showCell = transform.parent.name[8] - '0';
            }
            if(showCell != -1)
            {
                DragItem toItem = GetCell(next, showCell);
                if (toItem != null)
                {
                    if (toItem.Info.ItemInfo != null)
                    {
                        // Calls SetItem on the other cell, so the tip's Take button now acts on
                        // that cell and not on this one.
                        toItem.SetItem();
                    }
                    else if (toItem.Info.EquipInfo != null)
                    {
                        toItem.SetEquip();
                    }
                }
            }
        }

        private void NextCell()
        {
            GetCell(true);
        }

        private void LastCell()
        {
            GetCell(false);
        }

        private void OnClickButton()
        {
            // Compared against the CurseResult values below. A subscriber returning true means
            // keep the item, which hides that button.
            bool keep = true;
            // A click while the tip is open only closes it, so a second click acts as a dismiss.
            if (itemTipUIM.gameObject.activeSelf)
            {
                itemTipUIM.gameObject.SetActive(false);
                return;
            }

            if (_curParentName == ShowName)
            {
                if (Info.ItemInfo != null && _curImage.sprite != null)
                {
                    SetItem();
                }
                else if (Info.EquipInfo != null && _curImage.sprite != null)
                {
                    SetEquip();
                }
            }
            // Pack, battle pack and equip bar slots offer Use, Drop and Sell. A null callback
            // passed to SetButton hides that button.
            if (_curParentName == PackName || _curParentName == PackBTName || _curParentName == EquipBarName)
            {
                if (Info.ItemInfo != null && _curImage.sprite != null)
                {
                    itemTipUIM.SetItem(Info.ItemInfo, GameDef.Get.ItemTipPos);
                    bool showUse = true;

                    // Use appears only in the plain pack. Special items never show it, and
                    // Use-type items hide it while the shop, show panel, main event or reward
                    // panel is open.
                    if (_curParentName != PackName)
                    {
                        showUse = false;
                    }

                    if (Info.ItemInfo.Type == ItemType.Special)//特殊道具不能点击的
                    {
                        showUse = false;
                    }
                    else if(Info.ItemInfo.Type == ItemType.Use)
                    {
                        if (shopUIM.gameObject.activeSelf == true || showUIM.IfActiveSelf() == true || GameManagerEntry.GetManager<MainEventUIManager>().gameObject.activeSelf == true || GameManagerEntry.GetManager<RewardMapUIManager>().gameObject.activeSelf == true)
                        {
                            showUse = false;
                        }
                    }
                    Debug.Log("#CanUse# _curParentName: " + _curParentName + " Info.ItemInfo.Type: " + Info.ItemInfo.Type + " " + shopUIM.gameObject.activeSelf + " " + showUIM.IfActiveSelf() + " " + GameManagerEntry.GetManager<MainEventUIManager>().gameObject.activeSelf + " " + GameManagerEntry.GetManager<RewardMapUIManager>().gameObject.activeSelf);
                    // Sell is offered only while the shop is open. Both subscriber queries run
                    // each time the tip is built.
                    itemTipUIM.SetButton(ScriptLocalization.Map_ItemTip_Button.Use, ScriptLocalization.Map_ItemTip_Button.Drop, ScriptLocalization.Map_ItemTip_Button.Sold, string.Empty, string.Empty, showUse ? () => ClickUse() : null, OnSelectUIFuncDrop != null && OnSelectUIFuncDrop().Result == keep ? null : () => ClickDrop(), shopUIM.gameObject.activeSelf ? (OnSelectUIFunc != null && OnSelectUIFunc().Result == keep ? null : () => ClickSell()) : null, null, null);
                }
                else if (Info.EquipInfo != null && _curImage.sprite != null)
                {
                    itemTipUIM.SetEquipId(Info.EquipInfo, GameDef.Get.EquipTipPos, true, true);
                    // Equipment never gets a Use button, so its first label is empty.
                    itemTipUIM.SetButton(string.Empty, ScriptLocalization.Map_ItemTip_Button.Drop, ScriptLocalization.Map_ItemTip_Button.Sold, string.Empty, string.Empty, null, OnSelectUIFuncDrop != null && OnSelectUIFuncDrop().Result == keep ? null : () => ClickDrop(), shopUIM.gameObject.activeSelf ? (OnSelectUIFunc != null && OnSelectUIFunc().Result == keep ? null : () => ClickSell()) : null, null, null);
                }
            }
        }

        /// <summary>
        /// Starts the fly from this slot's position to the target slot's position.
        /// </summary>
        private void PrepFlyToItem(DragItem item)
        {
            Fly(transform.position, item.gameObject.transform.position, item);
        }

        /// <summary>
        /// Moves the content to item: the data is copied immediately, but the target's sprite stays
        /// hidden until the 0.5 s tween finishes. Pack buttons stay off during that time so nothing
        /// else can act on the half-moved state.
        /// </summary>
        private void Fly(Vector3 start, Vector3 end, DragItem item)
        {
            packUIM.DisableButtons();
            if(Info.EquipInfo != null)
            {
                // Moving equipment clears the images of every other show cell; items leave them as
                // they are.
                showUIM.CleanAllImageOnlyExcept(this);//Only use when Equip
            }
            // SetUIOnly changes only the visible sprite and keeps Info, which the completion
            // callback still needs.
            SetUIOnly(null);
            if (Info.ItemInfo != null)
            {
                Debug.Log("#Drag Debug# SetInfo Before:" + Info.ItemInfo.Id);
            }
                
            if (item != null)
            {
                // SetItem and SetEquip assign the same ItemData or EquipmentEntity reference, so
                // both slots point at one object until CleanInfo. On the equip bar, SetEquip also
                // equips the player role at this point.
                item.SetInfo(Info);
                item.SetUIOnly(null);
            }

            GameObject tmpsprite = _flySpritePool.GetComponent<SimpleObjectPool>().GetObject(start);
            tmpsprite.transform.localScale = new Vector3(4, 4, 4);
            tmpsprite.GetComponent<SpriteRenderer>().sprite = Info.Image;
            audioM.PlaySoundEffect(GameDef.Get.Fly_AudioStart);
            // The tween starts from the captured start value, not from the sprite's live position.
            DOTween.To(() => start, x => tmpsprite.transform.position = x, end, 0.5f).OnComplete(() =>
            {
                audioM.PlaySoundEffect(GameDef.Get.Fly_AudioEnd);
                tmpsprite.GetComponent<PooledObject>().pool.ReturnObject(tmpsprite);
                if (item != null)
                {
                    if(item.Info.ItemInfo != null)
                    {
                        Debug.Log("#Drag Debug# SetInfo :" + Info.ItemInfo.Id);
                    }
                    // The target's icon comes from this slot's Info, so this must run before the
                    // CleanInfo call below.
                    if (Info.ItemInfo != null)
                    {
                        item.SetUIOnly(Info.ItemInfo.Image);
                    }
                    else if (Info.EquipInfo != null)
                    {
                        item.SetUIOnly(Info.EquipInfo.Icon);
                    }
                }
                if (Info.EquipInfo != null)
                {
                    // Equipment landing in a slot updates the role's dice abilities. Non-passive
                    // equipment also adds a new ability to the moving UI.
                    roleUIM.SetOneAbilityToNullDice(Info.EquipInfo);
                    bool isPass = dataM.IsPassiveEquip(Info.EquipInfo.Id);
                    if (isPass == false)
                    {
                        movingUIM.AddNewAbility();
                    }
                }
                if (Info.ItemInfo != null)
                {
                    Debug.Log("#Drag Debug# CleanInfo:" + Info.ItemInfo.Id);
                }
                // Clears the source only after the target has been fully set up.
                CleanInfo();
                showUIM.EnableShowButton(true);
                packUIM.EnableButtons();
                showUIM.CheckIfNull();
                // The id comes from the target slot. Null-conditional access yields null when
                // there is no target or it holds equipment, so OnFlyEnd is skipped in those cases.
                int? id = item?.Info?.ItemInfo?.Id;
                if (id != null)
                {
                    OnFlyEnd?.Invoke((int)id);
                }
            });
        }

        /// <summary>
        /// Take for a show-panel item. Coins fly to the coin button and add money; any other item
        /// flies to the first free pack slot. When no slot is free, nothing happens.
        /// </summary>
        private void GetItem()
        {
            if (Info.ItemInfo.Id == Utils.CoinNum)
            {
                showUIM.EnableShowButton(false);
                packUIM.DisableButtons();
                GameObject tmpsprite = _flySpritePool.GetComponent<SimpleObjectPool>().GetObject(transform.position);
                tmpsprite.transform.localScale = new Vector3(4, 4, 4);
                tmpsprite.GetComponent<SpriteRenderer>().sprite = Info.Image;
                SetUIOnly(null);
                audioM.PlaySoundEffect(GameDef.Get.Fly_AudioStart);
                // Unlike Fly, this tween reads the sprite's current position, and no target slot
                // receives Info.
                DOTween.To(() => tmpsprite.transform.position, x => tmpsprite.transform.position = x, movingUIM.GetCoinButtonPos(), 0.5f).OnComplete(() =>
                {
                    tmpsprite.GetComponent<PooledObject>().pool.ReturnObject(tmpsprite);
                    audioM.PlaySoundEffect(GameDef.Get.Fly_CoinAudioEnd);
                    // Adds the item's Money value in full; selling adds only a third of it.
                    playerM.Money += Info.ItemInfo.Money;
                    CleanInfo();
                    showUIM.EnableShowButton(true);
                    packUIM.EnableButtons();
                    showUIM.CheckIfNull();
                });
                return;
            }

            DragItem toItem = null;
            // Battle items look for a free slot through the battle-pack lookup. Every other type
            // uses the normal pack, and both lookups receive the id.
            if(Info.ItemInfo.Type == ItemType.Battle)
            {
                toItem = packUIM.GetFirstNullItemBattle(Info.ItemInfo.Id);
            }
            else
            {
                toItem = packUIM.GetFirstNullItem(Info.ItemInfo.Id);
            }
            if (toItem != null)
            {
                if(Info.ItemInfo.Id == 2009)//染色果冻
                {
                    SteamUtils.UpdateColorfulJelly();
                }
                PrepFlyToItem(toItem);
            }
        }

        /// <summary>
        /// Take for show-panel equipment. It refuses when the same id is already equipped or the
        /// wearer's class does not fit. Passive and non-passive equipment search separate free
        /// slots.
        /// </summary>
        private void GetEquip()
        {
            EquipmentEntity tmpEquip = Info.EquipInfo;
            DragItem tmpE = equipUIM.EquipExist(tmpEquip.Id);
            if (tmpE != null)
            {
                fadeUIM.SetWindowActive(null, tmpEquip.Icon, ScriptLocalization.Data_MapInScript_DragItem.DragEquipExist, 0f);
            }
            else
            {
                DragItem toEquip = null;
                bool isPass = dataM.IsPassiveEquip(tmpEquip.Id);
                toEquip = equipUIM.GetFirstEquipNullItem(isPass);
                if (toEquip != null)
                {
                    int playerClass = christinaM.PlayerRole.ClassId;
                    if (!tmpEquip.IsSuitableClass(playerClass))
                    {
                        fadeUIM.SetWindowActive(null, tmpEquip.Icon, ScriptLocalization.Data_MapInScript_EquipBarUIManager.EquipBarCantEquip, 0f);
                    }
                    else
                    {
                        PrepFlyToItem(toEquip);
                    }
                }
                else
                {
                    // When the bar is full, the message names the full slot type. The class check
                    // still runs afterwards and also shows its own message if the class does not
                    // fit.
                    string type = isPass ? ScriptLocalization.Data_MapInScript_ItemTipUIManager.ItemTipGem : ScriptLocalization.Data_MapInScript_ItemTipUIManager.ItemTipEquip;
                    fadeUIM.SetWindowActive(null, tmpEquip.Icon, string.Format(ScriptLocalization.Data_MapInScript_DragItem.DragEquipBarFull, type), 0f);
                    int playerClass = christinaM.PlayerRole.ClassId;
                    if (!tmpEquip.IsSuitableClass(playerClass))
                    {
                        fadeUIM.SetWindowActive(null, tmpEquip.Icon, ScriptLocalization.Data_MapInScript_EquipBarUIManager.EquipBarCantEquip, 0f);
                    }
                }
            }
        }

        /// <summary>
        /// Empties Info and the visible sprite. Callers must read anything they need from Info
        /// before calling it.
        /// </summary>
        public void CleanInfo()
        {
            if (Info.ItemInfo != null)
            {
                Debug.Log("#Drag Debug# Clean:" + Info.ItemInfo.Id);
            }
            Info.Clean();
            SetUI(null, null);
        }

        public void SetUIImageColor(Image image)
        {
            // An empty slot is drawn fully transparent instead of showing a blank image.
            image.color = (image.sprite == null) ? Color.clear : Color.white;
        }

        public void SetUIOnly(Sprite image)
        {
            _curImage.sprite = image;
            SetUIImageColor(_curImage);
        }

        /// <summary>
        /// Unlike SetUIOnly, this also stores the sprite and name in Info. CleanInfo passes nulls
        /// here to wipe both.
        /// </summary>
        public void SetUI(Sprite image , string text)
        {
            _curImage.sprite = image;
            SetUIImageColor(_curImage);

            Info.Image   = image;
            Info.Name    = text;
        }

        /// <summary>
        /// Copies content from another ExchangeInfo. When info holds neither an item nor equipment,
        /// this slot is left unchanged.
        /// </summary>
        public void SetInfo(ExchangeInfo info)
        {
            if (info.ItemInfo != null)
            {
                SetItem(info.ItemInfo);
            }
            else if (info.EquipInfo != null)
            {
                SetEquip(info.EquipInfo);
            }
        }

        public void SetItem(ItemData itemInfo)
        {
            if (itemInfo != null)
            {
                Info.ItemInfo = itemInfo;
                Info.EquipInfo = null;
                SetUI(itemInfo.Image, itemInfo.Name);
            }
        }

        public void SetEquip(EquipmentEntity equipInfo)
        {
            if (equipInfo != null)
            {
                Info.ItemInfo = null;
                SetUI(equipInfo.Icon, equipInfo.Name);
                // The passive index is set before Info.EquipInfo is assigned, so
                // SetIndexToPassEquip sees the bar's passive equipment without this one stored in
                // this slot.
                if(_curParentName == EquipBarName && dataM.IsPassiveEquip(equipInfo.Id))
                {
                    roleUIM.SetIndexToPassEquip(equipInfo, equipUIM.GetAllPassiveEquips());
                }
                Info.EquipInfo = equipInfo;
                if (_curParentName == EquipBarName)
                {
                    // Only equip-bar slots apply the equipment to the player role. Show-panel and
                    // pack slots just hold it.
                    Info.EquipInfo.Equip(christinaM.PlayerRole);
                    Info.EquipInfo.InitLockCount(1);
                }
            }
        }

        public void ClickSell()
        {
            // Sells for a third of the value using integer division: Money 10 pays 3, and a Money
            // of 1 or 2 pays 0. A value of 0 blocks the sale entirely.
            if (Info.ItemInfo != null && Info.ItemInfo.Money != 0)
            {
                playerM.Money += Info.ItemInfo.Money / 3;
                CleanInfo();
                packUIM.SortingPack(-1);
            }
            else if (Info.EquipInfo != null && Info.EquipInfo.Price != 0)
            {
                playerM.Money += Info.EquipInfo.Price / 3;//Should only be in EquipBarList, update the RoleInfoUI
                // Unequip must come before CleanInfo, because CleanInfo drops the reference to the
                // equipment.
                Info.EquipInfo.Unequip();
                CleanInfo();
                roleUIM.UpdateDiceAbility();
                roleUIM.UpdatePassiveDiceAbility();
            }
            // The shop UI is refreshed even when nothing was sold.
            shopUIM.UpdateUI();
        }

        public void PlayDropAnim()
        {
            // Reads Info.Image, so ClickDrop plays this before CleanInfo wipes it.
            _dragAnim.GetComponent<Image>().sprite = Info.Image;
            _dragAnim.gameObject.SetActive(true);
        }

        public void ClickDrop()
        {
            PlayDropAnim();
            // The equip bar drops equipment and undoes its effect on the role. Every other slot
            // type drops an item and then re-sorts the pack.
            if (_curParentName == EquipBarName)
            {
                Debug.Log("#DragItem# You Drop Equip:" + Info.EquipInfo.Id);
                Info.EquipInfo.Unequip();
                CleanInfo();
                OnEquipDropAction?.Invoke();
            }
            else//背包与战斗界面
            {
                Debug.Log("#DragItem# You Drop Prop:" + Info.ItemInfo.Id);
                CleanInfo();
                OnItemDropAction?.Invoke();
                packUIM.SortingPack(-1);
            }
            shopUIM.UpdateUI();
        }

        /// <summary>
        /// Use for a pack item. It runs the item's event parameters through the EventManager when
        /// there are any, then removes the item. Ids from 21 through 26 are an exception: they run
        /// their events but keep the item and register this slot as playerM.Drag.
        /// </summary>
        private void ClickUse()
        {
            Debug.Log("#Drag# Info.ItemInfo.Id: " + Info.ItemInfo.Id + " Name: " + Info.ItemInfo.Name);
            if (Info.ItemInfo.Id > 20 && Info.ItemInfo.Id < 27)
            {
                Debug.Log("#Drag# Info.ItemInfo.Name: " + Info.ItemInfo.Name);
                if (Info.ItemInfo.otherParam.Length > 0)
                {
                    eventM.SetEvents(null, Info.ItemInfo.otherParam);
                    eventM.PlayEvent(null);
                }
                playerM.Drag = this;
                return;
            }
            int id = Info.ItemInfo.Id;
            if (Info.ItemInfo.otherParam.Length > 0)
            {
                eventM.SetEvents(null, Info.ItemInfo.otherParam);
                eventM.PlayEvent(null);
                // OnUseProp is raised only when the item had events to run.
                OnUseProp?.Invoke(id);
            }
            // Removes the used item. The pack is re-sorted and the shop refreshed afterwards, with
            // the id kept from before the clear.
            CleanInfo();

            packUIM.SortingPack(-1);
            shopUIM.UpdateUI();

            // These two ids save the game right after use.
            if(id == 2011 || id == 9)
            {
                SingletonBehaviour<LoadSave>.Instance.Save();
            }
        }
    }

}
