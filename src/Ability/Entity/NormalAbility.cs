/*
 * Declares a dice ability whose Type and HasAnimation are plain overrides with no initializer, and
 * which adds no parameters, triggers or cast behaviour of its own.
 */
using System;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Ability.Entity
{
    /// <summary>
    /// 1-5.比牌-无法再特殊骰子后续多牌型争夺
    /// </summary>
    public class NormalAbility : BaseDiceAbility
    {
        public override DiceAbilityType Type { get; }

        /// <summary>
        /// 普通能力没有动画表现
        /// </summary>
        public override bool HasAnimation { get; protected set; }
    }
}
