/*
 * Tracks a current value between 0 and a computed maximum. The maximum is the base plus flat
 * modifiers, times 1 plus the summed percents, kept at or above MinValue. Unlike
 * StrengthAttribute, the base is stored unclamped.
 */
using UnityEngine;

namespace RensaNix.SyreTia.Role
{
	/// <summary> 随时间变化的角色属性如HP+MP </summary>
	public class VariableAttribute : RoleAttribute
	{
		private float _baseValue;
		private float _currentValue;
		private float _maxValue;
		public VariableAttribute(AttributeName name, float baseValue, float minValue)
		{
			this.Name = name;
			MinValue = minValue;
			_baseValue = baseValue;
			MaxValue = _baseValue;
			// The starting current value is set directly, without clamping or notification.
			_currentValue = baseValue;
		}
        public override AttributeName Name { get; }
		public override float CurrentValue
		{
			get { return _currentValue; }
			set
			{
				var prev = _currentValue;
				// The clamp uses 0 as the floor, not MinValue.
				_currentValue = Mathf.Clamp(value, 0, MaxValue);
				NotifyAttributeChange(prev, _currentValue);
			}
		}
		public sealed override float MaxValue
		{
			get { return _maxValue; }
			protected set { _maxValue = Mathf.Clamp(value, MinValue, float.PositiveInfinity); }
		}

		public override float BaseValue
		{
			get { return _baseValue; }
			set
			{
				_baseValue = value;
				UpdateValues();
			}
		}
		public override void UpdateValues()
		{
			var prev = _currentValue;
			var baseAmount = _baseValue;
			var percent = 1f;
			foreach (var list in _dictAttributeModifiers.Values)
			{
				foreach (var modifier in list)
				{
					baseAmount += modifier.Value;
					percent += modifier.Percent;
				}
			}
			MaxValue = baseAmount * percent;
			//血量不能超过上限
			if (CurrentValue > MaxValue)
				CurrentValue = MaxValue;
			NotifyAttributeChange(prev, CurrentValue);
		}
	}
}
