using UnityEngine;

namespace RensaNix.SyreTia.Map.GameFramework.Pool
{
    /// <summary>
    /// 对象池回调接口
    /// </summary>
    public interface IPoolCallback
    {
        #region Public Methods

        /// <summary>
        /// 从池子生成时
        /// </summary>
        void OnSpawned();

        /// <summary>
        /// 销毁时
        /// </summary>
        void OnDespawned();

        #endregion
    }

}
