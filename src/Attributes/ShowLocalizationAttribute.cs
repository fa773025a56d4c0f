using System;

namespace RensaNix.SyreTia.Attributes
{
    /// <summary>
    /// 在编辑器中显示本地化文本. Marks a LocalizedString field (or an array or list of them) of a data
    /// row so the inspector shows the translated text beside the term. It changes nothing at run
    /// time.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class ShowLocalizationAttribute : Attribute
    {
    }
}
