/*
 * Asset-menu container of character class records. Each record holds base stats, an image and a
 * model, card point data, and a list of active abilities with a start level and a max level.
 * ToArchiveRoleData builds a new archive role from the class, with one active ability picked by
 * list index. GetActiveAbilityIndex turns an ability id into such an index. Odin grouping and
 * column attributes control how each record shows in the inspector.
 */
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using RensaNix.SyreTia.Ability.Condition;
using RensaNix.SyreTia.Attributes;
using RensaNix.SyreTia.Data.Base;
using UnityEngine;
using I2.Loc;

namespace RensaNix.SyreTia.Data.Class
{
    [CreateAssetMenu(menuName = "Container/ClassData")]
    public class ClassDataContainer : BaseDataContainer<ClassData>
    {
        
    }
    
    [Serializable]
    public class ClassData
    {
        [TableColumnWidth(100, true)]
        public int Id;

        [TableColumnWidth(200, true), VerticalGroup("Attribute"), ShowLocalization]
        public LocalizedString Name;
        
        [VerticalGroup("Attribute")]
        public int Hp;

        [VerticalGroup("Attribute")]
        public int Attack;

        [VerticalGroup("Attribute")]
        public float Crit;

        [VerticalGroup("Attribute")]
        public int InitArmor;

        [VerticalGroup("Attribute")]
        public float CritMultiple;

        [VerticalGroup("Attribute")]
        public float DefenseDamageTaken;

        [VerticalGroup("Resources"), TableColumnWidth(200, true), PreviewField(100, ObjectFieldAlignment.Center), HideLabel, Title("Image", null, TitleAlignments.Centered)]
        public Texture2D Image;
        
        [VerticalGroup("Resources"), AssetsOnly, HideLabel, Title("Model", null, TitleAlignments.Centered)]
        public GameObject Model;

        [TableColumnWidth(400, true), TableList(DrawScrollView = false, AlwaysExpanded = true)]
        public List<CardPointData> CardPointDatas;

        [TableColumnWidth(650, true), TableList(DrawScrollView = false, AlwaysExpanded = true)]
        public List<LevelValueData> ActiveAbilities;

        public ArchiveRoleData ToArchiveRoleData(int activeAbilityIndex)
        {
            // CurrentHp starts equal to BaseHp. CardPointDatas is assigned from the class record
            // as is, and DiceAbilities is left null.
            var roleData = new ArchiveRoleData
            {
                Class = Id,
                CurrentHp = Hp,
                BaseHp = Hp,
                BaseAttack = Attack,
                Crit = Crit,
                CardPointDatas = CardPointDatas,
                DiceAbilities = null,
                InitArmor = InitArmor,
                CritMultiple = CritMultiple,
                DefenseDamageTaken = DefenseDamageTaken
            };
            // With an empty list, no active ability is set on the role. Otherwise
            // activeAbilityIndex has to be a valid index, so passing the -1 that
            // GetActiveAbilityIndex returns for an unknown id throws.
            if (ActiveAbilities.Count > 0)
            {
                roleData.ActiveAbilities = new List<ArchiveRoleData.ArchiveActiveAbility> { new ArchiveRoleData.ArchiveActiveAbility()
                    {
                        // Only the chosen ability goes in, starting at StartLevel with its
                        // MaxLevel cap. Its Parameters are not carried over.
                        Id = ActiveAbilities[activeAbilityIndex].Id,
                        MaxLevel = ActiveAbilities[activeAbilityIndex].MaxLevel,
                        CurrentLevel = ActiveAbilities[activeAbilityIndex].StartLevel
                    }
                };
            }
            return roleData;
        }

        /// <summary>
        /// Linear search returning the first position whose Id matches, or -1 when none does; ids
        /// [4, 7] searched for 7 give 1.
        /// </summary>
        public int GetActiveAbilityIndex(int abilityId)
        {
            for (int i = 0; i < ActiveAbilities.Count; i++)
            {
                if (ActiveAbilities[i].Id == abilityId)
                {
                    return i;
                }
            }
            return -1;
        }
        
        /// <summary>
        /// Per-class active ability entry: ability id, parameter values, the level the ability
        /// starts at and the highest level it may reach.
        /// </summary>
        [Serializable]
        public class LevelValueData
        {
            [LinkActiveAbility]
            public int Id;

            public float[] Parameters;

            public int StartLevel;

            public int MaxLevel;
        }
    }
}
