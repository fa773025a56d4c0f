/*
 * Serves translated UI text through static read-only properties grouped into nested classes by
 * screen. Each getter hands one fixed term path to ScriptLocalization.Get with the same trailing
 * arguments and returns what it gives back. A class name is its term prefix with slashes turned
 * into underscores, so UI_Start_ChooseClass reads terms under UI/Start/ChooseClass/, and a
 * property name is the last path segment. No property stores a value, so each read looks the term
 * up again and follows whatever language is current at that moment; there is no shared state and
 * no call order to keep.
 */
namespace I2.Loc {
    public static partial class ScriptLocalization {
        /// <summary>
        /// Terms under UI/Map/BuildUp/. The lookup uses the path string, not the property name, so
        /// renaming a property leaves its term unchanged, and renaming a term in the localization
        /// data means editing the string here.
        /// </summary>
        public static class UI_Map_BuildUp {
            /// <summary>
            /// Every getter in the file passes this same argument list after the key, so changing
            /// how one group is looked up means editing each call in that group.
            /// </summary>
            public static string AbilityDescription { get { return ScriptLocalization.Get("UI/Map/BuildUp/AbilityDescription", true, 0, true, false, null, null); } }
            public static string AbilityDescriptionUnlock { get { return ScriptLocalization.Get("UI/Map/BuildUp/AbilityDescriptionUnlock", true, 0, true, false, null, null); } }
            public static string AbilityInBuildNext { get { return ScriptLocalization.Get("UI/Map/BuildUp/AbilityInBuildNext", true, 0, true, false, null, null); } }
            public static string Accessory { get { return ScriptLocalization.Get("UI/Map/BuildUp/Accessory", true, 0, true, false, null, null); } }
            public static string All { get { return ScriptLocalization.Get("UI/Map/BuildUp/All", true, 0, true, false, null, null); } }
            /// <summary>
            /// GO reads UI/Map/BuildUp/GO while UI_Normal.go reads UI/Normal/go; they are different
            /// terms and are translated separately even if they show the same word.
            /// </summary>
            public static string GO { get { return ScriptLocalization.Get("UI/Map/BuildUp/GO", true, 0, true, false, null, null); } }
            public static string Gemstone { get { return ScriptLocalization.Get("UI/Map/BuildUp/Gemstone", true, 0, true, false, null, null); } }
            public static string Legend { get { return ScriptLocalization.Get("UI/Map/BuildUp/Legend", true, 0, true, false, null, null); } }
            public static string Next { get { return ScriptLocalization.Get("UI/Map/BuildUp/Next", true, 0, true, false, null, null); } }
            public static string Normal { get { return ScriptLocalization.Get("UI/Map/BuildUp/Normal", true, 0, true, false, null, null); } }
            public static string Restart { get { return ScriptLocalization.Get("UI/Map/BuildUp/Restart", true, 0, true, false, null, null); } }
            public static string TakeARest { get { return ScriptLocalization.Get("UI/Map/BuildUp/TakeARest", true, 0, true, false, null, null); } }
            public static string Unlocked { get { return ScriptLocalization.Get("UI/Map/BuildUp/Unlocked", true, 0, true, false, null, null); } }
            /// <summary>
            /// The lowercase name mirrors the lowercase last segment of the key, so changing its
            /// case means changing callers and the key string together.
            /// </summary>
            public static string mode { get { return ScriptLocalization.Get("UI/Map/BuildUp/mode", true, 0, true, false, null, null); } }
        }
        /// <summary>
        /// Three terms under UI/Map/MovingUI/. Armor and Attack also appear in UI_passinfo, but
        /// those read UI/passinfo/ paths, so the two sets are looked up independently.
        /// </summary>
        public static class UI_Map_MovingUI {
            public static string Armor { get { return ScriptLocalization.Get("UI/Map/MovingUI/Armor", true, 0, true, false, null, null); } }
            public static string Attack { get { return ScriptLocalization.Get("UI/Map/MovingUI/Attack", true, 0, true, false, null, null); } }
            public static string Crit { get { return ScriptLocalization.Get("UI/Map/MovingUI/Crit", true, 0, true, false, null, null); } }
        }
        /// <summary>
        /// Terms under UI/Map/RoleInfoUI/; the all-caps names match all-caps key segments, and
        /// whether the returned text is uppercase depends on the stored translation, not on the
        /// property name.
        /// </summary>
        public static class UI_Map_RoleInfoUI {
            public static string PASSIVE { get { return ScriptLocalization.Get("UI/Map/RoleInfoUI/PASSIVE", true, 0, true, false, null, null); } }
            public static string ROLE { get { return ScriptLocalization.Get("UI/Map/RoleInfoUI/ROLE", true, 0, true, false, null, null); } }
            public static string TALENT { get { return ScriptLocalization.Get("UI/Map/RoleInfoUI/TALENT", true, 0, true, false, null, null); } }
            public static string ValueInfo { get { return ScriptLocalization.Get("UI/Map/RoleInfoUI/ValueInfo", true, 0, true, false, null, null); } }
        }
        /// <summary>
        /// Terms under UI/Map/ShowItem/. Since nothing is cached, a caller that reads these every
        /// frame calls Get every frame.
        /// </summary>
        public static class UI_Map_ShowItem {
            public static string Equip { get { return ScriptLocalization.Get("UI/Map/ShowItem/Equip", true, 0, true, false, null, null); } }
            public static string Prop { get { return ScriptLocalization.Get("UI/Map/ShowItem/Prop", true, 0, true, false, null, null); } }
        }
        /// <summary>
        /// Story titles under UI/Map/Story/. Properties are declared in ordinal string order, so
        /// Title10 to Title15 come right after Title1 and before Title2; declaration order has no
        /// effect at run time, and the class offers no indexed access, so a caller choosing a title
        /// by number has to pick the property itself.
        /// </summary>
        public static class UI_Map_Story {
            public static string Title0 { get { return ScriptLocalization.Get("UI/Map/Story/Title0", true, 0, true, false, null, null); } }
            public static string Title1 { get { return ScriptLocalization.Get("UI/Map/Story/Title1", true, 0, true, false, null, null); } }
            /// <summary>
            /// The ordering runs Title0, Title1, Title10 through Title15, then Title2 through
            /// Title9, which is how the keys sort as text.
            /// </summary>
            public static string Title10 { get { return ScriptLocalization.Get("UI/Map/Story/Title10", true, 0, true, false, null, null); } }
            public static string Title11 { get { return ScriptLocalization.Get("UI/Map/Story/Title11", true, 0, true, false, null, null); } }
            public static string Title12 { get { return ScriptLocalization.Get("UI/Map/Story/Title12", true, 0, true, false, null, null); } }
            public static string Title13 { get { return ScriptLocalization.Get("UI/Map/Story/Title13", true, 0, true, false, null, null); } }
            public static string Title14 { get { return ScriptLocalization.Get("UI/Map/Story/Title14", true, 0, true, false, null, null); } }
            public static string Title15 { get { return ScriptLocalization.Get("UI/Map/Story/Title15", true, 0, true, false, null, null); } }
            public static string Title2 { get { return ScriptLocalization.Get("UI/Map/Story/Title2", true, 0, true, false, null, null); } }
            public static string Title3 { get { return ScriptLocalization.Get("UI/Map/Story/Title3", true, 0, true, false, null, null); } }
            public static string Title4 { get { return ScriptLocalization.Get("UI/Map/Story/Title4", true, 0, true, false, null, null); } }
            public static string Title5 { get { return ScriptLocalization.Get("UI/Map/Story/Title5", true, 0, true, false, null, null); } }
            public static string Title6 { get { return ScriptLocalization.Get("UI/Map/Story/Title6", true, 0, true, false, null, null); } }
            public static string Title7 { get { return ScriptLocalization.Get("UI/Map/Story/Title7", true, 0, true, false, null, null); } }
            public static string Title8 { get { return ScriptLocalization.Get("UI/Map/Story/Title8", true, 0, true, false, null, null); } }
            public static string Title9 { get { return ScriptLocalization.Get("UI/Map/Story/Title9", true, 0, true, false, null, null); } }
        }
        /// <summary>
        /// Shared terms under UI/Normal/, not tied to one screen. UI_Start_StartTips.Confirm reads
        /// a different term from Confirm here.
        /// </summary>
        public static class UI_Normal {
            public static string Confirm { get { return ScriptLocalization.Get("UI/Normal/Confirm", true, 0, true, false, null, null); } }
            /// <summary>
            /// The underscore in New_Unlock is part of the key itself, unlike Clearance_Time in
            /// UI_passinfo, whose key has a space.
            /// </summary>
            public static string New_Unlock { get { return ScriptLocalization.Get("UI/Normal/New_Unlock", true, 0, true, false, null, null); } }
            public static string No { get { return ScriptLocalization.Get("UI/Normal/No", true, 0, true, false, null, null); } }
            public static string Yes { get { return ScriptLocalization.Get("UI/Normal/Yes", true, 0, true, false, null, null); } }
            public static string go { get { return ScriptLocalization.Get("UI/Normal/go", true, 0, true, false, null, null); } }
        }
        /// <summary>
        /// Terms under UI/passinfo/; the segment is lowercase in the key, so the class name keeps
        /// it lowercase too.
        /// </summary>
        public static class UI_passinfo {
            public static string Armor { get { return ScriptLocalization.Get("UI/passinfo/Armor", true, 0, true, false, null, null); } }
            public static string Attack { get { return ScriptLocalization.Get("UI/passinfo/Attack", true, 0, true, false, null, null); } }
            /// <summary>
            /// The key holds a space, which a C# identifier cannot, so the property swaps it for an
            /// underscore while the string passed to Get keeps the space; this and Ranking_List are
            /// the only two properties in the file whose name differs from the last key segment.
            /// </summary>
            public static string Clearance_Time { get { return ScriptLocalization.Get("UI/passinfo/Clearance Time", true, 0, true, false, null, null); } }
            public static string Equipment { get { return ScriptLocalization.Get("UI/passinfo/Equipment", true, 0, true, false, null, null); } }
            public static string HP { get { return ScriptLocalization.Get("UI/passinfo/HP", true, 0, true, false, null, null); } }
            public static string Mode { get { return ScriptLocalization.Get("UI/passinfo/Mode", true, 0, true, false, null, null); } }
            public static string Name { get { return ScriptLocalization.Get("UI/passinfo/Name", true, 0, true, false, null, null); } }
            /// <summary>
            /// Same space-to-underscore case: the term read is UI/passinfo/Ranking List.
            /// </summary>
            public static string Ranking_List { get { return ScriptLocalization.Get("UI/passinfo/Ranking List", true, 0, true, false, null, null); } }
            public static string Role { get { return ScriptLocalization.Get("UI/passinfo/Role", true, 0, true, false, null, null); } }
            public static string Talent { get { return ScriptLocalization.Get("UI/passinfo/Talent", true, 0, true, false, null, null); } }
            public static string fury { get { return ScriptLocalization.Get("UI/passinfo/fury", true, 0, true, false, null, null); } }
        }
        /// <summary>
        /// Terms under UI/Purchase/. LoginFailTips sits under this group's path, not under
        /// UI/WaitLogin/, so it is a separate term from UI_WaitLogin.LoginFail.
        /// </summary>
        public static class UI_Purchase {
            public static string PurchaseAll { get { return ScriptLocalization.Get("UI/Purchase/PurchaseAll", true, 0, true, false, null, null); } }
            public static string PurchaseOneRole { get { return ScriptLocalization.Get("UI/Purchase/PurchaseOneRole", true, 0, true, false, null, null); } }
            public static string LoginFailTips { get { return ScriptLocalization.Get("UI/Purchase/LoginFailTips", true, 0, true, false, null, null); } }
        }
        /// <summary>
        /// Terms under UI/Shop/. The lowercase names are used exactly as they appear in the keys,
        /// so callers must match that case.
        /// </summary>
        public static class UI_Shop {
            public static string QUIT { get { return ScriptLocalization.Get("UI/Shop/QUIT", true, 0, true, false, null, null); } }
            public static string daoju { get { return ScriptLocalization.Get("UI/Shop/daoju", true, 0, true, false, null, null); } }
            public static string fuwen { get { return ScriptLocalization.Get("UI/Shop/fuwen", true, 0, true, false, null, null); } }
            public static string shop { get { return ScriptLocalization.Get("UI/Shop/shop", true, 0, true, false, null, null); } }
            public static string zhuangbei { get { return ScriptLocalization.Get("UI/Shop/zhuangbei", true, 0, true, false, null, null); } }
        }
        /// <summary>
        /// The one term sitting directly under UI/Start/; deeper UI/Start/ paths each have their
        /// own class below.
        /// </summary>
        public static class UI_Start {
            public static string Logo { get { return ScriptLocalization.Get("UI/Start/Logo", true, 0, true, false, null, null); } }
        }
        /// <summary>
        /// Terms under UI/Start/ChooseClass/. Each key repeats the ChooseClass_ prefix inside its
        /// last segment, so the full term is, for example, UI/Start/ChooseClass/ChooseClass_Back.
        /// </summary>
        public static class UI_Start_ChooseClass {
            public static string ChooseClass_Back { get { return ScriptLocalization.Get("UI/Start/ChooseClass/ChooseClass_Back", true, 0, true, false, null, null); } }
            public static string ChooseClass_ClassInfo { get { return ScriptLocalization.Get("UI/Start/ChooseClass/ChooseClass_ClassInfo", true, 0, true, false, null, null); } }
            /// <summary>
            /// Difficulty1 to Difficulty3 are three separate terms; nothing maps a difficulty
            /// number to a property, so a caller picks the property itself.
            /// </summary>
            public static string ChooseClass_Difficulty1 { get { return ScriptLocalization.Get("UI/Start/ChooseClass/ChooseClass_Difficulty1", true, 0, true, false, null, null); } }
            public static string ChooseClass_Difficulty2 { get { return ScriptLocalization.Get("UI/Start/ChooseClass/ChooseClass_Difficulty2", true, 0, true, false, null, null); } }
            public static string ChooseClass_Difficulty3 { get { return ScriptLocalization.Get("UI/Start/ChooseClass/ChooseClass_Difficulty3", true, 0, true, false, null, null); } }
            public static string ChooseClass_Start { get { return ScriptLocalization.Get("UI/Start/ChooseClass/ChooseClass_Start", true, 0, true, false, null, null); } }
            public static string ChooseClass_SwitchTips { get { return ScriptLocalization.Get("UI/Start/ChooseClass/ChooseClass_SwitchTips", true, 0, true, false, null, null); } }
        }
        /// <summary>
        /// Mode names, descriptions and confirmation texts under UI/Start/GameMode/. Each of Easy,
        /// Hard and Infinite has a name term and a matching _Desc term.
        /// </summary>
        public static class UI_Start_GameMode {
            /// <summary>
            /// Mode_ConfirmTips, Mode_ConfirmTips2 and Mode_ConfirmTips3 are independent keys; the
            /// first one has no numeric suffix.
            /// </summary>
            public static string Mode_ConfirmTips { get { return ScriptLocalization.Get("UI/Start/GameMode/Mode_ConfirmTips", true, 0, true, false, null, null); } }
            public static string Mode_ConfirmTips2 { get { return ScriptLocalization.Get("UI/Start/GameMode/Mode_ConfirmTips2", true, 0, true, false, null, null); } }
            public static string Mode_ConfirmTips3 { get { return ScriptLocalization.Get("UI/Start/GameMode/Mode_ConfirmTips3", true, 0, true, false, null, null); } }
            public static string Mode_Easy { get { return ScriptLocalization.Get("UI/Start/GameMode/Mode_Easy", true, 0, true, false, null, null); } }
            public static string Mode_Easy_Desc { get { return ScriptLocalization.Get("UI/Start/GameMode/Mode_Easy_Desc", true, 0, true, false, null, null); } }
            public static string Mode_Hard { get { return ScriptLocalization.Get("UI/Start/GameMode/Mode_Hard", true, 0, true, false, null, null); } }
            public static string Mode_Hard_Desc { get { return ScriptLocalization.Get("UI/Start/GameMode/Mode_Hard_Desc", true, 0, true, false, null, null); } }
            public static string Mode_Infinite { get { return ScriptLocalization.Get("UI/Start/GameMode/Mode_Infinite", true, 0, true, false, null, null); } }
            public static string Mode_Infinite_Desc { get { return ScriptLocalization.Get("UI/Start/GameMode/Mode_Infinite_Desc", true, 0, true, false, null, null); } }
        }
        /// <summary>
        /// Single term under UI/Start/InputName/.
        /// </summary>
        public static class UI_Start_InputName {
            public static string InputName_Tips { get { return ScriptLocalization.Get("UI/Start/InputName/InputName_Tips", true, 0, true, false, null, null); } }
        }
        /// <summary>
        /// Single term under UI/Start/LoadGame/.
        /// </summary>
        public static class UI_Start_LoadGame {
            public static string LoadGame_OverrideArchive { get { return ScriptLocalization.Get("UI/Start/LoadGame/LoadGame_OverrideArchive", true, 0, true, false, null, null); } }
        }
        /// <summary>
        /// Button and hint texts under UI/Start/MainMenu/, each key carrying a MainMenu_ prefix in
        /// its last segment.
        /// </summary>
        public static class UI_Start_MainMenu {
            public static string MainMenu_Continue { get { return ScriptLocalization.Get("UI/Start/MainMenu/MainMenu_Continue", true, 0, true, false, null, null); } }
            public static string MainMenu_NewGame { get { return ScriptLocalization.Get("UI/Start/MainMenu/MainMenu_NewGame", true, 0, true, false, null, null); } }
            public static string MainMenu_QuitGame { get { return ScriptLocalization.Get("UI/Start/MainMenu/MainMenu_QuitGame", true, 0, true, false, null, null); } }
            public static string MainMenu_Settings { get { return ScriptLocalization.Get("UI/Start/MainMenu/MainMenu_Settings", true, 0, true, false, null, null); } }
            public static string MainMenu_StartTips { get { return ScriptLocalization.Get("UI/Start/MainMenu/MainMenu_StartTips", true, 0, true, false, null, null); } }
            public static string MainMenu_Statistics { get { return ScriptLocalization.Get("UI/Start/MainMenu/MainMenu_Statistics", true, 0, true, false, null, null); } }
        }
        /// <summary>
        /// Terms under UI/Start/SelectArchive/.
        /// </summary>
        public static class UI_Start_SelectArchive {
            /// <summary>
            /// Null is an ordinary property whose key ends in Null; it returns the looked-up text
            /// and is not the null reference.
            /// </summary>
            public static string Null { get { return ScriptLocalization.Get("UI/Start/SelectArchive/Null", true, 0, true, false, null, null); } }
            public static string SelectArchive_LeftInfo { get { return ScriptLocalization.Get("UI/Start/SelectArchive/SelectArchive_LeftInfo", true, 0, true, false, null, null); } }
            public static string SelectArchive_RightInfo { get { return ScriptLocalization.Get("UI/Start/SelectArchive/SelectArchive_RightInfo", true, 0, true, false, null, null); } }
        }
        /// <summary>
        /// Labels under UI/Start/Settings/, each key carrying a Settings_ prefix.
        /// </summary>
        public static class UI_Start_Settings {
            public static string Settings_EffectsVolume { get { return ScriptLocalization.Get("UI/Start/Settings/Settings_EffectsVolume", true, 0, true, false, null, null); } }
            public static string Settings_FullScreen { get { return ScriptLocalization.Get("UI/Start/Settings/Settings_FullScreen", true, 0, true, false, null, null); } }
            public static string Settings_Language { get { return ScriptLocalization.Get("UI/Start/Settings/Settings_Language", true, 0, true, false, null, null); } }
            public static string Settings_LearnTips { get { return ScriptLocalization.Get("UI/Start/Settings/Settings_LearnTips", true, 0, true, false, null, null); } }
            public static string Settings_MasterVolume { get { return ScriptLocalization.Get("UI/Start/Settings/Settings_MasterVolume", true, 0, true, false, null, null); } }
            public static string Settings_MusicVolume { get { return ScriptLocalization.Get("UI/Start/Settings/Settings_MusicVolume", true, 0, true, false, null, null); } }
            public static string Settings_Resolution { get { return ScriptLocalization.Get("UI/Start/Settings/Settings_Resolution", true, 0, true, false, null, null); } }
            public static string Settings_Speed { get { return ScriptLocalization.Get("UI/Start/Settings/Settings_Speed", true, 0, true, false, null, null); } }
        }
        /// <summary>
        /// Terms under UI/Start/StartTips/. Confirm here reads UI/Start/StartTips/Confirm, distinct
        /// from UI_Normal.Confirm, and Confirm2 is a second, separate key.
        /// </summary>
        public static class UI_Start_StartTips {
            public static string Confirm { get { return ScriptLocalization.Get("UI/Start/StartTips/Confirm", true, 0, true, false, null, null); } }
            public static string Confirm2 { get { return ScriptLocalization.Get("UI/Start/StartTips/Confirm2", true, 0, true, false, null, null); } }
            public static string EarlyAccessTips { get { return ScriptLocalization.Get("UI/Start/StartTips/EarlyAccessTips", true, 0, true, false, null, null); } }
            public static string WarningTips { get { return ScriptLocalization.Get("UI/Start/StartTips/WarningTips", true, 0, true, false, null, null); } }
        }
        /// <summary>
        /// Terms under UI/Start/Stat/; UI_Start_Statistics below reads a different path, Stat
        /// versus Statistics.
        /// </summary>
        public static class UI_Start_Stat {
            public static string EquipUnlockRate { get { return ScriptLocalization.Get("UI/Start/Stat/EquipUnlockRate", true, 0, true, false, null, null); } }
            public static string EquipUseMost { get { return ScriptLocalization.Get("UI/Start/Stat/EquipUseMost", true, 0, true, false, null, null); } }
            public static string StoryUnlockRate { get { return ScriptLocalization.Get("UI/Start/Stat/StoryUnlockRate", true, 0, true, false, null, null); } }
        }
        /// <summary>
        /// Terms under UI/Start/Statistics/; the lowercase names are the key segments as written.
        /// </summary>
        public static class UI_Start_Statistics {
            public static string cisu { get { return ScriptLocalization.Get("UI/Start/Statistics/cisu", true, 0, true, false, null, null); } }
            public static string juese { get { return ScriptLocalization.Get("UI/Start/Statistics/juese", true, 0, true, false, null, null); } }
            public static string pingjun { get { return ScriptLocalization.Get("UI/Start/Statistics/pingjun", true, 0, true, false, null, null); } }
            public static string shichang { get { return ScriptLocalization.Get("UI/Start/Statistics/shichang", true, 0, true, false, null, null); } }
            public static string shuxing { get { return ScriptLocalization.Get("UI/Start/Statistics/shuxing", true, 0, true, false, null, null); } }
        }
        /// <summary>
        /// Tip texts under UI/Start/Tips/, declared in ordinal string order like the story titles,
        /// so Tip10 follows Tip1. Each tip is its own property and nothing here maps a number to a
        /// tip, so a caller choosing a tip by number has to pick the property itself.
        /// </summary>
        public static class UI_Start_Tips {
            public static string Tip0 { get { return ScriptLocalization.Get("UI/Start/Tips/Tip0", true, 0, true, false, null, null); } }
            public static string Tip1 { get { return ScriptLocalization.Get("UI/Start/Tips/Tip1", true, 0, true, false, null, null); } }
            public static string Tip10 { get { return ScriptLocalization.Get("UI/Start/Tips/Tip10", true, 0, true, false, null, null); } }
            public static string Tip11 { get { return ScriptLocalization.Get("UI/Start/Tips/Tip11", true, 0, true, false, null, null); } }
            public static string Tip12 { get { return ScriptLocalization.Get("UI/Start/Tips/Tip12", true, 0, true, false, null, null); } }
            public static string Tip13 { get { return ScriptLocalization.Get("UI/Start/Tips/Tip13", true, 0, true, false, null, null); } }
            public static string Tip15 { get { return ScriptLocalization.Get("UI/Start/Tips/Tip15", true, 0, true, false, null, null); } }
            public static string Tip16 { get { return ScriptLocalization.Get("UI/Start/Tips/Tip16", true, 0, true, false, null, null); } }
            public static string Tip17 { get { return ScriptLocalization.Get("UI/Start/Tips/Tip17", true, 0, true, false, null, null); } }
            public static string Tip18 { get { return ScriptLocalization.Get("UI/Start/Tips/Tip18", true, 0, true, false, null, null); } }
            public static string Tip19 { get { return ScriptLocalization.Get("UI/Start/Tips/Tip19", true, 0, true, false, null, null); } }
            public static string Tip2 { get { return ScriptLocalization.Get("UI/Start/Tips/Tip2", true, 0, true, false, null, null); } }
            public static string Tip20 { get { return ScriptLocalization.Get("UI/Start/Tips/Tip20", true, 0, true, false, null, null); } }
            public static string Tip3 { get { return ScriptLocalization.Get("UI/Start/Tips/Tip3", true, 0, true, false, null, null); } }
            public static string Tip4 { get { return ScriptLocalization.Get("UI/Start/Tips/Tip4", true, 0, true, false, null, null); } }
            public static string Tip5 { get { return ScriptLocalization.Get("UI/Start/Tips/Tip5", true, 0, true, false, null, null); } }
            public static string Tip6 { get { return ScriptLocalization.Get("UI/Start/Tips/Tip6", true, 0, true, false, null, null); } }
            public static string Tip7 { get { return ScriptLocalization.Get("UI/Start/Tips/Tip7", true, 0, true, false, null, null); } }
            public static string Tip8 { get { return ScriptLocalization.Get("UI/Start/Tips/Tip8", true, 0, true, false, null, null); } }
            public static string Tip9 { get { return ScriptLocalization.Get("UI/Start/Tips/Tip9", true, 0, true, false, null, null); } }
        }
        /// <summary>
        /// Three terms under UI/WaitLogin/; Logining is used as spelled in the key.
        /// </summary>
        public static class UI_WaitLogin {
            public static string LoginFail { get { return ScriptLocalization.Get("UI/WaitLogin/LoginFail", true, 0, true, false, null, null); } }
            public static string LoginSuccess { get { return ScriptLocalization.Get("UI/WaitLogin/LoginSuccess", true, 0, true, false, null, null); } }
            public static string Logining { get { return ScriptLocalization.Get("UI/WaitLogin/Logining", true, 0, true, false, null, null); } }
        }
    }
}
