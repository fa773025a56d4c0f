/*
 * Names what can be spent: Starve 0, Coin 1, Hp 2.
 */
namespace RensaNix.SyreTia.Map
{
    public enum ConsumeType
    {
        Starve,
        Coin,   Hp
    }
}
