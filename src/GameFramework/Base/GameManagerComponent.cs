/*
 * Keeps a static registry of manager components so other code can find a manager by its type. Each
 * GameManagerComponent adds itself in Awake and removes itself in OnDestroy. Subclasses that
 * override either method must therefore call the base version. Lookups scan the list in order and
 * compare exact runtime types.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RensaNix.SyreTia.GameFramework.Base
{
    public class GameManagerComponent : MonoBehaviour
    {
        protected virtual void Awake()
        {
            GameManagerEntry.RegisterComponent(this);
        }

        protected virtual void OnDestroy()
        {
            GameManagerEntry.UnRegisterComponent(this);
        }
    }

    public static class GameManagerEntry
    {
        private static readonly List<GameManagerComponent> _managerComponents = new List<GameManagerComponent>();

        public static T GetManager<T>()
            where T : GameManagerComponent
        {
            return (T) GetManager(typeof(T));
        }

        /// <summary>
        /// Matches the exact type only, so asking for a base class does not find a derived manager.
        /// When nothing matches, it logs a warning and returns null, and GetManager&lt;T&gt; passes
        /// that null on.
        /// </summary>
        public static GameManagerComponent GetManager(Type type)
        {
            foreach (GameManagerComponent managerComponent in _managerComponents)
            {
                if (managerComponent.GetType() == type)
                {
                    return managerComponent;
                }
            }
            Debug.LogWarning("Can't find this Manager Component" +type);
            return null;
        }

        internal static void RegisterComponent(GameManagerComponent gameManagerComponent)
        {
            if (gameManagerComponent == null)
            {
                Debug.LogError("Game Manager Component is invalid");
                return;
            }

            // Only the first instance of each concrete type is kept. A second instance is logged
            // and ignored, and its later OnDestroy then reports it as not registered.
            Type type = gameManagerComponent.GetType();

            foreach (GameManagerComponent item in _managerComponents)
            {
                if (item.GetType() == type)
                {
                    Debug.Log($"Game Manager Component {type} is already exist.");
                    return;
                }
            }
            _managerComponents.Add(gameManagerComponent);
        }

        internal static void UnRegisterComponent(GameManagerComponent gameManagerComponent)
        {
            if (gameManagerComponent == null)
            {
                Debug.LogError("Game Manager Component is invalid");
                return;
            }

            if (!_managerComponents.Contains(gameManagerComponent))
            {
                Debug.LogError($"{gameManagerComponent.GetType()} has not register");
                return;
            }
            _managerComponents.Remove(gameManagerComponent);
        }
    }

}
