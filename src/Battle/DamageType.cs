namespace RensaNix.SyreTia.Battle
{
    /// <summary>
    /// True is 0, so an unassigned damage kind defaults to true damage.
    /// </summary>
    public enum DamageType
    {
        True, //真实伤害
        Magic, //魔法伤害
        Physical, //物理伤害（A）
    }
}
