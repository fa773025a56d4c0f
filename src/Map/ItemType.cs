namespace RensaNix.SyreTia.Map
{
    /// <summary>
    /// End is the count of real item kinds and must stay last.
    /// </summary>
    public enum ItemType
    {
        Eat,
        Use,
        Special,  //道具根据维度计算
        Battle,
        End,
    }
}
