using UnityEngine;

namespace RensaNix.SyreTia.Dice
{
    /// <summary>
    /// An int rolled from a range, kept together with that range so it can tell how good the roll
    /// was. A value made without a range counts as its own range.
    /// </summary>
    public class ValueInt
    {
        private readonly int _value;
        private readonly int _min;
        private readonly int _max;

        public ValueInt(int value) : this(value, value, value)
        {
        }

        public ValueInt(int value, int min, int max)
        {
            _value = value;
            _min = min;
            _max = max;
        }

        public int Value => _value;

        /// <summary>
        /// Position of the value from min towards max, the way RangeInt.GetPercent measures it:
        /// 3 in 2 to 4 gives 0.5. A range of one value gives 0.5 to avoid dividing by zero.
        /// </summary>
        public float GetPercent()
        {
            if (_min == _max)
            {
                return 0.5f;
            }
            return (float)Mathf.Abs(_value - _min) / (float)Mathf.Abs(_max - _min);
        }
    }
}
