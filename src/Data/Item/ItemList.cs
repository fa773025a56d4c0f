/*
 * Defines the item table asset and its serializable item rows, each with an Id, type, localized
 * texts, money value, extra parameters and an image.
 */
using System.Collections.Generic;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Attributes;
using I2.Loc;
using UnityEngine;
using Sirenix.OdinInspector;

namespace RensaNix.SyreTia.Data.Item
{
    [CreateAssetMenu(menuName = "DataBase/ItemList")]
    public class ItemList : ScriptableObjectP
    {
        public List<ItemData> Datas;

        /// <summary>
        /// Compares items by Id in ascending order, usable as a Comparison for List.Sort.
        /// </summary>
        private int SortByItemDataId(ItemData item1, ItemData item2)
        {
            return item1.Id.CompareTo(item2.Id);
        }
    }

    [System.Serializable]
    public class ItemData
    {
        public int Id;

        [ShowLocalization]
        public LocalizedString Name;

        public ItemType Type;

        [ShowLocalization]
        public LocalizedString Description;

        public int Money;
        /// <summary>
        /// Extra numeric parameters whose meaning depends on Type.
        /// </summary>
        public float[] otherParam;

        [PreviewField]
        public Sprite Image;
    }
}
