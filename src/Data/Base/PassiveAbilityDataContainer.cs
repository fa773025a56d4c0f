/*
 * Declares an asset-menu container typed with the serializable passive ability record, which
 * carries an id, an execution id, icon, name, vocabulary list, effect data, a localized
 * description and a free-text comment. Odin table column widths and property order attributes
 * control how each record is laid out when the container is edited in the inspector.
 */
using Sirenix.OdinInspector;
using System;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Attributes;
using RensaNix.SyreTia.Ability.Condition;
using RensaNix.SyreTia.Utility;
using UnityEngine;

namespace RensaNix.SyreTia.Data.Base
{
    [CreateAssetMenu(menuName = "Container/Passive Ability")]
    public class PassiveAbilityDataContainer : BaseDataContainer<PassiveAbilityData>
    {

    }

    [Serializable]
    public class PassiveAbilityData
    {
        [TableColumnWidth(50, false)]
        public int Id;

        [TableColumnWidth(100, false)]
        public int ExecutionId;

        [TableColumnWidth(150, false), PreviewField(100, ObjectFieldAlignment.Center)]
        public Sprite Icon;

        [TableColumnWidth(100, false)]
        public string Name;

        [TableColumnWidth(250, true), ListDrawerSettings(Expanded = true), ShowVocabulary]
        public Vocabulary[] Vocabularies;

        [TableColumnWidth(600, true), PropertyOrder(1)]
        public AbilityEffectData EffectData;

        [TableColumnWidth(300, false), ShowLocalization, PropertyOrder(1)]
        public I2.Loc.LocalizedString Description;

        [TableColumnWidth(250, false), PropertyOrder(2), Multiline(4)]
        public string Comment;

        /// <summary>
        /// Casts ExecutionId straight to PassiveAbilityType without a range check, so the stored
        /// integer has to match an enum value.
        /// </summary>
        public PassiveAbilityType GetAbilityType()
        {
            return (PassiveAbilityType)ExecutionId;
        }
    }
}
