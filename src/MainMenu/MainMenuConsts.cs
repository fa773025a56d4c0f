/*
 * Holds the string names under which the main menu's UI forms are opened, fetched and compared.
 */
namespace RensaNix.SyreTia.MainMenu
{
    public static class MainMenuConsts
    {
        /// <summary>
        /// MainMenuNavigation compares these with each form's FormName, and MainMenuManager passes
        /// them to OpenUIForm and GetUIForm, so each value must equal the name its form reports.
        /// The fields are static but not readonly, so any assignment changes the name every caller
        /// sees.
        /// </summary>
        public static class UIFormName
        {
            public static string MainMenu = "MainMenu";
            public static string SelectArchive = "SelectArchive";
            public static string ConfirmOverwrite = "ConfirmOverwrite";
            public static string Settings = "Settings";
            public static string Loading = "Loading";
            public static string ChooseClass = "ChooseClass";
            public static string InputName = "InputName";
            public static string StartTips = "StartTips";
            public static string GameMode = "GameMode";
            public static string Statistics = "Statistics";
            public static string Warning = "Warning";
            public static string WaitLogin = "WaitLogin";
            public static string SelectLanguage = "SelectLanguage";
            public static string ConfirmQuit = "ConfirmQuit";
        }
    }
}
