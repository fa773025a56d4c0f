// Stand-in for UnityEngine.GameObject, written from the game's use: components, activation with its
// lifecycle calls, Find by path and by tag, and the scene-object rules for objects the player builds.
using System;
using System.Collections.Generic;
using Stubs;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal SceneData sceneData;
        // Built by the player for a scene, or made from such an object: the scene-object rules apply.
        internal bool sceneBuilt;
        // Made by a scene-object rule: GetComponent adds what it asks for.
        internal bool blank;
        private bool _activeSelf = true;

        public GameObject(string name) : this(name, Engine.ActiveSceneForNewObjects())
        {
        }

        internal GameObject(string name, SceneData scene, bool rectTransform = false)
        {
            this.name = name;
            transform = rectTransform ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            sceneData = scene;
            scene?.roots.Add(this);
        }

        public Transform transform { get; }

        public GameObject gameObject
        {
            get { return this; }
        }

        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (sceneData == null || destroyed)
                {
                    return false;
                }
                for (Transform t = transform; t != null; t = t.parent)
                {
                    if (!t.gameObject._activeSelf)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            _activeSelf = value;
            if (wasActive && !activeInHierarchy)
            {
                Engine.Deactivate(this);
            }
            else if (!wasActive && activeInHierarchy)
            {
                Engine.Activate(this);
            }
        }

        internal void SetActiveSilently(bool value)
        {
            _activeSelf = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T) AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            return Engine.AddComponent(this, componentType, false);
        }

        public T GetComponent<T>()
        {
            return (T) (object) GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in components)
            {
                if (type.IsInstanceOfType(component) && !component.destroyed)
                {
                    return component;
                }
            }
            // On a blank object a component that is not found is created here through
            // Engine.AddByRule, so this can return a new component; Unity's GetComponent never
            // adds one and gives null instead.
            return blank ? Engine.AddByRule(this, type) : null;
        }

        public Component GetComponent(string type)
        {
            return components.Find(c => c.GetType().Name == type && !c.destroyed);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return (T) (object) GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            var found = new List<Component>();
            Collect(type, includeInactive, found, true);
            if (found.Count > 0)
            {
                return found[0];
            }
            // As in GetComponent, a blank object gets the missing component added after the search
            // of its children finds nothing, where Unity would return null.
            return blank ? Engine.AddByRule(this, type) : null;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<Component>();
            foreach (Component component in components)
            {
                if (component is T && !component.destroyed)
                {
                    found.Add(component);
                }
            }
            return found.ConvertAll(c => (T) (object) c).ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<Component>();
            Collect(typeof(T), includeInactive, found, false);
            return found.ConvertAll(c => (T) (object) c).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component component in t.gameObject.components)
                {
                    if (component is T match && !component.destroyed)
                    {
                        return match;
                    }
                }
            }
            return default;
        }

        private bool Collect(Type type, bool includeInactive, List<Component> found, bool firstOnly)
        {
            if (!includeInactive && !activeInHierarchy && sceneData != null)
            {
                return false;
            }
            foreach (Component component in components)
            {
                if (type.IsInstanceOfType(component) && !component.destroyed)
                {
                    found.Add(component);
                    if (firstOnly)
                    {
                        return true;
                    }
                }
            }
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.Collect(type, includeInactive, found, firstOnly) && firstOnly)
                {
                    return true;
                }
            }
            return found.Count > 0 && firstOnly;
        }

        /// <summary>Finds an active object by name, or by path with '/' from a root ('/A/B' starts at a root).</summary>
        public static GameObject Find(string name)
        {
            string path = name.TrimStart('/');
            string[] parts = path.Split('/');
            foreach (GameObject root in Engine.AllRoots())
            {
                if (name.StartsWith("/") || parts.Length > 1)
                {
                    if (root.name != parts[0] || !root.activeInHierarchy)
                    {
                        continue;
                    }
                    Transform found = parts.Length == 1 ? root.transform : root.transform.FindExisting(string.Join("/", parts, 1, parts.Length - 1));
                    if (found != null && found.gameObject.activeInHierarchy)
                    {
                        return found.gameObject;
                    }
                }
                else
                {
                    GameObject found = FindByName(root, name);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        private static GameObject FindByName(GameObject go, string name)
        {
            if (!go.activeInHierarchy)
            {
                return null;
            }
            if (go.name == name)
            {
                return go;
            }
            foreach (Transform child in go.transform.children)
            {
                GameObject found = FindByName(child.gameObject, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // Any tag string is accepted, so a tag that is not defined gives an empty array in
            // this stub, unlike Unity, which throws for a tag missing from the tag manager.
            var found = new List<GameObject>();
            foreach (GameObject go in Engine.AllSceneObjects())
            {
                if (go.tag == tag && go.activeInHierarchy)
                {
                    found.Add(go);
                }
            }
            return found.ToArray();
        }
    }
}
