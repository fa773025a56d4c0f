/*
 * Asset-menu container of battle learn records, each keyed by a monster id and holding a list of
 * integer triples, drawn as an always-expanded table, plus a list of localized tips.
 */
using System;
using System.Collections.Generic;
using I2.Loc;
using Sirenix.OdinInspector;
using UnityEngine;
using RensaNix.SyreTia.Attributes;
using RensaNix.SyreTia.Utility;
using Newtonsoft.Json;
using RensaNix.SyreTia.Data.Base;

namespace RensaNix.SyreTia.Data.BattleLearn
{
    [CreateAssetMenu(menuName = "Container/BattleLearnDataContainer")]
    public class BattleLearnDataContainer : BaseDataContainer<BattleLearnData>
    {

    }
    
    [Serializable]
    public class BattleLearnData
    {
        public int MonsterId;

        [TableList(DrawScrollView = false, AlwaysExpanded = true)]
        public List<Vector3Int> CardDatas;

        [ShowLocalization]
        public List<LocalizedString> Tips;
    }
}
