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
        EndCell,
        /// <summary>
        /// Another name for NullCell (0): a cell with no event to play, where the event seed is
        /// cleared at once.
        /// </summary>
        WalkCell = NullCell
    }
}
