/*
 * Form names that option windows report as FormName and that OpenUIForm looks up.
 */
namespace RensaNix.SyreTia.OptionMenu
{
    public static class OptionMenuConsts
    {
        public static class OptionMenuUIFormName
        {
            public static string OptionMenu = "OptionMenu";
            public static string Settings = "Settings";
        }
    }
}
