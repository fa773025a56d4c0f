/*
 * Abstract attribute that keeps lists of modifiers grouped by ModifierType and tells listeners
 * when its value changes. Subclasses define the name, the current, maximum and base values and how
 * UpdateValues combines them; every add, remove or clear of a modifier calls UpdateValues right
 * away. Equipment and Round lists exist from construction, and other types are created on their
 * first AddModifier. Listeners share a single event that Release empties.
 */
using System;
using System.Collections.Generic;

namespace RensaNix.SyreTia.Role
{
    public abstract class RoleAttribute
    {
        protected Dictionary<ModifierType, List<AttributeModifier>> _dictAttributeModifiers;
        protected float MinValue { get; set; }

        protected RoleAttribute()
        {
            _dictAttributeModifiers = new Dictionary<ModifierType, List<AttributeModifier>>();
            // These two types always have a list, so the get, contains and clear calls work for
            // them before any modifier is added.
            _dictAttributeModifiers.Add(ModifierType.Equipment, new List<AttributeModifier>());
            _dictAttributeModifiers.Add(ModifierType.Round, new List<AttributeModifier>());
        }

        public abstract AttributeName Name { get; }

        public abstract float CurrentValue { get; set; }
        public abstract float MaxValue { get; protected set; }
        public abstract float BaseValue { get; set; }
        
        public abstract void UpdateValues();
        
        private event EventHandler<AttributeChangeEventArgs> _attributeChangeListener;

        public void Release()
        {
            _attributeChangeListener = null;
        }

        public void AddModifier(ModifierType type, AttributeModifier modifier)
        {
            if (!_dictAttributeModifiers.ContainsKey(type))
            {
                _dictAttributeModifiers.Add(type, new List<AttributeModifier>());
            }
            // The owner is set before the modifier joins the list and UpdateValues runs, so it
            // points at this attribute during recalculation.
            modifier.SetOwner(this);
            GetAttributeModifiers(type).Add(modifier);
            UpdateValues();
        }

        public void RemoveModifier(ModifierType type, AttributeModifier modifier)
        {
            // For a type never added this only logs; the dictionary lookup below then throws
            // KeyNotFoundException.
            if (!_dictAttributeModifiers.ContainsKey(type))
            {
                UnityEngine.Debug.LogError($"ModifiierType {type} has not been added");
            }
            // List.Remove drops only the first equal entry, so a modifier added twice needs two
            // removals.
            GetAttributeModifiers(type).Remove(modifier);
            UpdateValues();
        }
        
        public void ClearModifier(ModifierType type)
        {
            // Like GetAttributeModifiers, this throws for a type that is neither pre-created nor
            // added through AddModifier.
            GetAttributeModifiers(type).Clear();
            UpdateValues();
        }
        
        public bool ContainModifier(ModifierType type, AttributeModifier modifier)
        {
            return GetAttributeModifiers(type).Contains(modifier);
        }
        
        /// <summary>
        /// For subclasses to report a real change with its old and new value once UpdateValues has
        /// worked out the result.
        /// </summary>
        protected void NotifyAttributeChange(float lastValue, float currentValue)
        {
            if (_attributeChangeListener == null)
            {
                return;
            }

            _attributeChangeListener.Invoke(this, new AttributeChangeEventArgs(lastValue, currentValue, this));
        }

        public void NotifyAttributeChange()
        {
            if (_attributeChangeListener == null)
            {
                return;
            }

            // Sends the current value as both old and new, so listeners refresh without seeing a
            // change.
            _attributeChangeListener.Invoke(this, new AttributeChangeEventArgs(CurrentValue, CurrentValue, this));
        }

        public List<AttributeModifier> GetAttributeModifiers(ModifierType type)
        {
            return _dictAttributeModifiers[type];
        }
        
        public void AddListener(EventHandler<AttributeChangeEventArgs> listener, bool getNotifyWhenAdd = true)
        {
            _attributeChangeListener += listener;
            if (getNotifyWhenAdd)
            {
                // Only the newly added listener gets this first call, with the current value
                // twice, so it can set up its display at once.
                listener.Invoke(this, new AttributeChangeEventArgs(CurrentValue, CurrentValue, this));
            }
        }
        
        public void RemoveListener(EventHandler<AttributeChangeEventArgs> listener)
        {
            _attributeChangeListener -= listener;
        }
    }
    
    /// <summary>
    /// Payload for attribute change events: the value before and after the change and the attribute
    /// that raised it.
    /// </summary>
    public class AttributeChangeEventArgs
    {
        public readonly float LastValue;
        public readonly float CurrentValue;
        public RoleAttribute Attribute;
        
        public AttributeChangeEventArgs(float lastValue, float currentValue, RoleAttribute attribute)
        {
            LastValue = lastValue;
            CurrentValue = currentValue;
            Attribute = attribute;
        }

        public override string ToString()
        {
            return $"Last:{LastValue} Current:{CurrentValue}";
        }
    }
}
