/*
 * Holds what is shown for one exchanged equipment or item: entity, item data, sprite and name.
 * Clean resets all four fields to null, and Copy makes a shallow copy.
 */
using UnityEngine;
using RensaNix.SyreTia.Item.Equipment;
using RensaNix.SyreTia.Item;
using RensaNix.SyreTia.Data.Item;

namespace RensaNix.SyreTia.Map
{
    /// <summary>
    /// 战斗计划结束的文字显示基本信息
    /// </summary>
    public class ExchangeInfo
    {
        /// <summary>
        /// 装备信息
        /// </summary>
        public EquipmentEntity EquipInfo = null;
        /// <summary>
        /// 道具信息
        /// </summary>
        public ItemData ItemInfo = null;
        /// <summary>
        /// 图像
        /// </summary>
        public Sprite Image = null;
        /// <summary>
        /// 文字
        /// </summary>
        public string Name = null;

        /// <summary>
        /// 清空信息
        /// </summary>
        public void Clean()
        {
            Image = null;
            Name = null;
            EquipInfo = null;
            ItemInfo = null;
        }

        /// <summary>
        /// 拷贝一份数据
        /// </summary>
        /// <returns></returns>
        public ExchangeInfo Copy()
        {
            // Only the references are copied, so the copy shares the same EquipmentEntity,
            // ItemData and Sprite objects as the original.
            return new ExchangeInfo()
            {
                Image = this.Image,
                Name = this.Name,
                EquipInfo = this.EquipInfo,
                ItemInfo = this.ItemInfo,
            };
        }
    }
}
