using System;

namespace RensaNix.SyreTia.Attributes
{
    /// <summary>
    /// 关联被动技能. Marks an int field that holds a PassiveAbilityData Id, so the inspector can
    /// show the linked passive ability. It changes nothing at run time.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class LinkPassiveAbilityAttribute : Attribute
    {
    }
}
