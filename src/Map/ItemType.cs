namespace RensaNix.SyreTia.Map
{
    /// <summary>
    /// End is the count of real item kinds and must stay last.
    /// </summary>
    public enum ItemType
    {
        Eat,
        /// <summary>
        /// Another name for Eat (0), not a new kind, so the numbers after it and the End count stay
        /// as they were: a food item is eaten through its otherParam events, and IfEat tells the
        /// same items apart for the event text.
        /// </summary>
        Food = Eat, //食物
        Use,
        Special,  //道具根据维度计算
        Battle,
        End,
    }
}
