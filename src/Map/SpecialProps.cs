/*
 * Gives special props fixed numbers; declaration order does not matter, so GetAMonster stays 9.
 */
using UnityEngine;

namespace RensaNix.SyreTia.Map
{
    public enum SpecialProps
    {
        AvoidBattle = 11,
        LowerThanARecoverHp = 12,
        AvoidNegativeEvents = 13,
        GetAMonster = 9, //刷出怪
        GetAGain = 2011       //刷出门
    }

}
