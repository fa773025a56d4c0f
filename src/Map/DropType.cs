namespace RensaNix.SyreTia.Map
{
    /// <summary>
    /// Item is 0, so an unset drop type means an item drop.
    /// </summary>
    public enum DropType
    {
        Item,   //掉落道具
        Equip,  //掉落装备
        Coin,   //掉落钱币 
        /// <summary>
        /// Another name for Coin (2): curse data gives 2 to take money.
        /// </summary>
        Money = Coin, //掉落钱币
    }
}
