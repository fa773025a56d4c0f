using RensaNix.SyreTia.Ability;

namespace RensaNix.SyreTia.Role
{
    /// <summary>
    /// Kinds of dice, named by the dice ability they carry, so they compare directly with
    /// DiceEntity.Type.
    /// </summary>
    public static class DiceType
    {
        /// <summary>
        /// 普通骰子: a die whose ability only settles its points.
        /// </summary>
        public const DiceAbilityType Normal = DiceAbilityType.Normal;
    }
}
