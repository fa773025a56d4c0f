using System;

namespace RensaNix.SyreTia.Attributes
{
    /// <summary>
    /// 关联骰子技能. Marks an int field that holds a DiceAbilityData Id, so the inspector can show
    /// the linked dice ability. It changes nothing at run time.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class LinkDiceAbilityAttribute : Attribute
    {
    }
}
