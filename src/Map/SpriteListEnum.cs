namespace RensaNix.SyreTia.Map
{
    /// <summary>
    /// Implicit values are NullCell 0 and BattleCell 1. ShowItemCell is pinned to 3, so 2 is
    /// unassigned, and the cells after it are 4, 5 and 6.
    /// </summary>
    public enum SpriteListEnum
    {
        NullCell,
        BattleCell,
        ShowItemCell = 3,
        RoleEventCell,
        DieCell,
        EndCell
    }
}
