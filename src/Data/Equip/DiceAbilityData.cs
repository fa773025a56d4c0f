/*
 * Defines the dice ability table: a ScriptableObject container asset and the serializable row type
 * it stores. The Odin attributes control only how the rows are laid out and ordered in the
 * inspector table.
 */
using System;
using I2.Loc;
using Sirenix.OdinInspector;
using UnityEngine;
using RensaNix.SyreTia.Ability.Condition;
using RensaNix.SyreTia.Attributes;
using RensaNix.SyreTia.Data.Base;

namespace RensaNix.SyreTia.Data.Equip
{
    /// <summary>
    /// Adds an asset menu entry so the container can be created as an asset in the editor. Rows are
    /// typed by BaseDataContainer's generic argument.
    /// </summary>
    [CreateAssetMenu(menuName = "Container/Dice Ability")]
    public class DiceAbilityDataContainer : BaseDataContainer<DiceAbilityData>
    {
    }

    [Serializable]
    public class DiceAbilityData
    {
        /// <summary>
        /// EquipmentData.GetVocabulary finds rows by this Id through
        /// DataManager.GetDiceAbilityData.
        /// </summary>
        [PropertyOrder(0)] [TableColumnWidth(75, false)] public int Id;
        [PropertyOrder(0)] [TableColumnWidth(75, false)] public int ExecutionId;
        [VerticalGroup("Attribute")] [PropertyOrder(1)] public int Priority;

        [VerticalGroup("Attribute")] [PropertyOrder(2)] [TableColumnWidth(150, false)]
        public string Name;

        [TableColumnWidth(150, false)] [PreviewField(100, ObjectFieldAlignment.Center)]
        public Sprite Icon;

        /// <summary>
        /// GetVocabulary returns only the first entry of this array.
        /// </summary>
        [PropertyOrder(2)] [TableColumnWidth(200, false)] [ShowVocabulary]
        public Vocabulary[] Vocabularies;

        [PropertyOrder(3)] [TableColumnWidth(600, true)]
        public AbilityEffectData EffectData;

        [TableColumnWidth(300, false)] [PropertyOrder(10)] [ShowLocalization]
        public LocalizedString Description;

        [TableColumnWidth(200, false)] [Multiline(4)] [PropertyOrder(20)]
        public string Comment;
    }
}
