/*
 * Names three dice changes with fixed values: add, remove and destroy.
 */
namespace RensaNix.SyreTia.Role
{
    public enum DiceChangeAction
    {
        Add = 0,
        Remove = 1,
        Destroy = 2,
    }
}
