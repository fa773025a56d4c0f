/*
 * Collects the string keys that identify object pools for effects, dice, cards and armor
 * animations. Effect keys for dice abilities, active abilities and items sit in nested static
 * classes, so callers write PoolName.ActiveAbility.Warrior1A and the like. All members are const,
 * so each value is fixed when the code that uses it is built.
 */
using UnityEngine;

namespace RensaNix.SyreTia.Map.GameFramework.Pool
{
    /// <summary>
    /// 池子名称
    /// 注意：池子名称不可重复
    /// 作用在于确定是哪个池子，整数或其他可比较的类型也可以
    /// 考虑到使用不会输错，还有一个好处是修改名称方便，使用string
    /// </summary>
    public static class PoolName
    {
        #region Const

        /// <summary>
        /// 补充符卡骰子动画
        /// </summary>
        public const string ReplenishDiceAnima = "ReplenishDiceAnimation";

        /// <summary>
        /// 攻击特效
        /// </summary>
        public const string AttrackEffect = "AttackEffect";

        /// <summary>
        /// 一般受伤特效
        /// </summary>
        public const string DamageTakenEffect = "DamageTakenEffect";

        /// <summary>
        /// 暴击受伤特效
        /// </summary>
        public const string CritDamageTakenEffect = "CritDamageTakenEffect";

        /// <summary>
        /// 骰子仓库
        /// </summary>
        public const string DiceRepositoryEffect = "DiceRepositoryEffect";

        /// <summary>
        /// 手牌骰子
        /// </summary>
        public const string HandDiceEffect = "HandDiceEffect";

        /// <summary>
        /// 护甲掉落
        /// </summary>
        public const string ArmorEffectDown = "ArmorEffectDown";

        /// <summary>
        /// 护甲上升
        /// </summary>
        public const string ArmorEffectUp = "ArmorEffectUp";

        /// <summary>
        /// 投掷区骰子
        /// </summary>
        public const string SiteDiceEffect = "SiteDiceEffect";

        /// <summary>
        /// 手牌
        /// </summary>
        public const string HandCard = "HandCard";

        /// <summary>
        /// buff特效
        /// </summary>
        public const string BuffEffect = "BuffEffect";

        /// <summary>
        /// 投掷场点数转移
        /// </summary>
        public const string SiteToTotalPoint = "SiteToTotalPoint";

        #region 技能

        /// <summary>
        /// Keys for dice ability effects; DamageA, DestroyA and HealA hold the same string, so all
        /// three point to one pool.
        /// </summary>
        public static class AbilityEffect
        {
            public const string DamageA = "DiceAbility_all_a";
            /// <summary>
            /// The B and C keys differ between damage, destroy and heal, so only the A key is
            /// shared among them.
            /// </summary>
            public const string DamageB = "DiceAbility_1_b";
            public const string DamageC = "DiceAbility_1_c";
            public const string DestroyA = "DiceAbility_all_a";
            public const string DestroyB = "DiceAbility_6_b";
            public const string DestroyC = "DiceAbility_6_c";
            public const string HealA = "DiceAbility_all_a";
            public const string HealB = "DiceAbility_2_c";
            /// <summary>
            /// DivisionTips matches its field name, unlike the other keys in this group.
            /// </summary>
            public const string DivisionTips = "DivisionTips";
        }

        #endregion

        #region 主动技能

        /// <summary>
        /// Keys for active ability effects, grouped by the Warrior, Rogue and Mage prefixes and a
        /// number, with lettered parts.
        /// </summary>
        public static class ActiveAbility
        {
            /// <summary>
            /// Warrior1A is the only key for ability 1.
            /// </summary>
            public const string Warrior1A = "ActiveAbility_1_a";

            public const string Warrior2A = "ActiveAbility_2_a";
            public const string Warrior2B = "ActiveAbility_2_b";
            public const string Warrior2C = "ActiveAbility_2_c";

            /// <summary>
            /// Rogue3A and Rogue4A hold the same string, so abilities 3 and 4 share their A pool.
            /// </summary>
            public const string Rogue3A = "ActiveAbility_3(4)_a";
            public const string Rogue3B = "ActiveAbility_3_b";

            public const string Rogue4A = "ActiveAbility_3(4)_a";
            public const string Rogue4B = "ActiveAbility_4_b";
            public const string Rogue4C = "ActiveAbility_4_c";
            public const string Rogue4D = "ActiveAbility_4_d";

            /// <summary>
            /// Mage5A and Mage6A likewise share one string and so one pool.
            /// </summary>
            public const string Mage5A = "ActiveAbility_5(6)_a";
            public const string Mage5B = "ActiveAbility_5_b";
            public const string Mage5C = "ActiveAbility_5_c";
            public const string Mage5D = "ActiveAbility_5_d";
            public const string Mage5E = "ActiveAbility_5_e";

            public const string Mage6A = "ActiveAbility_5(6)_a";
            public const string Mage6B = "ActiveAbility_6_b";
            public const string Mage6C = "ActiveAbility_6_c";
        }

        #endregion

        #region 道具特效

        /// <summary>
        /// Keys for item effects; RecoverHp is the only one.
        /// </summary>
        public static class ItemEffect
        {
            public const string RecoverHp = "ItemRecoverHp";
        }

        #endregion
    }
        #endregion
}
