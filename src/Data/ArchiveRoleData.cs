/*
 * Stores a player character in a form Newtonsoft.Json can save, and rebuilds a live PlayerRole
 * from it. CastToRoleState looks up the saved class id in the DataManager class cache, which
 * supplies the name, the image and the active ability parameter table. It builds a RoleState from
 * the stored stats and wraps it in a PlayerRole. It then adds card points, rewards, dice
 * abilities, passive abilities and active abilities, in that order. The nested archive classes
 * keep only ids, levels, seeds and parameters. DataManager and AbilityManager must already be
 * registered with GameManagerEntry, because GetManager returns null otherwise.
 */
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Active;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Data.Base;
using RensaNix.SyreTia.Data.Class;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map.Battle.Item;
using RensaNix.SyreTia.Role;
using Newtonsoft.Json;

namespace RensaNix.SyreTia.Data
{
    [JsonObject]
    public class ArchiveRoleData
    {
        [JsonObject]
        public class ArchivePassiveAbility
        {
            public int Id;
            public float[] Parameters;
        }

        [JsonObject]
        public class ArchiveActiveAbility
        {
            public int Id;
            public int MaxLevel;
            /// <summary>
            /// Defaults to 1, so an archive whose JSON leaves this value out restores the ability
            /// at level one.
            /// </summary>
            public int CurrentLevel = 1;
        }

        [JsonObject]
        public class ArchiveReward
        {
            public int Id;
            public List<int> Seeds;
            /// <summary>
            /// One seed is kept per merge, so a reward holding three seeds reports a MergeTime of
            /// 3.
            /// </summary>
            public int MergeTime => Seeds.Count;
        }
        
        public int Class;
        public int CurrentHp;
        public int BaseHp;
        public int BaseAttack;
        public float Crit;
        public int InitArmor;
        public float CritMultiple;
        public float DefenseDamageTaken;
        public List<CardPointData> CardPointDatas;
        public List<DiceAbilityValueData> DiceAbilities;
        public List<ArchivePassiveAbility> PassiveAbilities;
        public List<ArchiveActiveAbility> ActiveAbilities;
        public List<ArchiveReward> Rewards;
        
        public PlayerRole CastToRoleState()
        {
            DataManager db = GameManagerEntry.GetManager<DataManager>();
            // The indexer lookup on the class cache uses the saved class id; the same class entry
            // later supplies the parameters for every active ability.
            ClassData classData = db.ClassCache[Class];
            
            RoleState roleState = new RoleState(classData.Name,
                BaseHp, BaseAttack, Crit, InitArmor,
                CritMultiple, DefenseDamageTaken);

            PlayerRole playerRole = new PlayerRole(roleState);
            playerRole.ClassId = Class;
            
            roleState.Image = classData.Image;
            roleState.SetCardPoint(CardPointDatas.Select(data => data.ToPointAmountValue()).ToList());
            // Rewards and the three ability lists are optional: a null list is skipped, and the
            // role then has none of those entries.
            if (Rewards != null)
            {
                foreach (ArchiveReward archiveReward in Rewards)
                {
                    RewardEntity rewardEntity = RewardEntity.ToEntity(archiveReward);
                    roleState.AddReward(rewardEntity, false);
                }
            }

            {
                AbilityManager am = GameManagerEntry.GetManager<AbilityManager>();
                
                if (DiceAbilities != null)
                {
                    foreach (DiceAbilityValueData dav in DiceAbilities)
                    {
                        // Saved dice abilities are recreated with the Equip attach type, their
                        // stored parameters and their attach count.
                        DiceAbility da = DiceAbility.Create(DiceAbility.AttachType.Equip, dav.Id, dav.Parameters,dav.AttachNum);
                        roleState.AddDiceAbility(da);
                    }
                }
                if (PassiveAbilities != null)
                {
                    foreach (ArchivePassiveAbility apav in PassiveAbilities)
                    {
                        PassiveAbilityValueData pav = new PassiveAbilityValueData
                        {
                            Id = apav.Id,
                            Parameters = apav.Parameters
                        };
                        // Each archived passive is rebuilt through a PassiveAbilityValueData that
                        // carries the saved id and parameters, using the Attach attach type.
                        BasePassiveAbility bpa = BasePassiveAbility.Create(pav,pav.Parameters,
                            BasePassiveAbility.PassiveAbilityAttachType.Attach);
                        roleState.InstallPassiveAbility(bpa);
                    }
                }
                if (ActiveAbilities != null)
                {
                    for (int index = 0; index < ActiveAbilities.Count; index++)
                    {
                        ArchiveActiveAbility aaa = ActiveAbilities[index];
                        // The saved id is cast to ActiveAbilityType to choose the ability to
                        // create; the saved max and current levels then replace whatever the new
                        // instance started with.
                        BaseActiveAbility baa = am.CreateActiveAbility((ActiveAbilityType) aaa.Id);
                        baa.MaxLevel = aaa.MaxLevel;
                        baa.CurrentLevel = aaa.CurrentLevel;
                        // A mismatch here is only logged. The parameters below are still taken
                        // from the class's level data matched by the archived id, not from the
                        // archive, so editing class data changes restored abilities.
                        if (classData.ActiveAbilities.All(ability => ability.Id != baa.Id))
                        {
                            Debug.LogError($"class {classData.Id} don't contain Active Id{baa.Id}");
                        }

                        ClassData.LevelValueData lvd = classData.ActiveAbilities.First(ability => ability.Id == aaa.Id);
                        baa.ParseParameters(lvd.Parameters);
                        roleState.InstallActiveAbility(baa);
                    }
                }

                return playerRole;
            }
        }
        
    }

}
