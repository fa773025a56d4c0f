namespace RensaNix.SyreTia.Map
{
    /// <summary>
    /// Values of a board node's EventData.type, which BoardManager also reads as a SpriteListEnum.
    /// </summary>
    public static class NodeEventType
    {
        /// <summary>
        /// 战斗节点, where a boss is fought: a battle node (SpriteListEnum.BattleCell) whose first
        /// parameter is the monster id.
        /// </summary>
        public const int NT_BOSS = 1;
    }
}
