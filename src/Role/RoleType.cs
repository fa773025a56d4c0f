/*
 * Tells a player role (0) from a monster role (1).
 */
namespace RensaNix.SyreTia.Role
{
    public enum RoleType
    {
        Player,
        Monster
    }
}
