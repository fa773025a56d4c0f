/*
 * Names role statuses; Freeze, value 0, is the only one.
 */
using UnityEngine;

namespace RensaNix.SyreTia.Role
{
    public enum StatusName
    {
        Freeze, //冻结
    }
}
