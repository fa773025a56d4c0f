/*
 * Serializable records for dice abilities: a value record of id, parameter values and attach count
 * that can be compared with another, a subclass adding a formula string per parameter and one for
 * the attach count, and a range record holding a float range per parameter plus an integer range
 * for the count.
 */
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Linq;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Attributes;
using RensaNix.SyreTia.Ability.Condition;
using UnityEngine;

namespace RensaNix.SyreTia.Data.Base
{
    [Serializable]
    public class DiceAbilityValueData
    {
        [LinkDiceAbility]
        [Title("")]
        [ShowInInspector]
        public int Id;

        [ShowInInspector]
        public float[] Parameters;

        [ShowInInspector]
        public int AttachNum;

        #region Compare Data
        /// <summary>
        /// Two records match when Id and AttachNum are equal and the parameter arrays have the same
        /// length with every pair close under Mathf.Approximately. The length check matters because
        /// Zip stops at the shorter array, so [1, 2] would otherwise match [1].
        /// </summary>
        public bool IsEquals(DiceAbilityValueData data)
        {
            return Id == data.Id && AttachNum == data.AttachNum && Parameters.Length == data.Parameters.Length
                                 && Parameters.Zip(data.Parameters, Mathf.Approximately).All(result => result);
        }
        #endregion
    }

    [Serializable]
    public class DAbilityLevelValueData : DiceAbilityValueData
    {
        [ShowInInspector]
        public List<string> ParameterFormulas;

        [ShowInInspector]
        public string AttachNumFormulas;
    }

    [Serializable]
    public class DiceAbilityRangeData
    {
        [LinkDiceAbility]
        public int Id;

        [TableList]
        public RangeFloat[] Parameters;

        public RangeInt AttackNum;
    }
}
