/*
 * Defines equipment rows for one Id and Level pair and their container asset. Each stat is stored
 * as a range that ArchiveEquipmentData rolls with a seeded random. The dice and passive ability
 * arrays hold range entries whose Ids refer to rows in the DataManager. GetVocabulary reads one of
 * those rows to return a vocabulary for the item.
 */
using System;
using I2.Loc;
using Sirenix.OdinInspector;
using UnityEngine;
using RensaNix.SyreTia.Ability.Condition;
using RensaNix.SyreTia.Attributes;
using RensaNix.SyreTia.Data.Base;
using RensaNix.SyreTia.GameFramework.Base;
using RangeInt = RensaNix.SyreTia.Data.Base.RangeInt;

namespace RensaNix.SyreTia.Data.Equip
{
    [CreateAssetMenu(menuName = "Container/Equipment")]
    public class EquipmentDataContainer : BaseDataContainer<EquipmentData>
    {
    }

    [Serializable]
    public class EquipmentData
    {
        [VerticalGroup("Id")] [Title("Id")] [HideLabel] [TableColumnWidth(80, false)]
        public int Id;

        [VerticalGroup("Id")] [Title("Level")] [HideLabel]
        public int Level;

        [VerticalGroup("Price")] [TableColumnWidth(80, false)] [Title("BasePrice")] [HideLabel]
        public int BasePrice;

        /// <summary>
        /// Defaults to 30 on new rows. Existing serialized values override it.
        /// </summary>
        [VerticalGroup("Price")] [Title("BuildUpPrice")] [HideLabel]
        public int BuildUpPrice = 30;

        [TableColumnWidth(150, false)] [ShowLocalization]
        public LocalizedString Name;

        [PropertyOrder(1)] [ShowLocalization] [TableColumnWidth(200, true)]
        public LocalizedString Description;

        [TableColumnWidth(150, false)] [PreviewField(100, ObjectFieldAlignment.Center)]
        public Sprite Image;

        /// <summary>
        /// -1 means the item suits every class; see IsSuitableClass.
        /// </summary>
        [TableColumnWidth(70, false)] public int ClassId = -1;

        [TableColumnWidth(150, false)] public RangeInt Attack;

        [TableColumnWidth(150, false)] public RangeInt Hp;
        [VerticalGroup("Attr")] [Title("Crit")] [HideLabel] [TableColumnWidth(150, false)] public RangeFloat Crit;

        [VerticalGroup("Attr")] [Title("Init Armor")] [HideLabel]
        public RangeInt InitArmor;

        [ListDrawerSettings(ShowIndexLabels = true)]
        [TableColumnWidth(350, true)]
        public DiceAbilityRangeData[] DiceAbilities;

        [ListDrawerSettings(ShowIndexLabels = true)]
        [TableColumnWidth(350, true)]
        public PassiveAbilityRangeData[] PassiveAbilityDatas;

        /// <summary>
        /// Packs Id into x and Level into y, giving one value per Id and Level pair.
        /// </summary>
        public Vector2Int GetIdLevel()
        {
            return new Vector2Int(Id, Level);
        }

        public bool IsSuitableClass(int classId)
        {
            // With ClassId -1 this returns true for any classId. With ClassId 2 it returns true
            // only for classId 2.
            return ClassId == -1 || ClassId == classId;
        }

        /// <summary>
        /// Returns the first vocabulary of the first dice ability if there is one. Otherwise it
        /// returns the first vocabulary of the first passive ability, and Vocabulary.None when
        /// neither has any.
        /// </summary>
        public Vocabulary GetVocabulary()
        {
            var data = GameManagerEntry.GetManager<DataManager>();

            // Only index 0 is checked. If that dice ability has no vocabularies, the search moves
            // to the passive abilities and skips any later dice entries.
            if (DiceAbilities.Length > 0)
            {
                DiceAbilityRangeData ran = DiceAbilities[0];
                DiceAbilityData data1 = data.GetDiceAbilityData(ran.Id);
                if (data1.Vocabularies.Length > 0)
                {
                    return data1.Vocabularies[0];
                }
            }
            
            if (PassiveAbilityDatas.Length > 0)
            {
                PassiveAbilityRangeData range = PassiveAbilityDatas[0];
                PassiveAbilityData data1 = data.GetPassiveAbilityData(range.Id);
                if (data1.Vocabularies.Length > 0)
                {
                    return data1.Vocabularies[0];
                }
            }

            return Vocabulary.None;
        }
    }
}
