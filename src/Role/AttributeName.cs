using UnityEngine;

namespace RensaNix.SyreTia.Role
{
    /// <summary>
    /// 0b1100 is 12 and 0b1101 is 13, so the sequence continues from InitArmor (11) without a gap.
    /// </summary>
    public enum AttributeName
    {
        Hp = 0, //生命值
        Attack = 1, //攻击力
        TotalPointPlusMinus = 2, //总数加减
        MagicDamageTaken = 3, //受到魔法伤害
        MagicDamage = 4,// 魔法伤害
        PhysicalDamage = 5, // 物理伤害(A)
        PhysicalDamageTaken = 6,// 受到物理伤害(A)
        Crit = 7, // 暴击(A)
        MultipleAttack = 8, // 每掷出1骰伤害(a)
        Armor = 9,
        ArmorGain = 10, //获得护甲
        InitArmor = 11,
        /// <summary>
        /// Writing these in binary does not change their values. Data still refers to 12 and 13.
        /// </summary>
        CritMultiple = 0b1100, //暴击倍数(A)
        DefenseDamageTaken = 0b1101, //伤害值-护盾值
        /// <summary>
        /// Another name for Hp (0): the Hp attribute holds the current hp as its CurrentValue, so
        /// listening to CurrentHp hears every change of the current hp.
        /// </summary>
        CurrentHp = Hp, //当前生命值
    }
}
