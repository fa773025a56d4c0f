// Stand-in for Dark Tonic's PoolBoss, written from the game's use: items are the prefabs of that name (from
// Resources: blank prefabs here, so every spawned clone follows the scene-object rules), each in a category of
// those set on the scene's PoolBoss;
// Spawn reuses a despawned clone or makes one, Despawn deactivates a clone and keeps it for reuse, and both
// broadcast OnSpawned / OnDespawned to the clone's behaviours as PoolBoss does.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

namespace DarkTonic.PoolBoss
{
    public class PoolBoss : MonoBehaviour
    {
        public class PoolItemInstanceList
        {
            public Transform SourceTrans;
            public List<Transform> SpawnedClones = new List<Transform>();
            internal readonly List<Transform> DespawnedClones = new List<Transform>();
            internal string CategoryName;

            /// <summary>Forgets clones that were destroyed with their scene or parent.</summary>
            internal void Prune()
            {
                SpawnedClones.RemoveAll(t => t == null);
                DespawnedClones.RemoveAll(t => t == null);
            }
        }

        /// <summary>A category of the pool, as set on the scene's PoolBoss: its name and the items it holds.</summary>
        public class PoolCategory
        {
            public string CatName;
            public List<string> ItemNames = new List<string>();
        }

        private static PoolBoss _instance;
        private readonly Dictionary<string, PoolItemInstanceList> _items = new Dictionary<string, PoolItemInstanceList>();
        [SerializeField] private List<PoolCategory> _categories = new List<PoolCategory>();

