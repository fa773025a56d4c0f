/*
 * Serializable pairing of an item id with an integer weight.
 */
using RensaNix.SyreTia.Attributes;
using I2.Loc;
using UnityEngine;

namespace RensaNix.SyreTia.Data.Base
{
    [System.Serializable]
    public class ItemWeightData {
        public int Id;
        public int Weight;

        /// <summary>
        /// Formats as id:weight, e.g. 3:50.
        /// </summary>
        public override string ToString() {
            return $"{Id}:{Weight}";
        }
    }
}
