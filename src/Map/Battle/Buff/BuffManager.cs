/*
 * Maps each BuffVariety to a concrete buff class found by reflection, creates fresh buff instances
 * from a variety or its numeric id, and reads buff description text from the DataManager cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Base;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map.Battle.Buff.Entity;
using RensaNix.SyreTia.Role;
using UnityEngine;

namespace RensaNix.SyreTia.Map.Battle.Buff {
    public class BuffManager : GameManagerComponent {
        private Dictionary<BuffVariety, Type> _buffVarietyCache;
        private DataManager _dataManager;

        private void Start() {
            _dataManager = GameManagerEntry.GetManager<DataManager>();
            InitBuffVarietyCache();
        }

        private void InitBuffVarietyCache() {
            _buffVarietyCache = new Dictionary<BuffVariety, Type>();
            // Each subclass of BaseBuffEntity in that assembly is created once through its
            // parameterless constructor only to read Variety. An abstract subclass, a missing
            // constructor, or two classes with the same variety makes this throw.
            IEnumerable<Type> types = typeof(BaseBuffEntity).Assembly.GetTypes().Where(type => type.IsSubclassOf(typeof(BaseBuffEntity)));
            foreach (Type type in types) {
                BuffVariety variety = ((BaseBuffEntity) Activator.CreateInstance(type)).Variety;
                _buffVarietyCache.Add(variety, type);
            }
        }


        public BaseBuffEntity CreateBuffEntity(BuffVariety variety) {
            // An unknown variety throws KeyNotFoundException. The cache is filled in Start, so
            // calls made before Start find it null.
            Type clazzType = _buffVarietyCache[variety];
            return (BaseBuffEntity)Activator.CreateInstance(clazzType);
        }
        
        public BaseBuffEntity CreateBuffEntity(int id) {
            // The id is cast straight to the enum, the reverse of BaseBuffEntity.Id.
            return CreateBuffEntity((BuffVariety)id);
        }


        public string GetBuffDescription(int id) {
            return _dataManager.BuffDataCache[id].Description;
        }
    }
}
