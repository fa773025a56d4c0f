/*
 * Manages a fixed row of equipment slots. Awake collects NumOfItems child slots and their DragItem
 * components, and every lookup treats the first half of the list as dice-equipment slots and the
 * second half as passive slots. Load rebuilds the bar from archive data by sending each entity,
 * according to dataM.IsPassiveEquip, to the first empty slot of its half, and then restores HP.
 * Save reads the occupied slots back out in slot order. Manager references are only filled in
 * Start, so Load, CleanAllCells, UnlockEquipsCountDown and LoadEquip must run after Start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections.Generic;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.GameFramework.Christina;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.Item.Equipment;
using RensaNix.SyreTia.Data.Equip;

namespace RensaNix.SyreTia.Map
{
    /// <summary>
    /// 装备栏管理器
    /// </summary>
    public class EquipBarUIManager : GameManagerComponent
    {
        /// <summary>
        /// 委派
        /// </summary>
        private ChristinaManager christinaM = null;
        /// <summary>
        /// These references stay null until Start fetches them from GameManagerEntry.
        /// </summary>
        private BuildUpUIManager buildUIM = null;
        private FadeInOutUIManager fadeUIM = null;
        private Player playerM = null;
        private DataManager dataM = null;
        private RoleInfoUIManager roleUIM = null;
        private MovingUIManager moveUIM = null;
        private BoardManager boardM = null;
        private ItemTipUIManager itemTipUIM = null;
        /// <summary>
        /// 数量
        /// </summary>
        public int NumOfItems = 6;
        /// <summary>
        /// 子子节点Item
        /// </summary>
        private List<Transform> _itemSlots = new List<Transform>();
        /// <summary>
        /// 拖拽物体列表
        /// </summary>
        public List<DragItem> DragItems = new List<DragItem>();

        /// <summary>
        /// 重写父类方法
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            // Expects children named ItemSlot0 up to ItemSlot{NumOfItems-1}, each with an Item
            // child. If one is missing, Find returns null and the next access throws. DragItems[i]
            // always matches slot i, and the dice/passive split depends on that order.
            for (int i = 0; i < NumOfItems; i++)
            {
                Transform slotTransform = transform.Find("ItemSlot" + i);
                Transform itemTransform = slotTransform.Find("Item");
                // Clears the icon so every slot starts out visually empty.
                itemTransform.GetComponent<Image>().sprite = null;
                _itemSlots.Add(slotTransform);
                DragItems.Add(slotTransform.Find("Item").GetComponent<DragItem>());
            }
        }

        void Start()
        {
            boardM = GameManagerEntry.GetManager<BoardManager>();
            christinaM = GameManagerEntry.GetManager<ChristinaManager>();
            buildUIM = GameManagerEntry.GetManager<BuildUpUIManager>();
            fadeUIM = GameManagerEntry.GetManager<FadeInOutUIManager>();
            // The player comes from GameDef, not from the manager registry.
            playerM = GameDef.Get.Player;
            dataM = GameManagerEntry.GetManager<DataManager>();
            roleUIM = GameManagerEntry.GetManager<RoleInfoUIManager>();
            moveUIM = GameManagerEntry.GetManager<MovingUIManager>();
            itemTipUIM = GameManagerEntry.GetManager<ItemTipUIManager>();
        }
        /// <summary>
        /// 获得一个空的装备栏
        /// </summary>
        public DragItem GetFirstEquipNullItem(bool bPassive)
        {
            // A false flag searches the dice half and a true flag searches the passive half.
            // Either way the result is null when that half is full.
            if (bPassive == false)
            {
                return GetFirstDiceEquipNullItem();
            }
            else
            {
                return GetFirstPassiveEquipNullItem();
            }
        }
        /// <summary>
        /// 获得一个空的被动装备栏
        /// </summary>
        public DragItem GetFirstPassiveEquipNullItem()
        {
            // Integer division sets the split. With 6 slots this scans indices 3, 4 and 5. With 7
            // it would scan 3 through 6, so the passive half gets the extra slot.
            for (int i = NumOfItems / 2; i < NumOfItems; i++)
            {

                if (DragItems[i].Info.EquipInfo == null)
                {
                    return DragItems[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 获得一个空的装备栏
        /// </summary>
        public DragItem GetFirstDiceEquipNullItem()
        {
            // With 6 slots this scans indices 0, 1 and 2. It returns the first one whose EquipInfo
            // is null, so it needs every slot's Info to be non-null.
            for (int i = 0; i < NumOfItems / 2; i++)
            {
                if (DragItems[i].Info.EquipInfo == null)
                {
                    return DragItems[i];
                }
            }
            return null;
        }
        /// <summary>
        /// 获得对应装备
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public DragItem EquipExist(int index)
        {
            // Despite its name, index is compared against the equipment Id, not a slot position.
            // The first matching slot wins, and the result is null when nothing matches.
            for (int i = 0; i < NumOfItems; i++)
            {
                DragItem dragItem = DragItems[i];
                EquipmentEntity info = dragItem.Info.EquipInfo;
                if (info != null)
                {
                    if (info.Id == index)
                    {
                        return dragItem;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 获得指定区间的装备数组
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public List<EquipmentEntity> GetEquips(int start, int end)
        {
            List<EquipmentEntity> equips = new List<EquipmentEntity>();
            // start is inclusive and end is exclusive. Empty slots are skipped, so the list can be
            // shorter than end - start and does not keep slot positions.
            for (int i = start; i < end; i++)
            {
                DragItem dragItem = DragItems[i];
                if (dragItem.Info.EquipInfo != null)
                {
                    equips.Add(dragItem.Info.EquipInfo);
                }
            }
            return equips;
        }
        /// <summary>
        /// 获得所有装备的特殊格式
        /// </summary>
        /// <returns></returns>
        public List<int> GetAllFormatEquips()
        {
            List<EquipmentEntity> equips = GetEquips(0, NumOfItems);
            List<int> results = new List<int>();
            foreach (EquipmentEntity equip in equips)
            {
                // Packs id and level into one number: id 12 at level 3 gives 123. The packing
                // stays distinct only while level is 0 to 9; id 12 at level 10 gives 130, the same
                // as id 13 at level 0.
                int str = equip.Id * 10 + equip.Level;
                results.Add(str);
            }
            return results;
        }
        /// <summary>
        /// 获得所有装备
        /// </summary>
        /// <returns></returns>
        public List<EquipmentEntity> GetAllEquips()
        {
            return GetEquips(0, NumOfItems);
        }
        /// <summary>
        /// 获得所有Dice装备
        /// </summary>
        /// <returns></returns>
        public List<EquipmentEntity> GetAllDiceEquips()
        {
            return GetEquips(0, NumOfItems / 2);
        }
        /// <summary>
        /// 获得所有静态装备
        /// </summary>
        /// <returns></returns>
        public List<EquipmentEntity> GetAllPassiveEquips()
        {
            return GetEquips(NumOfItems / 2, NumOfItems);
        }
        /// <summary>
        /// 存档所有装备
        /// </summary>
        /// <returns></returns>
        public List<ArchiveEquipmentData> Save()
        {
            List<ArchiveEquipmentData> all = new List<ArchiveEquipmentData>();
            // Only occupied slots are saved, and slot positions are not stored. Load later places
            // entities by their passive flag, not by where they were.
            for (int i = 0; i < NumOfItems; i++)
            {
                DragItem dragItem = DragItems[i];
                if (dragItem.Info.EquipInfo != null)
                {
                    ArchiveEquipmentData eData = dragItem.Info.EquipInfo.Save();
                    all.Add(eData);
                }
            }
            return all;
        }
        /// <summary>
        /// 解析成地图需要的装备格式
        /// </summary>
        /// <param name="allEquip"></param>
        public void Load(List<ArchiveEquipmentData> allEquip, ArchiveRoleData playerData)
        {
            // A null list skips filling the slots, but the HP restore below still runs. In that
            // case playerData is still read whenever buildUIM.IfGo is false.
            if (allEquip != null)
            {
                List<EquipmentEntity> equips = new List<EquipmentEntity>();
                allEquip.ForEach(x =>
                {
                    equips.Add(x.CastToEquipmentEntity());
                });
                //Dice装备
                List<EquipmentEntity> equipsDice = new List<EquipmentEntity>();
                // Dice equipment is everything that is not passive. This list is used only for the
                // bind-equipment check below.
                equips.ForEach(x =>
                {
                    if (dataM.IsPassiveEquip(x.Id) == false)
                    {
                        equipsDice.Add(x);
                    }
                });

                //被动装备
                List<EquipmentEntity> equipP = equips.Where(x => dataM.IsPassiveEquip(x.Id)).ToList();
                // Each passive entity is passed to the role UI together with the whole passive
                // list.
                equipP.ForEach(x =>
                {
                    this.roleUIM.SetIndexToPassEquip(x, equipP);
                });
                //新手保护
                this.roleUIM.CheckBindEquipExist(equipsDice);

                // Slots are filled in archive order, and occupied slots are not cleared first.
                // When the matching half has no empty slot, the entity is not placed at all.
                for (int i = 0; i < equips.Count; i++)
                {
                    bool bFlagPassive = dataM.IsPassiveEquip(equips[i].Id);
                    DragItem emptyItem = GetFirstEquipNullItem(bFlagPassive);
                    if (emptyItem != null)
                    {
                        emptyItem.SetEquip(equips[i]);
                        //战死后刷新
                        if (this.boardM.AfterDead)
                        {
                            // The ability refresh for each placed entity runs only when the board
                            // reports AfterDead.
                            this.roleUIM.SetOneAbilityToNullDice(equips[i]);
                        }
                    }
                }
            }
            // After a build-up, HP is restored to max and IfGo is reset so this happens only once.
            // Otherwise HP is taken from the saved role data.
            if (buildUIM.IfGo)
            {
                Debug.Log("#EquipBar# build");
                christinaM.RecoverMaxHp();
                this.buildUIM.IfGo = false;
            }
            else
            {
                Debug.Log("#EquipBar# current: " + playerData.CurrentHp);
                christinaM.RecoverCurrentHp(playerData);
            }
        }
        /// <summary>
        /// 清空装备栏
        /// </summary>
        public void CleanAllCells()
        {
            // Each slot's equipment is unequipped before its info is cleared. CleanAbility is
            // called once per slot, so six times on a six-slot bar.
            DragItems.ForEach(x =>
            {
                //卸载装备
                if (x.Info.EquipInfo != null)
                {
                    x.Info.EquipInfo.Unequip();
                }
                x.CleanInfo();
                //清空ModifyPane中的装备属性
                moveUIM.CleanAbility();
            });
        }
        /// <summary>
        /// 随机丢弃一个装备
        /// </summary>
        public string DropAnEquip()
        {
            // Random.Range with int arguments excludes the upper bound, so the pick is always a
            // valid index from 0 to Count-1. The method returns null when the bar is empty, and
            // callers must handle that.
            List<DragItem> allEquips = DragItems.Where(x => x.Info.EquipInfo != null).ToList();
            string sName = null;
            if (allEquips.Count > 0)
            {
                //获得随机装备
                DragItem dragItem = allEquips[Random.Range(0, allEquips.Count)];
                // The name is read before CleanInfo runs on the slot.
                sName = dragItem.Info.EquipInfo.Name;
                dragItem.Info.EquipInfo.Unequip();
                dragItem.PlayDropAnim();
                dragItem.CleanInfo();
            }
            return sName;
        }
        /// <summary>
        /// 结束战斗进度条增长
        /// </summary>
        public void UnlockEquipsCountDown()
        {
            Debug.Log("Win Battle");
            //获得所有的装备
            List<EquipmentEntity> allEquips = GetAllEquips();
            // Only equipment that is still locked ticks down. Each entity whose LockCount falls to
            // zero or below shows a popup after one second, has its unlock saved through LoadSave,
            // and is added to the player's unlock list.
            foreach (EquipmentEntity equip in allEquips)
            {
                if (SingletonBehaviour<LoadSave>.Instance.Unlock.IfEquipUnlock(equip.Id) == false)
                {
                    equip.TickLockCount();
                    if (equip.LockCount <= 0)
                    {
                        // Save() is called here only to log the Id.
                        UnityEngine.Debug.Log("Unlock equip.save: " + equip.Save().Id);
                        this.fadeUIM.SetWindowActive(null, equip.Icon, I2.Loc.ScriptLocalization.Data_MapInScript_EquipBarUIManager.EquipBarUnlock, 1.0f);
                        SingletonBehaviour<LoadSave>.Instance.Unlock.UnlockEquip(equip.Id);
                        playerM.AddUnlockEquip(equip);
                    }
                }
            }
        }
        /// <summary>
        /// 加载装备到对应的栏位上
        /// </summary>
        /// <param name="slotIndex"></param>
        /// <param name="equipmentIndex"></param>
        public void LoadEquip(int slotIndex, int equipmentIndex)
        {
            int level = this.playerM.Level;
            // Newbie challenge mode always creates equipment at level 0, whatever the player's
            // level.
            if (SingletonBehaviour<LoadSave>.Instance.Unlock.Cmode == (int)ChallengeMode.Newbie)
            {
                level = 0;
            }
            //创建装备
            EquipmentEntity entity = dataM.GetEquipmentEntity(equipmentIndex, level);
            //装备栏上
            DragItem item = DragItems[slotIndex];
            if (item.Info.EquipInfo != null)
            {
                // Any current occupant is unequipped before it is replaced.
                item.Info.EquipInfo.Unequip();
            }
            item.SetEquip(entity);
            // This ability refresh runs on every call. In Load the same call runs only after
            // death.
            roleUIM.SetOneAbilityToNullDice(entity);
        }
    }
}
