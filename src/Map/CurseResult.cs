/*
 * Serializable pair of a curse outcome flag and its integer parameters.
 */
using UnityEngine;
using System;

namespace RensaNix.SyreTia.Map
{
    [Serializable]
    public class CurseResult
    {
        public bool Result;
        public int[] Params;
    }
}
