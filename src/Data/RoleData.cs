/*
 * Holds a preset character definition as edited in the inspector: base stats, card points,
 * starting passive, active and dice abilities, and lists of reward and equipment ids. Each nested
 * preset class stores an ability id with its parameters. The passive and active presets also
 * expose that id cast to their ability enum.
 */
using System.Collections.Generic;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Attributes;
using RensaNix.SyreTia.Data.Base;
using Sirenix.OdinInspector;
using UnityEngine;

namespace RensaNix.SyreTia.Data
{
    [System.Serializable]
    public class RoleData
    {
        [System.Serializable]
        public class PresetPassiveAbility
        {
            [LinkPassiveAbility]
            public int Id;
            
            public float[] Parameters;

            /// <summary>
            /// This is a plain cast, so an id with no matching enum member still converts and
            /// yields an unnamed enum value.
            /// </summary>
            public PassiveAbilityType Type =>(PassiveAbilityType) Id;
        }

        [System.Serializable]
        public class PresetActiveAbility
        {
            [LinkActiveAbility]
            public int Id;

            public float[] Parameters;
            
            [Sirenix.OdinInspector.VerticalGroup("Level")]
            public int CurrentLevel;

            [Sirenix.OdinInspector.VerticalGroup("Level")]
            public int MaxLevel;
            
            public ActiveAbilityType Type =>(ActiveAbilityType) Id;
        }
        
        [System.Serializable]
        public class PresetDiceAbility
        {
            [LinkDiceAbility]
            public int Id;
            
            public float[] Parameters;

            public int Num;
        }
        
        public string Name;
        public int ClassId;
        
        public int BaseHp;
        public int BaseAttack;
        
        /// <summary>
        /// Range(0,1) limits the inspector value to between 0 and 1.
        /// </summary>
        [Range(0,1)]
        public float Crit;
        /// <summary>
        /// The initializers give new entries a crit multiple of 1.5 and a damage-taken value of
        /// -0.25 while defending; values already saved in an asset keep their own numbers.
        /// </summary>
        public float CritMultiple=1.5f;
        public int InitArmor;
        public float DefenseDamageTaken=-0.25f;
        
        [Sirenix.OdinInspector.TableList]
        public List<CardPointData> CardPointDatas;
        
        [Sirenix.OdinInspector.TableList]
        public List<PresetPassiveAbility> PassiveAbilities;
        [Sirenix.OdinInspector.TableList]
        public List<PresetActiveAbility> ActiveAbilities;
        [Sirenix.OdinInspector.TableList]
        public List<PresetDiceAbility> DiceAbilities;
        
        /// <summary>
        /// Rewards and Equipments hold bare ids, unlike ArchiveRoleData, which stores each reward
        /// together with its seeds.
        /// </summary>
        public List<int> Rewards;

        public List<int> Equipments;


    }
}
