namespace RensaNix.SyreTia.Ability
{
    /// <summary>
    /// Which side an ability acts on. Ability data stores it as a float parameter that is cast to
    /// this enum, 0 for the side holding the ability and 1 for its enemy. Owner, Own and Self are
    /// three names for the same value 0, so every ability reads a 0 as its own side whichever name
    /// it compares with.
    /// </summary>
    public enum AbilityTarget
    {
        Owner = 0, //拥有此技能的角色
        Enemy = 1, //对方角色
        Own = Owner, //自己
        Self = Owner, //自己
    }
}
