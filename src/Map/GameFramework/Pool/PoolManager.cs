/*
 * Wraps the static PoolBoss API so pooled objects are spawned, queried and despawned by item name
 * through a manager component.
 */
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.PoolBoss;
using RensaNix.SyreTia.GameFramework.Base;

namespace RensaNix.SyreTia.Map.GameFramework.Pool
{
    public class PoolManager : GameManagerComponent
    {
        public PoolManager() { ; }

        public void Despawn(Transform transToDespawn)
        {
            PoolBoss.Despawn(transToDespawn);
        }

        public bool IsSpawned(Transform clone)
        {
            return PoolBoss.IsSpawned(clone.gameObject);
        }

        public void DespawnAllOfItem(string itemName)
        {
            // itemName must name a pooled item for this lookup; HasItem reports whether it does.
            PoolBoss.PoolItemInstanceList itemList = PoolBoss.PoolItemInfoByName(itemName);
            PoolBoss.DespawnAllOfPrefab(itemList.SourceTrans);
        }

        /// <summary>
        /// Same name rule as DespawnAllOfItem; gives the item's SpawnedClones list.
        /// </summary>
        public List<Transform> GetSpawnedItems(string itemName)
        {
            PoolBoss.PoolItemInstanceList itemList = PoolBoss.PoolItemInfoByName(itemName);
            return itemList.SpawnedClones;
        }

        public void DespawnAll()
        {
            PoolBoss.DespawnAllPrefabs();
        }

        public void DespawnAllInCategory(string categoryName)
        {
            PoolBoss.DespawnAllPrefabsInCategory(categoryName);
        }

        /// <summary>
        /// Clones take the source prefab's local position and rotation under parent, and its local
        /// scale is copied after spawning, so the clone's local scale equals the prefab's.
        /// </summary>
        public Transform Spawn(string itemName, Transform parent)
        {
            var items = PoolBoss.PoolItemInfoByName(itemName);
            Transform newClone = PoolBoss.Spawn(itemName, items.SourceTrans.localPosition,
                    items.SourceTrans.localRotation, parent);
            newClone.localScale = items.SourceTrans.localScale;
            return newClone;
        }

        public bool HasItem(string itemName)
        {
            return PoolBoss.PrefabIsInPool(itemName);
        }
    }
}
