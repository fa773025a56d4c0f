/*
 * Maps each ability type enum value to the class that implements it, and builds new instances on
 * request. Init, run from Start or called directly, uses reflection on the assembly of each base
 * class (dice, passive, active) to find subclasses. It creates a throwaway instance of each
 * subclass to read its Type property and stores type-to-class pairs in three dictionaries. The
 * Create methods look up the class, instantiate it with Activator and set the caller's id (and,
 * for passive abilities, the attach type). Every Create call needs Init to have run first, since
 * the dictionaries are null until then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RensaNix.SyreTia.Ability.Active;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.GameFramework.Base;

namespace RensaNix.SyreTia.Ability
{
    /// <summary>
    /// Adds up five integer scores. Add sums another evaluation into this one, field by field,
    /// changing this instance and leaving the argument as it was.
    /// </summary>
    public class AbilityEvaluation
    {
        public int Point;
        public int SelfHp;
        public int EnemyHp;
        public int SelfAttack;
        public int EnemyAttack;

        public void Add(AbilityEvaluation other)
        {
            Point += other.Point;
            SelfHp += other.SelfHp;
            EnemyHp += other.EnemyHp;
            SelfAttack += other.SelfAttack;
            EnemyAttack += other.EnemyAttack;
        }
    }

    public class AbilityManager : GameManagerComponent
    {
        public Color HighlightColor;
        public Color ConditionHighlightColor;
        
        private Dictionary<DiceAbilityType, Type> _diceAbilityCache;
        private Dictionary<PassiveAbilityType, Type> _passiveAbilityCache;
        private Dictionary<ActiveAbilityType, Type> _activeAbilityCache;

        private void Start()
        {
            Init();
        }

        /// <summary>
        /// Rebuilds all three caches from scratch; calling it again replaces the dictionaries
        /// rather than merging into them.
        /// </summary>
        public void Init()
        {
            LoadDiceAbility();
            LoadPassiveAbility();
            LoadActiveAbility();
        }

        private void LoadDiceAbility()
        {
            _diceAbilityCache = new Dictionary<DiceAbilityType, Type>();
            // IsSubclassOf also matches indirect subclasses. Each match must be concrete and have
            // a public parameterless constructor for Activator.CreateInstance to succeed.
            var types = typeof(BaseDiceAbility).Assembly.GetTypes().Where(type => type.IsSubclassOf(typeof(BaseDiceAbility)));
            foreach (var type in types)
            {
                var value = ((BaseDiceAbility)Activator.CreateInstance(type)).Type;
                // A repeated Type value is logged first; Dictionary.Add then throws
                // ArgumentException for the duplicate key, so loading stops at that class.
                if (_diceAbilityCache.ContainsKey(value))
                {
                    Debug.LogError(string.Format("Already has Dice Type {0}", (int)value));
                }
                _diceAbilityCache.Add(value, type);
            }
        }

        private void LoadPassiveAbility()
        {
            _passiveAbilityCache = new Dictionary<PassiveAbilityType, Type>();
            var types = typeof(BasePassiveAbility).Assembly.GetTypes().Where(type => type.IsSubclassOf(typeof(BasePassiveAbility)));
            foreach (var type in types)
            {
                var value = ((BasePassiveAbility)Activator.CreateInstance(type)).Type;
                // No log comes before this, unlike dice loading; a duplicate Type throws straight
                // from Add.
                _passiveAbilityCache.Add(value, type);
            }
        }

        private void LoadActiveAbility()
        {
            _activeAbilityCache = new Dictionary<ActiveAbilityType, Type>();
            var types = typeof(BaseActiveAbility).Assembly.GetTypes().Where(type => type.IsSubclassOf(typeof(BaseActiveAbility)));
            foreach (var type in types)
            {
                var value = ((BaseActiveAbility)Activator.CreateInstance(type)).Type;
                _activeAbilityCache.Add(value, type);
            }
        }

        public BaseDiceAbility CreateDiceAbility(DiceAbilityType type, int id)
        {
            // Throws KeyNotFoundException if no loaded class reports this type.
            var instanceType = _diceAbilityCache[type];

            var instance = (BaseDiceAbility)Activator.CreateInstance(instanceType);
            instance.Id = id;
            return instance;
        }

        public BasePassiveAbility CreatePassiveAbility(int id, PassiveAbilityType type, BasePassiveAbility.PassiveAbilityAttachType abilityAttach)
        {
            // This only logs; the indexer below still throws KeyNotFoundException for an unknown
            // type.
            if (!_passiveAbilityCache.ContainsKey(type))
            {
                Debug.LogError("Can't find passive type:" + type);
            }
            var instanceType = _passiveAbilityCache[type];

            var instance = (BasePassiveAbility)Activator.CreateInstance(instanceType);
            instance.AttachType = abilityAttach;
            instance.Id = id;
            return instance;
        }

        public BaseActiveAbility CreateActiveAbility(ActiveAbilityType type)
        {
            var instanceType = _activeAbilityCache[type];
            // Unlike the other two factories, this sets nothing on the new instance.
            return (BaseActiveAbility)Activator.CreateInstance(instanceType);
        }
    }
}
