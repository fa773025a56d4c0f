namespace RensaNix.SyreTia.GameFramework.Base
{
    /// <summary>
    /// Result of comparing a role's total point with its enemy's. It shares its sign with
    /// RoleEntity.GetComparePoint (own total minus the enemy's), so a result and a point difference
    /// can be kept in the same blackboard int: below 0 lost, 0 a draw, above 0 won.
    /// </summary>
    public enum ComparePoint
    {
        Draw = 0, //平局
    }
}
