/*
 * Persistent player character: a RoleState paired with the chosen ClassId. Save copies the class,
 * current Hp, base attribute values, rewards, normal card points and active abilities into an
 * ArchiveRoleData, and Load rebuilds a PlayerRole through that data's CastToRoleState. The bind
 * methods attach or clear an equipment dice ability on the first normal card point whose loader
 * type matches.
 */
using System.Linq;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Active;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Base;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Item.Equipment;
using RensaNix.SyreTia.Map.Battle.Item;
using RensaNix.SyreTia.Utility;
using UnityEngine;

namespace RensaNix.SyreTia.Role
{
    public class PlayerRole
    {
        private RoleState _roleState;

        /// <summary>
        /// Key into DataManager.ClassCache; ClassName and the equipment filtering for monster drops
        /// both read it.
        /// </summary>
        public int ClassId;
        
        public PlayerRole(RoleState roleState)
        {
            _roleState = roleState;
        }
        
        public RoleState RoleState => _roleState;
        
        public string ClassName
        {
            get
            {
                var dataManager = GameManagerEntry.GetManager<DataManager>();
                return dataManager.ClassCache[ClassId].Name;
            }
        }

        public ArchiveRoleData Save()
        {
            var data = new ArchiveRoleData();
            data.Class = ClassId;
            // Hp is the only current value saved; the other attributes keep their base values, so
            // modifiers are not written to the archive.
            data.CurrentHp = _roleState.Hp;
            
            // The int casts drop any fraction, so a base Hp of 99.7 is saved as 99; Crit,
            // CritMultiple and DefenseDamageTaken stay floats.
            data.BaseHp = (int)_roleState.GetAttribute(AttributeName.Hp).BaseValue;
            data.BaseAttack = (int)_roleState.GetAttribute(AttributeName.Attack).BaseValue;
            data.Crit = _roleState.GetAttribute(AttributeName.Crit).BaseValue;
            data.InitArmor = (int)_roleState.GetAttribute(AttributeName.InitArmor).BaseValue;
            data.CritMultiple = _roleState.GetAttribute(AttributeName.CritMultiple).BaseValue;
            data.DefenseDamageTaken = _roleState.GetAttribute(AttributeName.DefenseDamageTaken).BaseValue;
            
            // Dice abilities are not stored here; bindings travel with the card point data saved
            // below.
            data.DiceAbilities = null;
            
            data.Rewards = new System.Collections.Generic.List<ArchiveRoleData.ArchiveReward>();
            foreach (RewardEntity rewardEntity in _roleState.RewardEntities)
            {
                data.Rewards.Add(rewardEntity.ToArchive());
            }
            data.CardPointDatas = _roleState.NormalCardPointDatas.Select(cardPoint => cardPoint.ToCardPointData()).ToList();
            // Active abilities are stored by the integer value of their Type together with their
            // current and maximum level.
            data.ActiveAbilities = _roleState.ActiveAbilities.Select(ability => new ArchiveRoleData.ArchiveActiveAbility()
            {
                Id = (int)ability.Type,
                CurrentLevel = ability.CurrentLevel,
                MaxLevel = ability.MaxLevel,
            }).ToList();
            return data;
        }

        public static PlayerRole Load(ArchiveRoleData data)
        {
            return data.CastToRoleState();
        }

        public void BindDiceAbility(int diceLoaderType, EquipmentEntity equipment)
        {
            UnityEngine.Debug.Log($"#Bind# Bind diceLoaderType: {diceLoaderType} equipment: {equipment.Id}");
            // First throws if no normal card point has this loader type, and only the first match
            // is bound even when several share the type.
            CardPointEntity firstConvertAbleCardData = _roleState.NormalCardPointDatas
                .First(cardPoint => (int)cardPoint.LoaderType == diceLoaderType);
            // Only the equipment's first dice ability is bound, so the equipment needs at least
            // one.
            firstConvertAbleCardData.BindAbility = equipment.DiceAbilities[0].Id;
        }

        public void UnbindDiceAbility(int diceLoaderType)
        {
            UnityEngine.Debug.Log($"#Bind# UnBind diceLoaderType: {diceLoaderType}");
            CardPointEntity data = _roleState.NormalCardPointDatas
                .First(cardPoint => (int)cardPoint.LoaderType == diceLoaderType);
            // Zero clears the binding; like binding, it touches only the first card point of the
            // given loader type and throws if none exists.
            data.BindAbility = 0;
        }
    }
}
