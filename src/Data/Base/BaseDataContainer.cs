using System.Collections.Generic;
using UnityEngine;

namespace RensaNix.SyreTia.Data.Base
{
    /// <summary>
    /// Base of the data table assets that DataManager reads with Resources.Load. Each container is
    /// one asset holding every row of its table in Contents; the rows keep their authored order,
    /// and callers key them by Id (or another field) when they cache them.
    /// </summary>
    public abstract class BaseDataContainer<T> : ScriptableObject
    {
        /// <summary>
        /// 表格内容. Serialized, so a container read from a data asset starts with an empty list
        /// when the asset has no rows.
        /// </summary>
        public List<T> Contents = new List<T>();
    }
}
