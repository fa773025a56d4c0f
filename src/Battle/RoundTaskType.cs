namespace RensaNix.SyreTia.Battle
{
    /// <summary>
    /// EveryRound is 0, so an unset task type repeats every round.
    /// </summary>
    public enum RoundTaskType
    {
        EveryRound,
        CountDown
    }
}
