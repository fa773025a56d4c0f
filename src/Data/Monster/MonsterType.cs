/*
 * Ranks monsters as Normal, Elite and Boss, numbered 0 to 2.
 */
using UnityEngine;

namespace RensaNix.SyreTia.Data.Monster
{
    public enum MonsterType
    {
        Normal, //小怪
        Elite,  //精英怪
        Boss,   //头目
    }

}
