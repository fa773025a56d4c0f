/*
 * Holds the per-level configuration asset for the map and the small serializable types it nests.
 * The fields cover path layout, random events, treasure pools, monsters by round segment, endless
 * mode pools, trees, placed props and object pool names. Code shown in these files reads only
 * TreasurePoolNum and NormalMonsters, in EventData. The segment lookup goes through
 * SegmentData.IsInSegment.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using I2.Loc;
using RensaNix.SyreTia.Data.Base;
using RensaNix.SyreTia.Map;
using RangeInt = RensaNix.SyreTia.Data.Base.RangeInt;

namespace RensaNix.SyreTia.Map
{
    [CreateAssetMenu(menuName = "DataBase/MapLevelData")]
    public class MapLevelData : ScriptableObjectP
    {
        #region new properties
        [FoldoutGroup("ID")]
        public int Id;
        [FoldoutGroup("CoinsAfterDead")]
        public int[] CoinsAfterDead;
        [FoldoutGroup("Path")]
        public bool IfRightAngle;
        [FoldoutGroup("Event")]
        public List<EventList> RandomEvents;
        [FoldoutGroup("Event")]
        public List<int> GainRandomEvents;
        [FoldoutGroup("Event")]
        public List<int> AfterStarveEvents;
        /// <summary>
        /// Non-golden treasure events copy this list. Values above 100 are equipment pool ids,
        /// others are prop pool ids, and -1 ends the list.
        /// </summary>
        [FoldoutGroup("Treasure")]
        public List<float> TreasurePoolNum;
        [FoldoutGroup("EndlessPool")]
        public EndlessPool EndlessPool;
        /// <summary>
        /// EventData uses the first segment whose range contains the current round, so order
        /// matters when ranges overlap.
        /// </summary>
        [FoldoutGroup("Monster")]
        public SegmentData[] NormalMonsters;

        [FoldoutGroup("Monster")]
        public int[] ElitesMonsters;
        [FoldoutGroup("Monster")]
        public int[] TreasureMonster;
        [FoldoutGroup("Monster")]
        public int[] Bosses;

        [FoldoutGroup("MaxEquipNum")]
        public int MaxEquipNum = 3;
        [FoldoutGroup("PathMaterial")]
        public int MaterialNum;
        [FoldoutGroup("Tree")]
        public int[] TreeNumList;
        [FoldoutGroup("Tree")]
        public int NumPerLine;
        [FoldoutGroup("Tree")]
        public float[] RatioList;
        [FoldoutGroup("Bg")]
        public float FloorTiling;
        [FoldoutGroup("Bg")]
        public float FloorGrayScale;
        [FoldoutGroup("Bg")]
        public int BgImageNum;

        #endregion

        #region original properties

        [FoldoutGroup("Path")]
        public List<PathGather> Pathmap = new List<PathGather>();
        [FoldoutGroup("Path")]
        public int RoundMax = 8;
        [FoldoutGroup("Path")]
        public int PathLong = 20;

        [FoldoutGroup("Monster")]
        public int RandomMonsterMax = 5;

        [FoldoutGroup("Tree")]
        public float TreeDist = 1;
        [FoldoutGroup("Tree")]
        public int[] TreeScale = new int[] { 8, 10 };

        [FoldoutGroup("Puts")]
        public float PutsDist = 2;
        [FoldoutGroup("Puts")]
        public List<NumberList> PutsNumList = new List<NumberList>();

        /// <summary>
        /// Names of object pools, given as plain strings and looked up by name.
        /// </summary>
        [FoldoutGroup("Pool name")]
        public string FloorPoolName = "FloorPool";
        [FoldoutGroup("Pool name")]
        public string TreePoolName = "TreePool";
        [FoldoutGroup("Pool name")]
        public string LandMarkPoolName = "LandMarkPool";
        [FoldoutGroup("Pool name")]
        public string BgPoolName = "BackGroundPool";
        [FoldoutGroup("Pool name")]
        public string CloudPoolName = "CloudPool";
        [FoldoutGroup("Pool name")]
        public string PutsPoolName = "PutsPool";

        #endregion

    }
    [Serializable]
    public class EventList
    {
        public List<int> list;
    }
    [Serializable]
    public class EventRange
    {
        public int Start;
        public int End;
    }

    [Serializable]
    public class PathGather
    {
        public List<int> PathIndexs = new List<int>();

        /// <summary>
        /// Builds a new list with the same indices, so changes to the copy's list leave this one
        /// unchanged.
        /// </summary>
        public PathGather Clone()
        {
            var pathGather = new PathGather();
            foreach (var num in PathIndexs)
            {
                pathGather.PathIndexs.Add(num);
            }
            return pathGather;
        }
    }
    [Serializable]
    public class Put
    {
        public string Name;
        public GameObject ObjSide;
        public GameObject ObjCenter;
        public List<GameObject> ObjList = new List<GameObject>();
        public int Radius = 8;

    }
    [Serializable]
    public class NumberList
    {
        public string Name;
        public int[] NumList;
    }
    [Serializable]
    public class SegmentData
    {
        public RangeInt Segment;
        public int[] Datas;

        /// <summary>
        /// Both ends are inclusive: a segment of 2..4 matches rounds 2, 3 and 4. If Start is
        /// greater than End, no index matches.
        /// </summary>
        public bool IsInSegment(int index)
        {
            return (index >= Segment.Start) && (index <= Segment.End);
        }
    }

    [Serializable]
    public class MaterialGroup
    {
        [FoldoutGroup("PathMaterial")]
        public Material[] MaterialList;
        [FoldoutGroup("PathMaterial")]
        public Material[] MaterialBrickList;
        [FoldoutGroup("PathMaterial")]
        public Material[] MaterialRandom;
    }
    [Serializable]
    public class TextureGroup
    {
        [FoldoutGroup("PathTexture")]
        public Texture[] Texture2DList;
        [FoldoutGroup("PathTexture")]
        public Texture[] Texture2DBrickList;
        [FoldoutGroup("PathTexture")]
        public Texture[] Texture2DRandom;
    }

    /// <summary>
    /// Pools used in endless mode. The float lists are wrapped in AList and the int lists in
    /// AListInt so that the nested lists can be serialized.
    /// </summary>
    [Serializable]
    public class EndlessPool
    {
        [FoldoutGroup("BossPool")]
        public List<AList> BossPool;
        [FoldoutGroup("TreasurePool")]
        public List<AList> TreasurePool;
        [FoldoutGroup("GoldenTreasurePool")]
        public List<AList> GoldenTreasurePool;
        [FoldoutGroup("GainPool")]
        public List<AListInt> GainPool;
        [FoldoutGroup("RewardPool")]
        public List<int> RewardPool;
        public int EliteAppearProbGain = 5;
        public int EliteAppearMaxNum = 3;
    }
    /// <summary>
    /// Wrapper that lets a list of int lists be serialized.
    /// </summary>
    [Serializable]
    public class AListInt
    {
        public List<int> list;
    }
    /// <summary>
    /// Wrapper that lets a list of float lists be serialized.
    /// </summary>
    [Serializable]
    public class AList
    {
        public List<float> list;
    }
}
