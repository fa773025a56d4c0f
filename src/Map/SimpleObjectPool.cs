using System.Collections.Generic;
using UnityEngine;

namespace RensaNix.SyreTia.Map
{
    /// <summary>
    /// 简单对象池
    /// Keeps copies of prefab under this object and hands them out again once returned, so
    /// board tiles, landmarks and flying icons are not built anew each time. Every copy carries a
    /// PooledObject pointing back here, which is how callers find the pool to return it to.
    /// </summary>
    public class SimpleObjectPool : MonoBehaviour
    {
        //池中对象的预制体
        public GameObject prefab;

        //回收后待复用的实例
        private Stack<GameObject> _inactiveInstances = new Stack<GameObject>();

        /// <summary>
        /// An active copy at the given world position: a returned one if there is any (the last
        /// returned comes first), otherwise a new one made under this object. It stays a child of
        /// this object until the caller moves it.
        /// </summary>
        public GameObject GetObject(Vector3 position)
        {
            GameObject spawnedGameObject = null;
            // Copies destroyed while waiting here (with their parent, say) are skipped.
            while (spawnedGameObject == null && _inactiveInstances.Count > 0)
            {
                spawnedGameObject = _inactiveInstances.Pop();
            }

            if (spawnedGameObject == null)
            {
                spawnedGameObject = Instantiate(prefab, transform);
                PooledObject pooledObject = spawnedGameObject.GetComponent<PooledObject>();
                if (pooledObject == null)
                {
                    pooledObject = spawnedGameObject.AddComponent<PooledObject>();
                }
                pooledObject.pool = this;
            }

            spawnedGameObject.transform.position = position;
            spawnedGameObject.SetActive(true);
            return spawnedGameObject;
        }

        /// <summary>
        /// Hides the copy and puts it back under this object until GetObject hands it out again.
        /// Returning a copy twice without getting it in between would hand it out twice; callers
        /// check whether it is already back under the pool first.
        /// </summary>
        public void ReturnObject(GameObject toReturn)
        {
            toReturn.SetActive(false);
            toReturn.transform.SetParent(transform);
            _inactiveInstances.Push(toReturn);
        }

        /// <summary>
        /// Destroys the copies waiting in the pool and forgets them; copies in use are not
        /// touched.
        /// </summary>
        public void CleanInactiveInstances()
        {
            while (_inactiveInstances.Count > 0)
            {
                GameObject instance = _inactiveInstances.Pop();
                if (instance != null)
                {
                    Destroy(instance);
                }
            }
        }
    }
}
