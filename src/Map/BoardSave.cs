/*
 * Holds the saved state of a map board: the current center as a Vector3, the seeds for map, event
 * and dice creation, two death flags, a node id, battle and equipment counters, and round and
 * reward state. The constructor sets the defaults, and Print puts every field into one text.
 */
using UnityEngine;

namespace RensaNix.SyreTia.Map
{
    public class BoardSave
    {
        public Vector3 CurCenter;
        public int SeedCreateMap;
        public int SeedCreateEvt;
        public int SeedCreateDice;
        public bool AfterDead;
        public bool RealDead;
        public int NodeId;

        public int RandomBattleCounter;
        public int EquipCounter;
        public int GetEquipProbability;

        public int CurRound;
        public int RewardCount;
        public bool LastOneIsBattle;

        /// <summary>
        /// AfterDead and RealDead start true and CurRound starts at -1, while the counters and
        /// seeds start at 0; SeedCreateDice is not assigned here and keeps the C# default of 0.
        /// </summary>
        public BoardSave()
        {
            CurCenter = new Vector3();
            SeedCreateMap = 0;
            SeedCreateEvt = 0;
            AfterDead = true;
            RealDead = true;
            NodeId = 0;

            RandomBattleCounter = 0;
            EquipCounter = 0;
            GetEquipProbability = 0;

            CurRound = -1;
            RewardCount = 0;
            LastOneIsBattle = false;
        }

        /// <summary>
        /// Builds one line per field into str; each Format puts the earlier text, a space, the
        /// label, a space and the value, so each line after the first starts with a space.
        /// </summary>
        public void Print()
        {
            string str = string.Empty;
            str = string.Format("{0} {1} {2}\n", str, "CurCenter:", CurCenter);
            str = string.Format("{0} {1} {2}\n", str, "SeedCreateMap:", SeedCreateMap);
            str = string.Format("{0} {1} {2}\n", str, "SeedCreateEvt:", SeedCreateEvt);
            str = string.Format("{0} {1} {2}\n", str, "AfterDead:", AfterDead);
            str = string.Format("{0} {1} {2}\n", str, "RealDead:", RealDead);
            str = string.Format("{0} {1} {2}\n", str, "NodeId:", NodeId);
            str = string.Format("{0} {1} {2}\n", str, "RandomBattleCounter:", RandomBattleCounter);
            str = string.Format("{0} {1} {2}\n", str, "EquipCounter:", EquipCounter);
            str = string.Format("{0} {1} {2}\n", str, "GetEquipProbability:", GetEquipProbability);
            str = string.Format("{0} {1} {2}\n", str, "CurRound:", CurRound);
            str = string.Format("{0} {1} {2}\n", str, "RewardCount:", RewardCount);
            str = string.Format("{0} {1} {2}\n", str, "LastOneIsBattle:", LastOneIsBattle);
        }
    }
}
