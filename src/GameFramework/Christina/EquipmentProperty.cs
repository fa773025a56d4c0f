namespace RensaNix.SyreTia.GameFramework.Christina
{
    /// <summary>
    /// Equipment levels used for a purpose rather than for a player's level.
    /// </summary>
    public enum EquipmentProperty
    {
        /// <summary>
        /// 特性查询: the level at which equipment is built only to read its features, such as its
        /// class filter. Every equipment has a row at level 0.
        /// </summary>
        FeaturesRes = 0,
    }
}
