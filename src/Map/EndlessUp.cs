/*
 * Lists four stats, HpMax, Attack, Armor and Crit, numbered 0 to 3.
 */
namespace RensaNix.SyreTia.Map
{
    public enum EndlessUp
    {
        HpMax, Attack, Armor, Crit
    }
}
