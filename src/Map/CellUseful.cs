/*
 * Lists the uses of a map cell, numbered 0 (Battle) to 5 (Curse).
 */
namespace RensaNix.SyreTia.Map
{
    public enum CellUseful
    {
        Battle,
        ShowItem, ShowItemGolden,
        Gain,
        Shop,
        Curse
    }
}
