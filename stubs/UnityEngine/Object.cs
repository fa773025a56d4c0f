// Stand-in for UnityEngine.Object, written from the game's use: names, Unity's equality after Destroy,
// deferred Destroy, DontDestroyOnLoad and Instantiate (a deep clone that re-points references inside the clone).
using System;
using System.Collections.Generic;
using Stubs;

namespace UnityEngine
{
    public class Object
    {
        private static int _nextInstanceId;
        private readonly int _instanceId = ++_nextInstanceId;
        private string _name = "";

        internal bool destroyed;

        public string name
        {
            get { return this is Component component && component.gameObject != null ? component.gameObject.name : _name; }
            set
            {
                if (this is Component component && component.gameObject != null)
                {
                    component.gameObject.name = value;
                }
                else
                {
                    _name = value ?? "";
                }
            }
        }

        public override string ToString()
        {
            return $"{name} ({GetType().FullName})";
        }

        public override bool Equals(object other)
        {
            if (other is Object obj)
            {
                return this == obj;
            }
            return other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return _instanceId;
        }

        private static bool IsAlive(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aliveA = IsAlive(a), aliveB = IsAlive(b);
            if (!aliveA || !aliveB)
            {
                return aliveA == aliveB;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return IsAlive(obj);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (IsAlive(obj))
            {
                Engine.ScheduleDestroy(obj, t);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                Engine.MoveToDontDestroyOnLoad(go.transform.root.gameObject);
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in Engine.AllSceneObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (go is T self)
                {
                    found.Add(self);
                }
                foreach (Component component in go.components)
                {
                    if (component is T match && (!(component is Behaviour behaviour) || behaviour.enabled))
                    {
                        found.Add(match);
                    }
                }
            }
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T) Engine.Clone(original, null, false, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T) Engine.Clone(original, parent, false, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T) Engine.Clone(original, parent, worldPositionStays, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T) Engine.Clone(original, parent, true, position, rotation);
        }
    }
}
