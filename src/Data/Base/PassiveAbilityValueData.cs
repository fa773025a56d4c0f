/*
 * Serializable passive ability records: a value record of id and parameter values that can be
 * compared with another, a subclass adding a formula string per parameter, and a range record
 * holding one float range per parameter. ToValueData turns a range record into a value record by
 * drawing every parameter once, so two calls on the same ranges can give different values.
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
    public class PassiveAbilityValueData
    {
        [LinkPassiveAbility]
        public int Id;

        public float[] Parameters;

        #region Compare Data
        /// <summary>
        /// Equal when Id matches and both parameter arrays have the same length with each pair
        /// close under Mathf.Approximately. The length check is needed since Zip stops at the
        /// shorter array.
        /// </summary>
        public bool IsEquals(PassiveAbilityValueData data)
        {
            return Id == data.Id && Parameters.Length == data.Parameters.Length
                                 && Parameters.Zip(data.Parameters, Mathf.Approximately).All(result => result);
        }
        #endregion
    }

    [Serializable]
    public class PAbilityLevelValueData : PassiveAbilityValueData
    {
        [ShowInInspector]
        public List<string> ParameterFormulas;
    }

    [Serializable]
    public class PassiveAbilityRangeData
    {
        [LinkPassiveAbility]
        public int Id;

        [TableList]
        public RangeFloat[] Parameters;

        public float[] GetRandomParameters()
        {
            // Null ranges give null parameters, which ToValueData passes on as they are.
            if (Parameters == null)
            {
                return null;
            }
            var values = new float[Parameters.Length];
            for (int i = 0; i < Parameters.Length; i++)
            {
                // Each value is drawn on its own from the range at the same index, so the result
                // keeps the length and order of Parameters.
                values[i] = Parameters[i].GetRandomValue();
            }
            return values;
        }

        public PassiveAbilityValueData ToValueData()
        {
            return new PassiveAbilityValueData
            {
                Id = Id,
                Parameters = GetRandomParameters()
            };
        }
    }
}
