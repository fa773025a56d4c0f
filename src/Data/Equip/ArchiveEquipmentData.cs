/*
 * Holds a saved equipment record and rebuilds live equipment from it through the DataManager.
 * CastToEquipmentEntity looks up the EquipmentData for the Id and Level pair and has the
 * DataManager build an entity from it with the stored Seed. It then restores the lock count and
 * lays the saved passive states over the new abilities slot by slot. ToGenerateEquipment seeds
 * ZzRandom with the same Seed before it rolls the stat ranges.
 */
using System;
using System.Collections.Generic;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Item.Equipment;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Data.Equip
{
    public class ArchiveEquipmentData
    {
        /// <summary>
        /// Saved state of one passive ability slot, matched to the entity's abilities by list
        /// position.
        /// </summary>
        [Serializable]
        public class PassiveStatus
        {
            public bool IsEffective;
            public int Index;
        }

        public class GenerateEquipment
        {
            public int Id;
            public int Hp;
            public int Attack;
            public float Crit;
            public int InitArmor;
        }

        public int Id;
        public int Level;
        public int Seed;
        public int LockCount;
        public List<PassiveStatus> PassiveStatuses = new List<PassiveStatus>();

        public EquipmentEntity CastToEquipmentEntity()
        {
            var data = GameManagerEntry.GetManager<DataManager>();
            EquipmentData equipmentData = data.GetEquipmentData(Id, Level);
            var res = data.CastToEquipmentEntity(equipmentData, Seed);
            res.InitLockCount(LockCount);

            // Saved statuses are matched by position. If the entity has 3 passive abilities and
            // only 2 were saved, slot 2 falls to the else branch.
            for (var i = 0; i < res.PassiveAbilities.Count; ++i)
            {
                if (PassiveStatuses.Count > i)
                {
                    res.PassiveAbilities[i].IsEffective = PassiveStatuses[i].IsEffective;
                    res.PassiveAbilities[i].Index = PassiveStatuses[i].Index;
                }
                else
                {
                    // Slots with no saved entry become effective with Index -1.
                    res.PassiveAbilities[i].IsEffective = true;
                    res.PassiveAbilities[i].Index = -1;
                }
            }

            return res;
        }

        public GenerateEquipment ToGenerateEquipment()
        {
            var data = GameManagerEntry.GetManager<DataManager>();
            EquipmentData equipmentData = data.GetEquipmentData(Id, Level);
            // Seeding first ties the four rolls below to Seed. The initializer runs in source
            // order (Attack, Hp, Crit, InitArmor), so reordering it changes which roll each stat
            // gets.
            ZzRandom.InitState(Seed);
            return new GenerateEquipment
            {
                Id = equipmentData.Id,
                Attack = equipmentData.Attack.GetRandomValue(),
                Hp = equipmentData.Hp.GetRandomValue(),
                Crit = equipmentData.Crit.GetRandomValue(),
                InitArmor = equipmentData.InitArmor.GetRandomValue()
            };
        }
        
    }
}
