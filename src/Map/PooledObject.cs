/*
 * Marker component that records which SimpleObjectPool an instance should go back to.
 */
using UnityEngine;

namespace RensaNix.SyreTia.Map
{
    public class PooledObject : MonoBehaviour
    {
        //针对当前对象的控制类
        public SimpleObjectPool pool;
    }
}
