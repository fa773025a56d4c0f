using System;
using System.Globalization;

namespace RensaNix.SyreTia.Battle.Utility
{
    /// <summary>
    /// 概率显示
    /// Texts for chances and weights as the player reads them. A chance is a fraction, 0.3 being
    /// a 30% chance.
    /// </summary>
    public static class ProbabilityUtility
    {
        /// <summary>
        /// The fraction as a percent with a "%" sign: 0.3 gives "30%". The percent is rounded to
        /// decimals places, halves away from zero (0.125 gives "13%" with none, "12.5%" with one).
        /// trimZeros drops the zeros that end the decimals, so with 2 places 0.5 gives "50%"
        /// rather than "50.00%" and 0.155 gives "15.5%".
        /// </summary>
        public static string FloatToPercent(float value, int decimals = 0, bool trimZeros = false)
        {
            string number;
            if (float.IsNaN(value) || float.IsInfinity(value))
            {
                number = (value * 100f).ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                // Through decimal, which keeps the float's printed digits, so 0.3f is 30 and not
                // 30.0000012.
                decimal percent = Math.Round((decimal)value * 100m, decimals, MidpointRounding.AwayFromZero);
                number = percent.ToString("F" + decimals, CultureInfo.InvariantCulture);
                if (trimZeros && number.IndexOf('.') >= 0)
                {
                    number = number.TrimEnd('0').TrimEnd('.');
                }
            }
            return number + "%";
        }

        /// <summary>
        /// A chance as the player reads it: its percent with up to two decimals, e.g. 0.3 gives
        /// "30%" and 0.125 gives "12.5%".
        /// </summary>
        public static string GetProbabilityDescription(float probability)
        {
            return FloatToPercent(probability, 2, true);
        }

        /// <summary>
        /// A weight only counts against the other weights of its pool, with no fixed total, so
        /// the player is shown the weight itself to compare: 30 gives "30".
        /// </summary>
        public static string GetWeightDescription(int weight)
        {
            return weight.ToString(CultureInfo.InvariantCulture);
        }
    }
}
