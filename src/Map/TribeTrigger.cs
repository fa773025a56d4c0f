/*
 * On a 2D trigger entry by a collider whose name contains "shu", adds that object to the
 * TreeCollidelist of the FloorTrigger on the sibling Floor and deactivates it. Nothing happens
 * when the parent has no Floor child carrying a FloorTrigger.
 */
using System;
using System.Linq;
using UnityEngine;
using RensaNix.SyreTia.GameFramework.Base;
using Random = System.Random;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Map
{
    /// <summary>
    /// 触发与部落树的碰撞
    /// </summary>
    public class TribeTrigger : MonoBehaviour
    {
        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.name.Contains("shu")&&transform.parent.Find("Floor")!=null && transform.parent.Find("Floor").GetComponent<FloorTrigger>() != null)
            {
                //加入部落树
                transform.parent.Find("Floor").GetComponent<FloorTrigger>().TreeCollidelist.Add(other.gameObject);
                other.gameObject.SetActive(false);
            }
        }
    }
}
