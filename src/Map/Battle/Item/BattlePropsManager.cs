/*
 * Registry from prop Id to BaseProp subclass, built by reflection in Start the same way as the
 * gift registry; CreateProp instantiates the registered type and passes the float parameters to
 * its Init.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map.Battle.Item.Props;
using UnityEngine;

namespace RensaNix.SyreTia.Map.Battle.Item {
public class BattlePropsManager : GameManagerComponent {
    private Dictionary<int, Type> _props;

    void Start() {
        Init();
    }

    private void Init() {
        _props = new Dictionary<int, Type>();
        var propTypes = typeof(BaseProp).Assembly.GetTypes().Where(type => type.IsSubclassOf(typeof(BaseProp)));
        foreach (var type in propTypes) {
            var prop = (BaseProp)Activator.CreateInstance(type);
            int id = prop.Id;
            _props.Add(id, type);
        }
    }

    /// <summary>
    /// 创建一个道具
    /// </summary>
    public BaseProp CreateProp(int id, float[] parameters) {
        BaseProp prop = (BaseProp)Activator.CreateInstance(_props[id]);
        prop.Init(parameters);
        return prop;
    }
}
}
