using System;

namespace RensaNix.SyreTia.Attributes
{
    /// <summary>
    /// 关联主动技能. Marks an int field that holds an ActiveAbilityData Id (an ActiveAbilityType
    /// value), so the inspector can show the linked active ability. It changes nothing at run time.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class LinkActiveAbilityAttribute : Attribute
    {
    }
}
