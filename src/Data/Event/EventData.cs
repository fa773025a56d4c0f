/*
 * Defines random map events and how they are set up for a run. Clone copies a template row, then
 * InitEvent picks one quest and one sentence and rewrites otherParams by type. Type 3 turns pool
 * ids into rolled equipment and prop rewards. Type 1 swaps a -1 monster placeholder for a monster
 * picked by round. TriggerNodeEvent later reads the rewritten otherParams to start a battle or
 * pass parameters to the EventManager. Setup reads shared state from BoardManager, DataManager and
 * ChristinaManager, so those managers must be ready before Clone is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using Sirenix.OdinInspector;
using UnityEngine;
using RensaNix.SyreTia.Attributes;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Data.Base;
using RensaNix.SyreTia.Data.Pool;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Christina;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;
using Random = UnityEngine.Random;

namespace RensaNix.SyreTia.Data.Event
{
    /// <summary>
    /// Asset that holds the editable list of event templates.
    /// </summary>
    [CreateAssetMenu(menuName = "DataBase/EventData")]
    public class EventDataList : ScriptableObjectP
    {
        public List<EventData> Datas;
    }

    [Serializable]
    public class EventData
    {
        [TableColumnWidth(70)] public int index = 0;
        [Multiline(4), TableColumnWidth(100)] public string desc;
        /// <summary>
        /// Type codes handled in this file: 1 is a battle, 3 is treasure, and 4 passes its sentence
        /// and otherParams to the EventManager.
        /// </summary>
        [TableColumnWidth(70)] public int type = 6;
        [TableColumnWidth(70)] public int needMoney = 0;
        /// <summary>
        /// For type 1, index 0 is the monster id, and -1 asks SetBattleIndex to pick one. For type
        /// 3 the array holds pool ids ending at -1, and SetItems replaces it.
        /// </summary>
        [TableColumnWidth(200)] public float[] otherParams = new float[5] { -1, 0, 0, 0, 0 };
        [TableColumnWidth(70)] public bool force = false;
        [TableColumnWidth(70)] public bool bGolden = false;
        [TableColumnWidth(70)] public bool bRandom = false;
        [TableColumnWidth(70)] public bool bEventNode = false;
        [ShowLocalization] public LocalizedString[] quest = null;
        [ShowLocalization] public LocalizedString[] sentences = null;
        [TableColumnWidth(70)] public int probability = 0;

        /// <summary>
        /// Copies the template's fields, then runs InitEvent on the copy so each clone makes its
        /// own random picks. Arrays are cloned so that the rewrites in InitEvent leave the template
        /// unchanged.
        /// </summary>
        public EventData Clone()
        {
            EventData data = new EventData();

            data.index = index;
            data.type = type;
            data.needMoney = needMoney;
            data.otherParams = (float[])otherParams.Clone();
            data.force = force;
            data.bGolden = bGolden;
            data.bRandom = bRandom;
            data.bEventNode = bEventNode;
            if (quest != null)
            {
                data.quest = (LocalizedString[])quest.Clone();
            }
            if (sentences != null)
            {
                data.sentences = (LocalizedString[])sentences.Clone();
            }
            data.InitEvent();
            return data;
        }

        public void TriggerNodeEvent(bool bBoss)
        {
            if (type == 3)
            {
                //事件中点击再生成
            }
            else if (type == 1)
            {
                // Starts the battle, then replaces the pending monster list with the single id
                // that SetBattleIndex stored in otherParams[0].
                RensaNix.SyreTia.GameFramework.Base.GameManagerEntry.GetManager<RensaNix.SyreTia.Map.ControlDayTime>().EnterBattle();
                GameManagerEntry.GetManager<BattleManager>().BattleMonsters.Clear();
                GameManagerEntry.GetManager<BattleManager>().BattleMonsters.Add((int)otherParams[0]);
            }
            else if (type == 4)
            {
                // Passes the first sentence, which InitEvent has cut to one entry, or null if
                // there is none.
                RensaNix.SyreTia.GameFramework.Base.GameManagerEntry.GetManager<RensaNix.SyreTia.Map.EventManager>().SetEvents(sentences != null && sentences.Length > 0 ? sentences[0] : null, otherParams);
            }
        }

        /// <summary>
        /// The integer Random.Range excludes its upper bound, so any index of each array can be
        /// picked. Each array is then cut to one element.
        /// </summary>
        private void InitEvent()
        {
            if (quest != null && quest.Length > 0)
            {
                quest = new LocalizedString[1] { quest[UnityEngine.Random.Range(0, quest.Length)] };
            }
            if (sentences != null && sentences.Length > 0)
            {
                sentences = new LocalizedString[1] { sentences[UnityEngine.Random.Range(0, sentences.Length)] };
            }
            SetItems();
            SetBattleIndex();
        }

        /// <summary>
        /// Returns a new shuffled list and leaves the input unchanged. Each item is inserted at a
        /// random position among those already placed, so [a,b] can come out as [a,b] or [b,a].
        /// </summary>
        public List<T> Scramble<T>(List<T> list)
        {
            List<T> ret = new List<T>();

            for (int i = 0; i < list.Count; i++)
            {
                // The upper bound ret.Count + 1 is exclusive, which allows inserting at the end as
                // well.
                int randomIndex = UnityEngine.Random.Range(0, ret.Count + 1);
                ret.Insert(randomIndex, list[i]);
            }
            return ret;
        }

        /// <summary>
        /// For type 3 events only, replaces otherParams with the rolled rewards in the form [equip
        /// codes..., -1, prop ids...].
        /// </summary>
        private void SetItems()
        {
            BoardManager manager = GameManagerEntry.GetManager<BoardManager>();
            if (type == 3)
            {
                // Golden treasure keeps the pool ids authored on the event. Other treasure takes
                // them from the level's TreasurePoolNum.
                if (bGolden != true)
                {
                    otherParams = manager.LevelData.TreasurePoolNum.ToArray();
                }

                DataManager data = GameManagerEntry.GetManager<DataManager>();
                PlayerRole player = GameManagerEntry.GetManager<ChristinaManager>().PlayerRole;
                List<int> equipPools = new List<int>();
                List<int> propPools = new List<int>();

                foreach (var pool in otherParams)
                {
                    // A -1 pool ends the list of pool ids.
                    if (pool == -1)
                    {
                        break;
                    }

                    // Ids above 100 are equipment pools and the rest are prop pools. For example,
                    // 101 goes to equipment and 5 goes to props.
                    if (pool > 100)
                        equipPools.Add((int)pool);
                    else
                        propPools.Add((int)pool);
                }

                List<float> equipTempCache = new List<float>();
                if (equipPools != null)
                {
                    List<float> realEquipTempCache = new List<float>();

                    IReadOnlyDictionary<int, LevelItemPoolData> dropPool = data.EquipmentPoolCache;

                    foreach (var equipDropPool in equipPools)
                    {
                        if (!dropPool.ContainsKey(equipDropPool))
                        {
                            Debug.LogError($"Can't find equip pool {equipDropPool}");
                            continue;
                        }

                        // Only drops suitable for the player's class are rolled.
                        List<LevelItemDropData> suitables = data.FilterEquipment(dropPool[equipDropPool].Pool, player.ClassId);

                        foreach (LevelItemDropData ldd in suitables)
                        {
                            // Each drop is rolled on its own, so any number can pass. Random.value
                            // can reach 1, so a probability of 1 always passes.
                            if (UnityEngine.Random.value <= ldd.Probability)
                            {
                                // Stores id and level as one code. Id 12 at level 3 becomes 123,
                                // which stays unique only while level is below 10.
                                realEquipTempCache.Add(ldd.Id * 10 + ldd.Level);
                            }
                        }
                    }
                    realEquipTempCache = Scramble(realEquipTempCache);
                    equipTempCache.AddRange(realEquipTempCache);
                }
                // At most three equipment rewards are kept, chosen after the shuffle.
                equipTempCache = equipTempCache.Take(3).ToList();

                List<float> propTempCache = new List<float>();
                if (propPools != null)
                {
                    IReadOnlyDictionary<int, BaseItemPoolData> propDropPool = data.PropPoolCache;

                    foreach (var propPoolId in propPools)
                    {
                        if (!propDropPool.ContainsKey(propPoolId))
                        {
                            Debug.LogError($"Can't find prop pool {propPoolId}");
                            continue;
                        }

                        foreach (ItemDropData idd in propDropPool[propPoolId].Pool)
                        {
                            if (UnityEngine.Random.value <= idd.Probability)
                            {
                                propTempCache.Add(idd.Id);
                            }
                        }
                    }
                }
                // Props are not shuffled, so the first five that pass in pool order are kept.
                propTempCache = propTempCache.Take(5).ToList();

                // Equipment codes 123 and 45 with prop 7 give [123, 45, -1, 7]. With no rewards at
                // all the result is [-1, 0].
                if ((equipTempCache.Count > 0) || (propTempCache.Count > 0))
                {
                    equipTempCache.Add(-1);
                    equipTempCache.AddRange(propTempCache);
                }
                else
                {
                    equipTempCache.Add(-1);
                    equipTempCache.Add(0);
                }

                otherParams = equipTempCache.ToArray();
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// For type 1 with a -1 placeholder, picks a random monster id from the first
        /// NormalMonsters segment that contains the current round. If no segment matches, it uses
        /// 1.
        /// </summary>
        private void SetBattleIndex()
        {
            if (type == 1)
            {
                if (otherParams[0] == -1)
                {
                    BoardManager manager = RensaNix.SyreTia.GameFramework.Base.GameManagerEntry.GetManager<RensaNix.SyreTia.Map.BoardManager>();
                    var mapData = manager.LevelData;
                    int curRound = manager.GetCurrentRound();

                    var logic = mapData.NormalMonsters;

                    foreach (var segment in logic)
                    {
                        if (segment.IsInSegment(curRound))
                        {
                            // The upper bound is exclusive, so any entry of Datas can be picked.
                            int val = UnityEngine.Random.Range(0, segment.Datas.Length);

                            otherParams[0] = segment.Datas[val];
                            return;
                        }
                    }

                    otherParams[0] = 1;
                }
            }
        }
    }
}
