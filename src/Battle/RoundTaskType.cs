namespace RensaNix.SyreTia.Battle
{
    /// <summary>
    /// EveryRound is 0, so an unset task type repeats every round.
    /// </summary>
    public enum RoundTaskType
    {
        EveryRound,
        CountDown,
        /// <summary>
        /// Another name for EveryRound: the task's action runs every time its execute time comes,
        /// which is the case RoundTaskManager handles at round end, on damage and on each tick.
        /// </summary>
        Action = EveryRound
    }
}
