namespace RensaNix.SyreTia.Procedure.Main
{
    /// <summary>
    /// Events of the main procedure FSM that code sends by the member's name (nameof), so each
    /// name must match the event the graph listens for.
    /// </summary>
    public enum MainEvent
    {
        RestartBattle, //重新开始战斗
    }
}
