/*
 * Copies the Inspector-set Scale onto this object's local scale once in Awake, replacing whatever
 * scale it had.
 */
using UnityEngine;

namespace RensaNix.SyreTia.MainMenu.Misc
{
    public class AutoScale : MonoBehaviour
    {
        public Vector3 Scale;

        private void Awake()
        {
            transform.localScale = Scale;
        }
    }
}
