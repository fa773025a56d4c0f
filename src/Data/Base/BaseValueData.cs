using System;
using UnityEngine;

namespace RensaNix.SyreTia.Data.Base
{
    /// <summary>
    /// A buff with its rolled parameters, one entry of a RewardEntity. Stacked copies of a reward
    /// keep one summed set of values: Merge adds the other copy's parameters and UnMerge takes them
    /// off again.
    /// </summary>
    [Serializable]
    public class BaseValueData
    {
        public int Id;

        public float[] Parameters;

        #region Merge Data
        /// <summary>
        /// Adds each parameter of other to the one at the same index. Both must come from the same
        /// buff row; a different Id is logged and nothing is added.
        /// </summary>
        public void Merge(BaseValueData other)
        {
            if (other.Id != Id)
            {
                Debug.LogError($"Merge value error left:{Id} vs right:{other.Id}");
                return;
            }

            for (int i = 0; i < Parameters.Length; i++)
            {
                Parameters[i] += other.Parameters[i];
            }
        }

        /// <summary>
        /// Undoes a Merge with the same copy: subtracts each parameter of other. A different Id is
        /// logged and nothing is taken off.
        /// </summary>
        public void UnMerge(BaseValueData other)
        {
            if (other.Id != Id)
            {
                Debug.LogError($"UnMerge value error left:{Id} vs right:{other.Id}");
                return;
            }

            for (int i = 0; i < Parameters.Length; i++)
            {
                Parameters[i] -= other.Parameters[i];
            }
        }
        #endregion
    }

    /// <summary>
    /// The range form of a buff, as reward data authors it; each parameter has its own range to
    /// roll from.
    /// </summary>
    [Serializable]
    public class BaseRangeData
    {
        public int Id;

        public RangeFloat[] Parameters;

        /// <summary>
        /// Rolls every parameter through ZzRandom, so a reward rebuilt after the same InitState
        /// seed gets the same values. Each call rolls again; a null Parameters gives null.
        /// </summary>
        public BaseValueData CreateValueData()
        {
            float[] values = null;
            if (Parameters != null)
            {
                values = new float[Parameters.Length];
                for (int i = 0; i < Parameters.Length; i++)
                {
                    values[i] = Parameters[i].GetRandomValue();
                }
            }

            return new BaseValueData
            {
                Id = Id,
                Parameters = values
            };
        }
    }
}
