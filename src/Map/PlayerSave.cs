/*
 * Serializable save record of the player's map progress. A new instance holds default values until
 * Init copies the starting time and starve values from GameDef.
 */
using System;
using System.Collections.Generic;
using RensaNix.SyreTia.Data.Equip;
using UnityEngine;

namespace RensaNix.SyreTia.Map
{
    [Serializable]
    public class PlayerSave
    {
        public float time;
        public int money;

        public float starve;
        public int deadTimes;
        public int bossIndex;

        public int level;
        public int battleCounter;
        public List<ArchiveEquipmentData> unlockEquipsTT;
        public List<float> foreverEventValue;
        public Heritage heritageInstance;

        public PlayerSave()
        {

        }

        public void Init()
        {
            // Requires GameDef.Get to exist, since Value on the null result throws.
            time = (GameDef.Get?.InitTime).Value;
            starve = (GameDef.Get?.InitStarve).Value;
        }
    }
}
