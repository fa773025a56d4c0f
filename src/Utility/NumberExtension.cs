using System;
using System.Globalization;
using RensaNix.SyreTia.Battle.Utility;

namespace RensaNix.SyreTia.Utility
{
    /// <summary>
    /// 数值显示
    /// Turns ability and buff values into the numbers shown in descriptions. Values read as
    /// percents are fractions: 0.3 is 30%.
    /// </summary>
    public static class NumberExtension
    {
        /// <summary>
        /// Magnitude only, for texts whose wording already says the direction, e.g. -3 gives 3.
        /// </summary>
        public static int ToAbs(this int value)
        {
            return Math.Abs(value);
        }

        public static float ToAbs(this float value)
        {
            return Math.Abs(value);
        }

        /// <summary>
        /// The fraction as a percent, e.g. 0.3 gives "30%" and -0.25 gives "-25%".
        /// </summary>
        public static string ToPercent(this float value)
        {
            return ProbabilityUtility.FloatToPercent(value);
        }

        /// <summary>
        /// The magnitude as a percent, e.g. -0.25 gives "25%".
        /// </summary>
        public static string ToAbsPercent(this float value)
        {
            return ProbabilityUtility.FloatToPercent(Math.Abs(value));
        }

        /// <summary>
        /// Always shows the sign of a change: 2 gives "+2", -2 gives "-2" and 0 gives "0".
        /// </summary>
        public static string ToSign(this int value)
        {
            return value.ToString("+0;-0;0", CultureInfo.InvariantCulture);
        }
    }
}
