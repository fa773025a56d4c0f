namespace RensaNix.SyreTia.Role
{
    // 修饰器类型，包含装备和回合效果
    public enum ModifierType
    {
        /// <summary>
        /// Equipment is 0, so an unset modifier is applied once, when the battle starts.
        /// </summary>
        Equipment, // 装备，战斗初始化数值
        Round, //回合效果，每回合开始初始化数值
    }
}
