using System;

namespace RensaNix.SyreTia.Attributes
{
    /// <summary>
    /// 在编辑器中显示词条. Marks a Vocabulary array of an ability row so the inspector shows each
    /// vocabulary's text instead of its bare value. It changes nothing at run time.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class ShowVocabularyAttribute : Attribute
    {
    }
}
