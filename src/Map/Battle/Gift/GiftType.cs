/*
 * Numbers three gift kinds, Gift0 to Gift2, with values 0 to 2.
 */
namespace RensaNix.SyreTia.Map.Battle.Gift
{
    public enum GiftType
    {
        Gift0,
        Gift1,
        Gift2
    }
}
