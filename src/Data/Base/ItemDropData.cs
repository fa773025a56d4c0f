/*
 * Serializable drop entry pairing an item id and name with its drop probability.
 */
using RensaNix.SyreTia.Attributes;
using I2.Loc;
using UnityEngine;

namespace RensaNix.SyreTia.Data.Base
{
    [System.Serializable]
    public class ItemDropData {
        public int Id;
        public string Name;
        public float Probability;
    }
}
