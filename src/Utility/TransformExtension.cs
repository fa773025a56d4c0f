using UnityEngine;

namespace RensaNix.SyreTia.Utility
{
    public static class TransformExtension
    {
        /// <summary>
        /// 递归查找子物体
        /// Depth-first search of everything below this transform (the transform itself is not a
        /// candidate): each child is checked, then its whole subtree, before the next sibling, and
        /// the first match wins. Inactive objects are searched too, as with Find. The name may be
        /// a path such as "GameSpeedPanel/Slider": the first part is searched for at any depth and
        /// the rest is looked up under it with Find. Returns what Find returns when nothing below
        /// matches (null in Unity).
        /// </summary>
        public static Transform RecursiveFind(this Transform parent, string name)
        {
            int separator = name.IndexOf('/');
            string head = separator < 0 ? name : name.Substring(0, separator);
            string rest = separator < 0 ? null : name.Substring(separator + 1);
            Transform found = SearchChildren(parent, head, rest);
            if (found != null)
            {
                return found;
            }
            // Every child has been searched, so this finds nothing new; it gives Find's own answer
            // for a missing child.
            return parent.Find(name);
        }

        private static Transform SearchChildren(Transform parent, string head, string rest)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                if (child.name == head)
                {
                    if (rest == null)
                    {
                        return child;
                    }
                    Transform target = child.Find(rest);
                    if (target != null)
                    {
                        return target;
                    }
                }
                Transform found = SearchChildren(child, head, rest);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
