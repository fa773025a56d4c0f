/*
 * When an object whose name contains "shu" enters this trigger, it is sent back to its pool,
 * unless its name also contains any entry of nameList, which exempts it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RensaNix.SyreTia.Map
{
    public class FloorRTrigger : MonoBehaviour
    {
        public List<string> nameList;

        private void OnTriggerEnter2D(Collider2D other)
        {
            foreach(var s in nameList)
            {
                if (other.name.Contains(s))
                {
                    return;
                }
            }

            if (other.name.Contains("shu"))
            {
                other.gameObject.GetComponent<PooledObject>().pool.ReturnObject(other.gameObject);
            }
        }
    }
}
