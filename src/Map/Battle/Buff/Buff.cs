/*
 * Defines how a buff is attached, by equipment or per round, and which calculation each buff
 * variety affects.
 */
using UnityEngine;
using RensaNix.SyreTia.Ability.Effects;
using RensaNix.SyreTia.Battle.Events;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Map.Battle.Gift;
using RensaNix.SyreTia.Role;
using com.ootii.Messages;

namespace RensaNix.SyreTia.Map.Battle.Buff
{
    public enum BuffAttachType
    {
        Equip, // 装备
        Round // 应对
    }

    //影响类型
    public enum BuffVariety
    {
        /// <summary>
        /// Has value 0; later members set their numbers explicitly, leaving 1 to 4 and 6 unused.
        /// </summary>
        ModifyMaxPoint, //骰子最大点数计算时
        UpgradeActiveAbility = 5, //升级主动技能时
        ModifyPointDiceCount = 7, //最高点数骰子数量添加X
        ModifyMinPoint = 8, //修改最小点骰子
        ModifyTotalPoint = 9, //修改总点数
        ModifyPhysicalDamageTaken = 10, //修改物理伤害的产生

        /// <summary>
        /// Buff15 to Buff23 follow implicitly, taking the values 15 to 23.
        /// </summary>
        Buff14 = 14,
        Buff15,
        Buff16,
        Buff17,
        Buff18,
        Buff19,
        Buff20,
        Buff21,
        Buff22,
        Buff23,
    }
}
