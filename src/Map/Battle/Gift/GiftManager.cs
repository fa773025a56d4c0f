/*
 * Builds, in Start, a registry from gift Id to concrete BaseGift subclass by reflecting over that
 * class's assembly, then creates gifts from it. Init makes a throwaway instance of each subclass
 * only to read its Id, so every subclass needs a parameterless constructor. CreateGift looks up
 * the type, instantiates it and passes the parameters on. The inspector fields and button send a
 * test gift to the player.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Christina;
using RensaNix.SyreTia.Map.Battle.Gift.Entity;
using Sirenix.OdinInspector;
using UnityEngine;

namespace RensaNix.SyreTia.Map.Battle.Gift
{
    public class GiftManager : GameManagerComponent
    {
        private Dictionary<int, Type> _gifts;

        /// <summary>
        /// 礼物类型
        /// </summary>
        [ShowInInspector]
        private int _testId;

        /// <summary>
        /// 礼物参数
        /// </summary>
        [ShowInInspector]
        private int[] _testParameters;
        
        private void Start()
        {
            Init();
        }

        private void Init()
        {
            _gifts = new Dictionary<int, Type>();
            var dataMetaTypes = typeof(BaseGift).Assembly.GetTypes().Where(type => type.IsSubclassOf(typeof(BaseGift)));
            foreach (var type in dataMetaTypes)
            {
                var data = (BaseGift)Activator.CreateInstance(type);
                int id = data.Id;
                // Dictionary.Add throws if two gift types report the same Id.
                _gifts.Add(id, type);
            }
        }

        /// <summary>
        /// 创建一个礼物
        /// </summary>
        public BaseGift CreateGift(int id, int[] parameters)
        {
            // An id missing from the registry makes the dictionary lookup throw, and calling this
            // before Start runs finds the registry still null.
            BaseGift gift = (BaseGift)Activator.CreateInstance(_gifts[id]);
            gift.ParseParameters(parameters);
            return gift;
        }

        [Button]
        public void AddGift()
        {
            var christinaManager = GameManagerEntry.GetManager<ChristinaManager>();
            christinaManager.Player.AddGift(_testId, _testParameters);
        }
    }
}
