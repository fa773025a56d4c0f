/*
 * Provides two lazily created shared instances. One serves plain classes built with new T(). The
 * other serves MonoBehaviours: it creates its own GameObject when none has registered, and the
 * instance survives scene loads.
 */
using UnityEngine;

namespace RensaNix.SyreTia.GameFramework.Template
{
    /// <summary>
    /// 纯C#单例.不继承任何类型.
    /// </summary>
    public class Singleton<T> where T : Singleton<T>, new()
    {
        private static T _instance;
        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new T();
                }
                return _instance;
            }
        }
    }

    /// <summary>
    /// Unity单例.不可通过new获取，需要通过Instance来访问，且从不为null. 
    /// 不要定义自己的Awake，有需要请使用override.
    /// </summary>
    public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                // 惰加载. 指向了类型为MonoBehaviour的对象. 
                if (_instance == null)
                {
                    // AddComponent runs Awake at once on the new active object, which registers
                    // the component and marks it DontDestroyOnLoad.
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return _instance;
            }
        }

        /// <summary>
        /// The first instance to wake wins, and a later duplicate destroys its whole GameObject;
        /// overrides must call base.Awake to keep this.
        /// </summary>
        protected virtual void Awake()
        {
            if (_instance == null)
            {
                _instance = GetComponent<T>();
            }
            else
            {
                Destroy(gameObject);
                return;
            }
            DontDestroyOnLoad(gameObject);
        }
    }
}
