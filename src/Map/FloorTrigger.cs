/*
 * On a 2D trigger overlap, objects named with "shu" are deactivated and kept in TreeCollidelist,
 * and those named with "build", except "build_center", go back to their pool. BVisible follows
 * whether this object's renderer is seen by a camera.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RensaNix.SyreTia.Map
{
    public class FloorTrigger : MonoBehaviour
    {
        public bool BVisible = true;
        public List<GameObject> TreeCollidelist = new List<GameObject>();

        public int TreeId = -1;

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.name.Contains("shu"))
            {
                TreeCollidelist.Add(other.gameObject);
                other.gameObject.SetActive(false);
            }
            if (other.name.Contains("build") && !other.name.Contains("build_center"))
            {
                other.gameObject.GetComponent<PooledObject>().pool.ReturnObject(other.gameObject);
            }
        }

        private void OnBecameInvisible()
        {
            BVisible = false;
        }

        private void OnBecameVisible()
        {
            BVisible = true;
        }
    }
}
