/* 
 * file: ResourcesManager.cs
 * utf-8
 *
 * 用以管理游戏中直接load的资源.
 * 不应用该类保存具体的Data类，应该让特定的XXXManager来保存.
 */

using System;
using UnityEngine;
using RensaNix.SyreTia.GameFramework.Base;

namespace RensaNix.SyreTia.GameFramework.Res
{
    /// <summary>
    /// ResourcesManager用于在GameManagerEntry中获取游戏中子系统的相关配置资源.
    /// 直接使用Unity的Resources.Load来获取资源.
    /// Resources需置于AssetsProject/Resources/目录之下.
    /// </summary>
    public class ResourcesManager : GameManagerComponent
    {
        /// <summary>
        /// Folder prefixes inside Resources; the caller's name is appended as is, so it may add
        /// further subfolders but no file extension.
        /// </summary>
        private const string _DiceParticlePath = "DiceAnimation/Particles/";
        private const string _DicePrefabPath = "DiceAnimation/Prefabs/";

        public ResourcesManager() { ; }

        /// <summary>
        /// Resources.Load returns null when nothing at that path has type T, so callers should
        /// check the result.
        /// </summary>
        public T LoadDiceParticle<T>(string particleName) where T : UnityEngine.Object
        {
            return Resources.Load<T>(_DiceParticlePath + particleName);
        }

        /// <summary>
        /// Same lookup, under the prefab folder.
        /// </summary>
        public T LoadDicePrefab<T>(string prefab) where T : UnityEngine.Object
        {
            return Resources.Load<T>(_DicePrefabPath + prefab);
        }
    }
}
