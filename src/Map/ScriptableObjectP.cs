/*
 * Empty ScriptableObject base class shared by the list assets in these files.
 */
using UnityEngine;

namespace RensaNix.SyreTia.Map
{
    public class ScriptableObjectP : ScriptableObject
    {

    }
}
