/*
 * An attribute whose current value is always its computed maximum; assigning CurrentValue has no
 * effect. UpdateValues adds every flat modifier to the base and multiplies by 1 plus every
 * percent. Example: base 10 with +5 and -0.2 gives 15 × 0.8 = 12.
 */
using UnityEngine;

namespace RensaNix.SyreTia.Role
{
	/// <summary> 强韧类角色属性 </summary>
	public class StrengthAttribute : RoleAttribute
	{
		private float _baseValue;
		private float _maxValue;
		private AttributeName _name;

		/// <summary> 构造强韧类角色属性 </summary>
		public StrengthAttribute(AttributeName name, float baseValue = 0, float minValue = 0)
		{
			this._name = name;
			MinValue = minValue;
			_baseValue = baseValue;
			MaxValue = _baseValue;
		}
		public override AttributeName Name
		{
			get { return _name; }
		}
		public override float CurrentValue
		{
			get { return MaxValue; }
			/// <summary> 无效，但允许赋值 </summary>
			set { }
		}
		/// <summary> 真实值，不受maxValue限制，用于表达 </summary>
		public float TrueValue { get; private set; }

        public sealed override float MaxValue
		{
			get { return _maxValue; }
			protected set
			{
				// TrueValue keeps the unclamped result, while MaxValue is held at or above
				// MinValue.
				TrueValue = value;
				_maxValue = Mathf.Clamp(value, MinValue, float.PositiveInfinity);
			}
		}
		public override float BaseValue
		{
			get { return _baseValue; }
			set
			{
				// The base is clamped to MinValue before the recompute.
				_baseValue = Mathf.Clamp(value, MinValue, float.PositiveInfinity);
				UpdateValues();
			}
		}
		public override void UpdateValues()
		{
			var prev = MaxValue;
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
			// Listeners receive the old and new maximum, which here is also the current value.
			NotifyAttributeChange(prev, MaxValue);
		}
	}
}
