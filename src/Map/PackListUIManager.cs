/*
 * Keeps the player's item pack as two rows of UI slots, a general pack list and a battle row,
 * where each slot has an Item child carrying a DragItem, an Image and a Button. Awake collects the
 * slots by name into separate lists plus a combined list ordered pack first, then battle, and
 * Start ties the slot buttons to the player's idle events. Every lookup reads slot state straight
 * from DragItem.Info.ItemInfo and treats null as an empty slot, so no separate inventory list is
 * kept. Placement sends battle-type items to the battle row and all others to the pack. Methods
 * that remove items finish with SortingPack, which compacts and orders only the general pack by
 * id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Item;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Map
{
    public class PackListUIManager : GameManagerComponent
    {
        /// <summary>
        /// Number of pack slots that AddItemsNoRepeat scans, so the pack list is expected to hold
        /// at least this many slots.
        /// </summary>
        private const int NumOfItems = 12;
        private const int NumOfItemsForBattle = 2;
        /// <summary>
        /// Starts false, so the first DisableButtons call does nothing and the first EnableButtons
        /// call turns every slot button on; after that it stops repeated calls from walking the
        /// slots again.
        /// </summary>
        private bool _buttonEnable;

        private List<Transform> _itemSlots = new List<Transform>();
        private List<Transform> _itemSlotsForBattle = new List<Transform>();
        /// <summary>
        /// Pack slots followed by battle slots, so searches over this list, and Save, reach pack
        /// items first.
        /// </summary>
        private List<Transform> _itemSlotsAll = new List<Transform>();

        public List<DragItem> AllDrags = new List<DragItem>();
        public List<DragItem> SimpleDrags = new List<DragItem>();
        public List<DragItem> BattleDrags = new List<DragItem>();

        // 引用
        private DataManager dataM;
        private FadeInOutUIManager fadeM;
        private EventManager eventM;

        #region Mono内置函数
        protected override void Awake()
        {
            base.Awake();
            // PackList is a child of this object, while PackForBattle is looked up under the
            // grandparent; the two calls fill the separate lists before they are merged below.
            InitSlots(transform.Find("PackList"));
            InitSlots(transform.parent.parent.Find("PackForBattle"));
            _itemSlotsAll = new List<Transform>(_itemSlots);
            _itemSlotsAll.AddRange(_itemSlotsForBattle);
            // Built only after both InitSlots calls, so AllDrags holds the pack drags and then the
            // battle drags, each in slot order.
            AllDrags = new List<DragItem>(SimpleDrags);
            AllDrags.AddRange(BattleDrags);
        }

        /// <summary>
        /// Looks up children named ItemSlot0 up to ItemSlot(childCount-1), so a slot numbered at or
        /// past the child count is never found and a gap in the numbering is skipped. Each slot it
        /// finds has its Item image cleared. A slot joins a list only when the parent is named
        /// PackForBattle or PackList, so any other parent only gets its sprites cleared.
        /// </summary>
        public void InitSlots(Transform parent)
        {
            for (int i = 0; i < parent.childCount; ++i)
            {
                Transform t = parent.Find("ItemSlot" + i);
                if (t != null)
                {
                    Transform trans = t.Find("Item");
                    trans.GetComponent<Image>().sprite = null;
                    if (parent.name == "PackForBattle")
                    {
                        _itemSlotsForBattle.Add(t);
                        BattleDrags.Add(t.Find("Item").GetComponent<DragItem>());
                    }
                    else if (parent.name == "PackList")
                    {
                        _itemSlots.Add(t);
                        SimpleDrags.Add(t.Find("Item").GetComponent<DragItem>());
                    }
                }
            }
        }

        private void Start()
        {
            // Managers are fetched here rather than in Awake, so SortingPack, the empty-slot
            // lookups and DropOrEatOneItem need Start to have run first.
            dataM = GameManagerEntry.GetManager<DataManager>();
            fadeM = GameManagerEntry.GetManager<FadeInOutUIManager>();
            eventM = GameManagerEntry.GetManager<EventManager>();

            Player player = GameDef.Get.Player;
            // Slot buttons become clickable when the player goes idle and are locked again when
            // the player sends an idle event; that event's argument is ignored.
            player.InIdleAction += EnableButtons;
            player.OnSendIdleEvtAction += _ => DisableButtons();
        }
        #endregion

        public void DisableButtons()
        {
            if (_buttonEnable)
            {
                _itemSlotsAll.ForEach(delegate (Transform x)
                {
                    x.Find("Item").GetComponent<Button>().interactable = false;
                });
                _buttonEnable = false;
            }
        }

        public void EnableButtons()
        {
            if (!_buttonEnable)
            {
                _itemSlotsAll.ForEach(delegate (Transform x)
                {
                    x.Find("Item").GetComponent<Button>().interactable = true;
                });
                _buttonEnable = true;
            }
        }

        /// <summary>
        /// 检查是否拥有道具，不使用
        /// </summary>
        public bool HasItems(int id, int count)
        {
            // Collects matching slots across both rows and stops once count are found, so the
            // result means at least count copies exist. For example, with three copies of id and
            // count 2, the loop stops at two and returns true. With count 0 the first match
            // already passes 0, so the result is true only when no slot holds id.
            List<DragItem> tem = new List<DragItem>();
            for (int i = 0; i < _itemSlotsAll.Count; i++)
            {
                DragItem item = _itemSlotsAll[i].Find("Item").GetComponent<DragItem>();
                if (item.Info.ItemInfo != null && item.Info.ItemInfo.Id == id)
                {
                    tem.Add(item);
                    if (tem.Count == count)
                    {
                        break;
                    }
                }
            }
            if (tem.Count == count)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 寻找道具，不使用
        /// </summary>
        public ItemData FindItem(int id)
        {
            // Returns the ItemData of the first matching slot, checking pack slots before battle
            // slots, or null when no slot holds id.
            for (int i = 0; i < _itemSlotsAll.Count; i++)
            {
                DragItem item = _itemSlotsAll[i].Find("Item").GetComponent<DragItem>();
                if (item.Info.ItemInfo != null && item.Info.ItemInfo.Id == id)
                {
                    return item.Info.ItemInfo;
                }
            }
            return null;
        }

        /// <summary>
        /// 清除道具，清除指定数量
        /// </summary>
        public bool CleanItems(int id, int count)
        {
            // Same search as HasItems. Nothing is cleared unless count matches were found, so a
            // short supply leaves every slot untouched and returns false.
            List<DragItem> tem = new List<DragItem>();
            for (int i = 0; i < _itemSlotsAll.Count; i++)
            {
                DragItem item = _itemSlotsAll[i].Find("Item").GetComponent<DragItem>();
                if (item.Info.ItemInfo != null && item.Info.ItemInfo.Id == id)
                {
                    tem.Add(item);
                    if (tem.Count == count)
                    {
                        break;
                    }
                }
            }
            if (tem.Count == count)
            {
                tem.ForEach(delegate (DragItem x)
                {
                    x.CleanInfo();
                });
                // Clearing can leave holes in the general pack, and sorting closes them; battle
                // slots are not rearranged.
                SortingPack(-1);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Picks one occupied slot from either row with ZzRandom.Range over 0 and the number of
        /// occupied slots. It returns that item's name, or null when every slot is empty.
        /// </summary>
        public string DropOneItem()
        {
            List<DragItem> temp = new List<DragItem>();
            DragItem item = null;
            string re = null;
            for (int i = 0; i < _itemSlotsAll.Count; i++)
            {
                item = _itemSlotsAll[i].Find("Item").GetComponent<DragItem>();
                if (item.Info.ItemInfo != null)
                {
                    temp.Add(item);
                }
            }
            // 随机掉落一个
            if (temp.Count > 0)
            {
                item = temp[ZzRandom.Range(0, temp.Count)];
                // The name is read before CleanInfo runs so that it is still available after the
                // slot is cleared.
                re = item.Info.ItemInfo.Name;
                item.PlayDropAnim();
                item.CleanInfo();
            }
            // Runs even when nothing was dropped, in which case it only re-sorts the general pack.
            SortingPack(-1);
            return re;
        }

        /// <summary>
        /// Works like DropOneItem but returns the chosen id, or -1 when every slot is empty. A Food
        /// item also has its otherParam passed to the event manager and played before its slot is
        /// cleared.
        /// </summary>
        public int DropOrEatOneItem()
        {
            List<DragItem> temp = new List<DragItem>();
            DragItem item = null;
            int re = -1;
            for (int i = 0; i < _itemSlotsAll.Count; i++)
            {
                item = _itemSlotsAll[i].Find("Item").GetComponent<DragItem>();
                if (item.Info.ItemInfo != null)
                {
                    temp.Add(item);
                }
            }
            // 随机掉落或吃掉一个
            if (temp.Count > 0)
            {
                item = temp[ZzRandom.Range(0, temp.Count)];
                if (item.Info.ItemInfo.Type == ItemType.Food)
                {
                    eventM.SetEvents(null, item.Info.ItemInfo.otherParam);
                    eventM.PlayEvent(null);
                }
                re = item.Info.ItemInfo.Id;
                Debug.Log("#Pack# Drop Or Eat Id: " + re);
                item.CleanInfo();
            }
            SortingPack(-1);
            return re;
        }

        /// <summary>
        /// Returns the DragItem of every battle slot in slot order, empty ones included.
        /// </summary>
        public List<DragItem> GetAllBattleItems()
        {
            List<DragItem> re = new List<DragItem>();
            for (int i = 0; i < _itemSlotsForBattle.Count; i++)
            {
                DragItem item = _itemSlotsForBattle[i].Find("Item").GetComponent<DragItem>();
                re.Add(item);
            }
            return re;
        }

        /// <summary>
        /// Returns only occupied slots, pack first and then battle.
        /// </summary>
        public List<DragItem> GetCurrentItems()
        {
            List<DragItem> re = new List<DragItem>();
            for (int i = 0; i < _itemSlotsAll.Count; i++)
            {
                DragItem item = _itemSlotsAll[i].Find("Item").GetComponent<DragItem>();
                if (item.Info.ItemInfo != null)
                {
                    re.Add(item);
                }
            }
            return re;
        }

        /// <summary>
        /// 检查是否背包已满
        /// </summary>
        public bool IfFull()
        {
            // Checks only the general pack; an empty slot list counts as full because bFull starts
            // true.
            bool bFull = true;
            _itemSlots.ForEach(delegate (Transform x)
            {
                if (x.Find("Item").GetComponent<DragItem>().Info.ItemInfo == null)
                {
                    bFull = false;
                }
            });
            return bFull;
        }
        
        /// <summary>
        /// Same check as IfFull, applied to the battle row only.
        /// </summary>
        public bool IfFullBattle()
        {
            bool bFull = true;
            _itemSlotsForBattle.ForEach(delegate (Transform x)
            {
                if (x.Find("Item").GetComponent<DragItem>().Info.ItemInfo == null)
                {
                    bFull = false;
                }
            });
            return bFull;
        }
      

        /// <summary>
        /// 构建新生成的可交易物品
        /// </summary>
        public List<DragItem> GetSomeNullItems(List<DragItem> dragsOutside)
        {
            // Reserves one empty slot per outside item without filling it. The pass counters
            // record how many empty slots each row has already handed out, so successive items get
            // distinct slots. For example, with pack slots 3 and 7 empty, the first non-battle
            // item gets slot 3, the second gets slot 7 and a third gets none. The result stays
            // parallel to dragsOutside by index.
            List<DragItem> returnValue = new List<DragItem>();

            int pass = 0;
            int passBattle = 0;

            for (int index = 0; index < dragsOutside.Count; ++index)
            {
                ItemData itemData = dragsOutside[index].Info.ItemInfo;

                // 交易栏
                if (itemData.Type != ItemType.Battle)
                {
                    DragItem dragItem = GetNullItemPass(itemData.Id, pass);
                    if (dragItem != null)
                    {
                        returnValue.Add(dragItem);
                        ++pass;
                    }
                    else
                    {
                        // When no slot is left, a fresh DragItem goes into the same index of both
                        // lists to keep them aligned; GetNullItemByParent has already shown the
                        // pack-full window.
                        returnValue.Add(new DragItem());
                        dragsOutside[index] = new DragItem();
                    }
                }
                // 战斗栏
                else
                {
                    // Battle-type items draw from the battle row, using their own counter.
                    DragItem dragItem = GetNullItemPassBattle(itemData.Id, passBattle);
                    if (dragItem != null)
                    {
                        returnValue.Add(dragItem);
                        ++passBattle;
                    }
                    else
                    {
                        returnValue.Add(new DragItem());
                        dragsOutside[index] = new DragItem();
                    }
                }
            }

            return returnValue;
        }


        /// <summary>
        /// 取得指定目标容器中的第一个空槽
        /// </summary>
        private DragItem GetNullItemByParent(List<Transform> slots, int id, int pass)
        {
            // Returns the empty slot at zero-based position pass among the empty slots of slots,
            // so pass 0 gives the first empty slot and pass 1 the second.
            int passIndex = 0;
            for (int i = 0; i < slots.Count; ++i)
            {
                DragItem item = slots[i].Find("Item").GetComponent<DragItem>();
                if (item.Info.ItemInfo == null)
                {
                    if (passIndex >= pass)
                    {
                        return item;
                    }
                    ++passIndex;
                }
            }

            // Every failed lookup shows the pack-full window with the item's image, so callers
            // such as Load and AddItems show it once for each item that does not fit; dataM must
            // already be set by Start.
            Sprite itemSprite = dataM.GetItemData(id).Image;
            fadeM.SetWindowActive(null, itemSprite, I2.Loc.ScriptLocalization.Data_MapInScript_PackList.PackFull, 0f);
            return null;
        }

        /// <summary>
        /// 取得背包栏的第一个空槽
        /// </summary>
        private DragItem GetNullItemPass(int id, int pass)
        {
            return GetNullItemByParent(_itemSlots, id, pass);
        }

        public DragItem GetFirstNullItem(int id)
        {
            return GetNullItemPass(id, 0);
        }

        /// <summary>
        /// 取得战斗栏的第一个空槽
        /// </summary>
        private DragItem GetNullItemPassBattle(int id, int pass)
        {
            return GetNullItemByParent(_itemSlotsForBattle, id, pass);
        }

        public DragItem GetFirstNullItemBattle(int id)
        {
            return GetNullItemPassBattle(id, 0);
        }

        /// <summary>
        /// Orders entries by ascending item id; both entries need a non-null ItemInfo, which holds
        /// for every entry SortingPack sorts.
        /// </summary>
        private int SortById(ExchangeInfo a, ExchangeInfo b)
        {
            return a.ItemInfo.Id.CompareTo(b.ItemInfo.Id);
        }

        /// <summary>
        /// Compacts the general pack. Occupied slots whose id is in dataM.ItemDataCache are copied
        /// and cleared, and when tmpId is not -1 an extra entry with only Id set is added. The list
        /// is then sorted by id and written back from slot 0. For example, slots holding 5, empty,
        /// 2 with tmpId 3 become 2, 3, 5, and the call returns 1, the position of the extra entry;
        /// with tmpId -1 it returns -1 because temp is never added.
        /// </summary>
        public int SortingPack(int tmpId)
        {
            // 构建背包物品副本，清空背包物品
            List<ExchangeInfo> itemCopy = new List<ExchangeInfo>();
            for (int i = 0; i < _itemSlots.Count; i++)
            {
                DragItem item = _itemSlots[i].Find("Item").GetComponent<DragItem>();
                // Slots whose id is missing from the cache are neither copied nor cleared.
                if (item.Info.ItemInfo != null && dataM.ItemDataCache.ContainsKey(item.Info.ItemInfo.Id))
                {
                    itemCopy.Add(item.Info.Copy());
                    item.CleanInfo();
                }
            }
            // 如果有备选id，就加入备选id
            ExchangeInfo temp = new ExchangeInfo();
            if (tmpId != -1)
            {
                temp.ItemInfo = new ItemData { Id = tmpId };
                itemCopy.Add(temp);
            }

            // 按照id排序
            itemCopy.Sort(SortById);

            // 将副本赋值到背包中
            for (int i = 0; i < itemCopy.Count; i++)
            {
                // itemCopy holds the cleared items plus at most one extra entry, so a caller
                // passing tmpId needs a free pack slot for the write-back to fit.
                DragItem item = _itemSlots[i].Find("Item").GetComponent<DragItem>();
                item.SetInfo(itemCopy[i]);
            }
            // 返回备选id序号
            return itemCopy.IndexOf(temp);
        }


        /// <summary>
        /// 设置窗口可见
        /// </summary>
        public void SetWindowActive()
        {
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 设置窗口隐藏
        /// </summary>
        public void SetWindowNative()
        {
            gameObject.SetActive(false);
        }


        public List<int> Save()
        {
            // Stores only the ids of occupied slots, pack first and then battle. Slot positions
            // are not kept, and Load assigns new ones.
            List<int> saveData = new List<int>();
            for (int i = 0; i < _itemSlotsAll.Count; i++)
            {
                ItemData item = _itemSlotsAll[i].Find("Item").GetComponent<DragItem>().Info.ItemInfo;
                if (item != null)
                {
                    saveData.Add(item.Id);
                }
            }
            return saveData;
        }

        public void Load(List<int> saveData)
        {
            // Adds to whatever the slots already hold instead of replacing it. Each id is routed
            // by type to the first empty battle slot or the first empty pack slot. An item with no
            // free slot is skipped after the pack-full window appears.
            for (int i = 0; i < saveData.Count; i++)
            {
                ItemData itemData = dataM.GetItemData(saveData[i]);
                if (itemData.Type == ItemType.Battle)
                {
                    DragItem drag = GetFirstNullItemBattle(itemData.Id);
                    if (drag != null)
                    {
                        drag.SetItem(itemData);
                    }
                }
                else
                {
                    DragItem drag = GetFirstNullItem(itemData.Id);
                    if (drag != null)
                    {
                        drag.SetItem(itemData);
                    }
                }
            }
        }

        public void CleanAllCells()
        {
            // Clears every slot in both rows without sorting afterwards.
            for (int i = 0; i < _itemSlotsAll.Count; i++)
            {
                DragItem item = _itemSlotsAll[i].Find("Item").GetComponent<DragItem>();
                item.CleanInfo();
            }
        }

        public void AddItemsNoRepeat(int[] ids)
        {
            // If any of the first NumOfItems pack slots already holds any id from ids, nothing is
            // added at all; battle slots are not checked.
            for (int i = 0; i < NumOfItems; i++)
            {
                ItemData item = _itemSlots[i].Find("Item").GetComponent<DragItem>().Info.ItemInfo;
                foreach (int t in ids)
                {
                    if (item != null && item.Id == t)
                    {
                        return;
                    }
                }
            }
            AddItems(ids);
        }

        private void AddItems(int[] ids)
        {
            // Every id goes to the first empty general pack slot, whatever its type. An id that
            // does not fit is dropped after the pack-full window appears.
            foreach (int t in ids)
            {
                ItemData itemData1 = dataM.GetItemData(t);
                DragItem drag = GetFirstNullItem(itemData1.Id);
                if (drag != null)
                {
                    drag.SetItem(itemData1);
                }
            }
        }
    }
}