        /// <summary>The pool of the loaded scenes: one placed in a scene, else one made on first use (an inactive
        /// root "PoolBoss" in the active scene, which holds the despawned clones). A new one, with nothing in it,
        /// replaces one that was destroyed with its scene.</summary>
        private static PoolBoss Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<PoolBoss>();
                }
                if (_instance == null)
                {
                    var go = new GameObject("PoolBoss");
                    go.SetActive(false);
                    _instance = go.AddComponent<PoolBoss>();
                }
                return _instance;
            }
        }

        private void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
            }
        }

        /// <summary>The clone of an item, under the parent (a scene root when null) at this local position and
        /// rotation; null when there is no prefab of that name.</summary>
        public static Transform Spawn(string itemName, Vector3 position, Quaternion rotation, Transform parentTransform)
        {
            PoolItemInstanceList item = PoolItemInfoByName(itemName);
            if (item == null)
            {
                Debug.LogError("The Transform '" + itemName + "' passed to Spawn is not in Pool Boss.");
                return null;
            }
            PoolBoss pool = Instance;
            Transform clone = null;
            while (clone == null && item.DespawnedClones.Count > 0)
            {
                clone = item.DespawnedClones[0];
                item.DespawnedClones.RemoveAt(0);
            }
            if (clone == null)
            {
                // Made under the inactive pool root, so its Awake waits for the spawn as with a preloaded clone.
                clone = Instantiate(item.SourceTrans.gameObject, pool.transform).transform;
            }
            clone.localPosition = position;
            clone.localRotation = rotation;
            clone.gameObject.SetActive(true);
            // Leaving the inactive pool root wakes it: Awake and OnEnable, then OnSpawned.
            clone.SetParent(parentTransform, false);
            item.SpawnedClones.Add(clone);
            Broadcast(clone, "OnSpawned");
            return clone;
        }

        /// <summary>Deactivates a spawned clone and keeps it under the pool for reuse. An object of an item's name
        /// that the pool did not spawn (a clone placed in a scene) is taken into the pool the same way.</summary>
        public static void Despawn(Transform transToDespawn)
        {
            if (transToDespawn == null)
            {
                return;
            }
            PoolItemInstanceList item = FindItemOf(transToDespawn) ?? PoolItemInfoByName(GetPrefabName(transToDespawn));
            if (item == null)
            {
                Debug.Log("The Transform '" + transToDespawn.name + "' passed to Despawn is not in Pool Boss. Not despawning.");
                return;
            }
            if (item.DespawnedClones.Contains(transToDespawn))
            {
                return;
            }
            item.SpawnedClones.Remove(transToDespawn);
            item.DespawnedClones.Add(transToDespawn);
            Broadcast(transToDespawn, "OnDespawned");
            transToDespawn.gameObject.SetActive(false);
            transToDespawn.SetParent(Instance.transform, false);
        }

        public static void DespawnAllOfPrefab(Transform transToDespawn)
        {
            if (transToDespawn == null)
            {
                return;
            }
            foreach (PoolItemInstanceList item in Items())
            {
                if (item.SourceTrans == transToDespawn)
                {
                    DespawnAll(item);
                }
            }
        }

        public static void DespawnAllPrefabs()
        {
            foreach (PoolItemInstanceList item in Items())
            {
                DespawnAll(item);
            }
        }

        public static void DespawnAllPrefabsInCategory(string category)
        {
            foreach (PoolItemInstanceList item in Items())
            {
                if (item.CategoryName == category)
                {
                    DespawnAll(item);
                }
            }
        }

        public static bool IsSpawned(GameObject clone)
        {
            return clone != null && FindItemOf(clone.transform) is PoolItemInstanceList item && item.SpawnedClones.Contains(clone.transform);
        }

        /// <summary>The item of that name, taken into the pool the first time it is named; null when Resources has
        /// no prefab of that name.</summary>
        public static PoolItemInstanceList PoolItemInfoByName(string itemName)
        {
            if (string.IsNullOrEmpty(itemName))
            {
                return null;
            }
            Dictionary<string, PoolItemInstanceList> items = Instance._items;
            if (items.TryGetValue(itemName, out PoolItemInstanceList item) && item.SourceTrans != null)
            {
                item.Prune();
                return item;
            }
            GameObject prefab = Resources.Load<GameObject>(itemName);
            if (prefab == null)
            {
                return null;
            }
            item = new PoolItemInstanceList {SourceTrans = prefab.transform, CategoryName = Instance.CategoryOf(itemName)};
            items[itemName] = item;
            return item;
        }

        public static bool PrefabIsInPool(string transName)
        {
            return PoolItemInfoByName(transName) != null;
        }

        /// <summary>The category of an item, as the scene's categories list it: the first whose names hold the item's
        /// name, or a prefix of it ending in '*'; null when none does.</summary>
        private string CategoryOf(string itemName)
        {
            foreach (PoolCategory category in _categories)
            {
                if (category.ItemNames.Exists(name => name.EndsWith("*") ? itemName.StartsWith(name.TrimEnd('*'), StringComparison.Ordinal) : name == itemName))
                {
                    return category.CatName;
                }
            }
            return null;
        }

        private static void DespawnAll(PoolItemInstanceList item)
        {
            item.Prune();
            foreach (Transform clone in item.SpawnedClones.ToArray())
            {
                Despawn(clone);
            }
        }

        private static List<PoolItemInstanceList> Items()
        {
            var items = new List<PoolItemInstanceList>(Instance._items.Values);
            items.ForEach(i => i.Prune());
            return items;
        }

        private static PoolItemInstanceList FindItemOf(Transform clone)
        {
            foreach (PoolItemInstanceList item in Instance._items.Values)
            {
                if (item.SpawnedClones.Contains(clone) || item.DespawnedClones.Contains(clone))
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>The item name of an object: its name without Unity's "(Clone)".</summary>
        private static string GetPrefabName(Transform trans)
        {
            string name = trans.name;
            int clone = name.IndexOf("(Clone)", StringComparison.Ordinal);
            return (clone >= 0 ? name.Substring(0, clone) : name).Trim();
        }

        /// <summary>Calls a method of that name, with no parameters, on every behaviour of the active objects of
        /// the clone's hierarchy, as Unity's BroadcastMessage does.</summary>
        private static void Broadcast(Transform root, string method)
        {
            if (!root.gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in root.GetComponents<MonoBehaviour>())
            {
                MethodInfo info = FindMethod(behaviour.GetType(), method);
                if (info != null)
                {
                    try
                    {
                        info.Invoke(behaviour, null);
                    }
                    catch (TargetInvocationException e) when (e.InnerException != null)
                    {
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                }
            }
            foreach (Transform child in root)
            {
                Broadcast(child, method);
            }
        }

        private static MethodInfo FindMethod(Type type, string method)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo info = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, Type.EmptyTypes, null);
                if (info != null)
                {
                    return info;
                }
            }
            return null;
        }
    }
}
