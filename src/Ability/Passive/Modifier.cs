namespace RensaNix.SyreTia.Ability.Passive
{
    /// <summary>
    /// Round counts that passive abilities give an AttributeModifier (its roundTime argument), so
    /// they are int constants rather than an enum.
    /// </summary>
    public static class Modifier
    {
        /// <summary>
        /// 持续生效. A negative count never counts down, so the modifier stays until it is
        /// removed.
        /// </summary>
        public const int Persistent = -1;

        /// <summary>
        /// 仅当前回合. One round: the next TickRound brings it to 0 and removes it.
        /// </summary>
        public const int CurrentRound = 1;
    }
}
