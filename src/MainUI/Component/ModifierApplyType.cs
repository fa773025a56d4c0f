namespace RensaNix.SyreTia.MainUI.Component
{
    /// <summary>
    /// How an AttributeModifier is applied, passed where AttributeModifier takes its round count.
    /// </summary>
    public static class ModifierApplyType
    {
        /// <summary>
        /// 加法与乘法: the flat value and the percent both apply, for one round, the same as the
        /// defense modifier that RoleEntity.Defense adds.
        /// </summary>
        public const int AdditionAndMultiplication = 1;
    }
}
