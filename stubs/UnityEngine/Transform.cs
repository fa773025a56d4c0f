// Stand-in for UnityEngine.Transform and RectTransform, written from the game's use: the hierarchy (parent,
// children, sibling order, Find by path), local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;
using Stubs;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;

        [SerializeField] private Vector3 _localPosition;
        [SerializeField] private Quaternion _localRotation = Quaternion.identity;
        [SerializeField] private Vector3 _localScale = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t._parent != null)
                {
                    t = t._parent;
                }
                return t;
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Vector3 localPosition
        {
            get { return _localPosition; }
            set { _localPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return _localRotation; }
            set { _localRotation = value; }
        }

        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return _localRotation.eulerAngles; }
            set { _localRotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
            set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
            set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 local = _localRotation * Vector3.Scale(_localScale, point) + _localPosition;
            return _parent == null ? local : _parent.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = _parent == null ? point : _parent.InverseTransformPoint(point);
            Vector3 unrotated = Quaternion.Inverse(_localRotation) * (local - _localPosition);
            return new Vector3(Divide(unrotated.x, _localScale.x), Divide(unrotated.y, _localScale.y), Divide(unrotated.z, _localScale.z));
        }

        private static float Divide(float value, float scale)
        {
            return scale == 0f ? 0f : value / scale;
        }

        public void Rotate(Vector3 eulers)
        {
            _localRotation = _localRotation * Quaternion.Euler(eulers);
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == _parent)
            {
                return;
            }
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;

            Engine.Reparent(this, newParent);

            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = _parent == null ? Vector3.one : _parent.lossyScale;
                _localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }
            bool isActive = gameObject.activeInHierarchy;
            if (wasActive && !isActive)
            {
                Engine.Deactivate(gameObject);
            }
            else if (!wasActive && isActive)
            {
                Engine.Activate(gameObject);
            }
        }

        internal void AttachTo(Transform newParent)
        {
            _parent?.children.Remove(this);
            _parent = newParent;
            newParent?.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            // Unlike Unity, which throws for an index past the last child, once the scene is built
            // this stub asks Engine.MakeBlankChild for children named "Child" plus the current
            // child count until the index is in range.
            while (gameObject.sceneBuilt && index >= children.Count)
            {
                Engine.MakeBlankChild(this, "Child" + children.Count);
            }
            return children[index];
        }

        /// <summary>Finds a child by name or by path with '/'; null when there is none. A dropdown's "Dropdown List"
        /// is never made blank: it is there only while the list is open.</summary>
        public Transform Find(string path)
        {
            Transform found = FindExisting(path);
            if (found != null || !gameObject.sceneBuilt)
            {
                return found;
            }
            // Unlike Unity, whose Find gives null for a path it cannot follow, this stub, once the
            // scene is built, walks the path part by part and makes a blank child named after each
            // part it cannot find, rather than giving null.
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                Transform child = current.FindExisting(part);
                if (child == null && part == "Dropdown List")
                {
                    return null;
                }
                current = child ?? Engine.MakeBlankChild(current, part);
            }
            return current;
        }

        internal Transform FindExisting(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                if (part == "..")
                {
                    current = current._parent;
                    if (current == null)
                    {
                        return null;
                    }
                    continue;
                }
                Transform next = null;
                foreach (Transform child in current.children)
                {
                    if (child.name == part && !child.destroyed)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        public void SetSiblingIndex(int index)
        {
            if (_parent != null)
            {
                Move(_parent.children, this, index);
            }
            else
            {
                Move(Engine.RootsOf(gameObject), gameObject, index);
            }
        }

        private static void Move<T>(List<T> siblings, T item, int index)
        {
            siblings.Remove(item);
            siblings.Insert(Mathf.Clamp(index, 0, siblings.Count), item);
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public IEnumerator GetEnumerator()
        {
            // This enumerates a copy of the children taken when the loop starts, so children
            // added, removed or reordered during the loop are not seen; Unity's enumerator reads
            // the live children by index.
            return children.ToArray().GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
        [SerializeField] private Vector2 _sizeDelta = new Vector2(100f, 100f);
        [SerializeField] private Vector2 _pivot = new Vector2(0.5f, 0.5f);

        public Vector2 sizeDelta
        {
            get { return _sizeDelta; }
            set { _sizeDelta = value; }
        }

        public Vector2 pivot
        {
            get { return _pivot; }
            set { _pivot = value; }
        }

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        // No layout runs here, so the anchors' stretch is taken as none: the offsets move the rect's
        // corners relative to the anchored position, as they do with coinciding anchors.
        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(_sizeDelta, _pivot); }
            set
            {
                Vector2 offsetMax = this.offsetMax;
                SetOffsets(value, offsetMax);
            }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(_sizeDelta, Vector2.one - _pivot); }
            set
            {
                Vector2 offsetMin = this.offsetMin;
                SetOffsets(offsetMin, value);
            }
        }

        private void SetOffsets(Vector2 min, Vector2 max)
        {
            _sizeDelta = max - min;
            anchoredPosition = min + Vector2.Scale(_sizeDelta, _pivot);
        }

        public Rect rect
        {
            get { return new Rect(-_pivot.x * _sizeDelta.x, -_pivot.y * _sizeDelta.y, _sizeDelta.x, _sizeDelta.y); }
        }

        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            Rect r = rect;
            fourCornersArray[0] = TransformPoint(new Vector3(r.xMin, r.yMin, 0f));
            fourCornersArray[1] = TransformPoint(new Vector3(r.xMin, r.yMax, 0f));
            fourCornersArray[2] = TransformPoint(new Vector3(r.xMax, r.yMax, 0f));
            fourCornersArray[3] = TransformPoint(new Vector3(r.xMax, r.yMin, 0f));
        }
    }
}
