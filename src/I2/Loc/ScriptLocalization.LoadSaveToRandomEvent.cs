/*
 * Exposes localized text lookups as static, get-only properties, grouped into nested static
 * classes of ScriptLocalization. Each getter passes one literal key to ScriptLocalization.Get and
 * returns that result directly. Nothing is stored, so every read performs a fresh lookup. Keys
 * follow the pattern "Data/<group path>/<entry>": the group path is the nested class name with its
 * underscores turned into slashes, and the entry is the property name unchanged. Callers read a
 * string as ScriptLocalization.<Class>.<Property>, and no call order or shared state is involved
 * apart from whatever Get itself keeps.
 */
using UnityEngine;
namespace I2.Loc
{
    public static partial class ScriptLocalization
    {
        /// <summary>
        /// Holds one key under Data/MapInScript/LoadSave. The class name Data_MapInScript_LoadSave
        /// maps to that path by replacing each underscore with a slash. Being static, the class
        /// cannot be instantiated and only serves to group its members.
        /// </summary>
        public static class Data_MapInScript_LoadSave
        {
            /// <summary>
            /// Reading ScriptLocalization.Data_MapInScript_LoadSave.LoadSaveS calls
            /// Get("Data/MapInScript/LoadSave/LoadSaveS") and returns its result as is. No null or
            /// empty check happens here, so whatever Get yields for this key reaches the caller
            /// unchanged.
            /// </summary>
            public static string LoadSaveS { get { return ScriptLocalization.Get("Data/MapInScript/LoadSave/LoadSaveS"); } }
        }
        /// <summary>
        /// The class name spells MoveingBefore and its three keys use the same spelling, so the
        /// class and the lookup path stay in step. Renaming the class or a property does not touch
        /// the key literal. Editing the literal alone makes the property ask Get for a different
        /// key than before.
        /// </summary>
        public static class Data_MapInScript_MoveingBefore
        {
            /// <summary>
            /// The three Starve entries share one prefix and differ only in the last segment. Each
            /// property resolves on its own, so reading one does not fetch the other two.
            /// </summary>
            public static string StarveToBlood { get { return ScriptLocalization.Get("Data/MapInScript/MoveingBefore/StarveToBlood"); } }
            public static string StarveToDrop { get { return ScriptLocalization.Get("Data/MapInScript/MoveingBefore/StarveToDrop"); } }
            public static string StarveToEat { get { return ScriptLocalization.Get("Data/MapInScript/MoveingBefore/StarveToEat"); } }
        }
        /// <summary>
        /// Groups two keys under Data/MapInScript/MovingBeforeIdle. That path is distinct from the
        /// MoveingBefore group above, so entries in the two classes never share a key even where
        /// names look alike.
        /// </summary>
        public static class Data_MapInScript_MovingBeforeIdle
        {
            /// <summary>
            /// Each read calls Get again rather than reusing an earlier result, so code that needs
            /// the same text many times makes one lookup per read. Copying the value into a local
            /// keeps a single result for one use.
            /// </summary>
            public static string GetHeritage { get { return ScriptLocalization.Get("Data/MapInScript/MovingBeforeIdle/GetHeritage"); } }
            public static string Starve { get { return ScriptLocalization.Get("Data/MapInScript/MovingBeforeIdle/Starve"); } }
        }
        /// <summary>
        /// Seventeen entries under Data/MapInScript/MovingUITip. Sixteen of them form eight Title
        /// and Desc pairs sharing a stem, such as MovingTipCoinTitle and MovingTipCoinDesc.
        /// MovingTipEventContinueTitle has no Desc partner among these members.
        /// </summary>
        public static class Data_MapInScript_MovingUITip
        {
            /// <summary>
            /// The Title and Desc of one pair are separate lookups, so showing both costs two Get
            /// calls. Either can be read without the other.
            /// </summary>
            public static string MovingTipCoinDesc { get { return ScriptLocalization.Get("Data/MapInScript/MovingUITip/MovingTipCoinDesc"); } }
            public static string MovingTipCoinTitle { get { return ScriptLocalization.Get("Data/MapInScript/MovingUITip/MovingTipCoinTitle"); } }
            public static string MovingTipCookDesc { get { return ScriptLocalization.Get("Data/MapInScript/MovingUITip/MovingTipCookDesc"); } }
            public static string MovingTipCookTitle { get { return ScriptLocalization.Get("Data/MapInScript/MovingUITip/MovingTipCookTitle"); } }
            /// <summary>
            /// Resolves "Data/MapInScript/MovingUITip/MovingTipEventContinueTitle"; the property
            /// name is copied into the key exactly, capitals included.
            /// </summary>
            public static string MovingTipEventContinueTitle { get { return ScriptLocalization.Get("Data/MapInScript/MovingUITip/MovingTipEventContinueTitle"); } }
            public static string MovingTipExDesc { get { return ScriptLocalization.Get("Data/MapInScript/MovingUITip/MovingTipExDesc"); } }
            public static string MovingTipExTitle { get { return ScriptLocalization.Get("Data/MapInScript/MovingUITip/MovingTipExTitle"); } }
            public static string MovingTipPassDesc { get { return ScriptLocalization.Get("Data/MapInScript/MovingUITip/MovingTipPassDesc"); } }
            public static string MovingTipPassTitle { get { return ScriptLocalization.Get("Data/MapInScript/MovingUITip/MovingTipPassTitle"); } }
            public static string MovingTipPickDesc { get { return ScriptLocalization.Get("Data/MapInScript/MovingUITip/MovingTipPickDesc"); } }
            public static string MovingTipPickTitle { get { return ScriptLocalization.Get("Data/MapInScript/MovingUITip/MovingTipPickTitle"); } }
            public static string MovingTipProgressDesc { get { return ScriptLocalization.Get("Data/MapInScript/MovingUITip/MovingTipProgressDesc"); } }
            public static string MovingTipProgressTitle { get { return ScriptLocalization.Get("Data/MapInScript/MovingUITip/MovingTipProgressTitle"); } }
            public static string MovingTipRewardDesc { get { return ScriptLocalization.Get("Data/MapInScript/MovingUITip/MovingTipRewardDesc"); } }
            public static string MovingTipRewardTitle { get { return ScriptLocalization.Get("Data/MapInScript/MovingUITip/MovingTipRewardTitle"); } }
            public static string MovingTipRoleDesc { get { return ScriptLocalization.Get("Data/MapInScript/MovingUITip/MovingTipRoleDesc"); } }
            public static string MovingTipRoleTitle { get { return ScriptLocalization.Get("Data/MapInScript/MovingUITip/MovingTipRoleTitle"); } }
        }
        /// <summary>
        /// Holds one key, "Data/MapInScript/PackList/PackFull", under the PackList segment.
        /// </summary>
        public static class Data_MapInScript_PackList
        {
            /// <summary>
            /// The property has no setter, so its text cannot be replaced through this class.
            /// Changing what it returns means changing what Get gives back for the key.
            /// </summary>
            public static string PackFull { get { return ScriptLocalization.Get("Data/MapInScript/PackList/PackFull"); } }
        }
        /// <summary>
        /// Eight entries under Data/MapInScript/Player, each resolved by its own literal key on
        /// every read.
        /// </summary>
        public static class Data_MapInScript_Player
        {
            /// <summary>
            /// Reading Boss calls Get("Data/MapInScript/Player/Boss"). The class supplies the
            /// "Data/MapInScript/Player/" prefix and the property name supplies "Boss".
            /// </summary>
            public static string Boss { get { return ScriptLocalization.Get("Data/MapInScript/Player/Boss"); } }
            public static string PlayerCantHold { get { return ScriptLocalization.Get("Data/MapInScript/Player/PlayerCantHold"); } }
            public static string PlayerCantPick { get { return ScriptLocalization.Get("Data/MapInScript/Player/PlayerCantPick"); } }
            public static string PlayerFarAway { get { return ScriptLocalization.Get("Data/MapInScript/Player/PlayerFarAway"); } }
            public static string PlayerGetATreasure { get { return ScriptLocalization.Get("Data/MapInScript/Player/PlayerGetATreasure"); } }
            /// <summary>
            /// PlayerRecoverHp returns the text as Get gives it. Any values to insert into that
            /// text must be added by the caller, since no formatting happens here.
            /// </summary>
            public static string PlayerRecoverHp { get { return ScriptLocalization.Get("Data/MapInScript/Player/PlayerRecoverHp"); } }
            public static string PlayerStarve { get { return ScriptLocalization.Get("Data/MapInScript/Player/PlayerStarve"); } }
            public static string PlayerStay { get { return ScriptLocalization.Get("Data/MapInScript/Player/PlayerStay"); } }
        }
        /// <summary>
        /// Four entries under Data/MapInScript/RoleUITip. RolePTipSet and RoleTipSet differ by one
        /// letter and are separate keys, so swapping the two names would fetch the other entry's
        /// text.
        /// </summary>
        public static class Data_MapInScript_RoleUITip
        {
            public static string RolePTipSet { get { return ScriptLocalization.Get("Data/MapInScript/RoleUITip/RolePTipSet"); } }
            /// <summary>
            /// Like every getter here, this returns Get's result directly, with no fallback if the
            /// lookup yields nothing.
            /// </summary>
            public static string RoleTipClear { get { return ScriptLocalization.Get("Data/MapInScript/RoleUITip/RoleTipClear"); } }
            public static string RoleTipSet { get { return ScriptLocalization.Get("Data/MapInScript/RoleUITip/RoleTipSet"); } }
            public static string RoleTipTitle { get { return ScriptLocalization.Get("Data/MapInScript/RoleUITip/RoleTipTitle"); } }
        }
        /// <summary>
        /// Four entries under Data/MapInScript/ShopUI, distinct from the ShopUITip group below,
        /// which uses its own path segment.
        /// </summary>
        public static class Data_MapInScript_ShopUI
        {
            /// <summary>
            /// EquipQues and PropQues share the Ques ending, but each is its own key:
            /// "Data/MapInScript/ShopUI/EquipQues" and "Data/MapInScript/ShopUI/PropQues".
            /// </summary>
            public static string EquipQues { get { return ScriptLocalization.Get("Data/MapInScript/ShopUI/EquipQues"); } }
            public static string PropQues { get { return ScriptLocalization.Get("Data/MapInScript/ShopUI/PropQues"); } }
            /// <summary>
            /// Reward and RewardQues are separate keys; one is not built from the other.
            /// </summary>
            public static string Reward { get { return ScriptLocalization.Get("Data/MapInScript/ShopUI/Reward"); } }
            public static string RewardQues { get { return ScriptLocalization.Get("Data/MapInScript/ShopUI/RewardQues"); } }
        }
        /// <summary>
        /// Five entries under Data/MapInScript/ShopUITip. For example, CoinNotEnough resolves
        /// "Data/MapInScript/ShopUITip/CoinNotEnough".
        /// </summary>
        public static class Data_MapInScript_ShopUITip
        {
            public static string CoinNotEnough { get { return ScriptLocalization.Get("Data/MapInScript/ShopUITip/CoinNotEnough"); } }
            /// <summary>
            /// EquipExist and EquipFull are independent lookups; this class keeps no state linking
            /// them.
            /// </summary>
            public static string EquipExist { get { return ScriptLocalization.Get("Data/MapInScript/ShopUITip/EquipExist"); } }
            public static string EquipFull { get { return ScriptLocalization.Get("Data/MapInScript/ShopUITip/EquipFull"); } }
            public static string PropFull { get { return ScriptLocalization.Get("Data/MapInScript/ShopUITip/PropFull"); } }
            public static string Tip { get { return ScriptLocalization.Get("Data/MapInScript/ShopUITip/Tip"); } }
        }
        /// <summary>
        /// Three entries under Data/MapInScript/ShowItemStartShow, each with the ShowStart prefix
        /// in its property name and therefore in its key.
        /// </summary>
        public static class Data_MapInScript_ShowItemStartShow
        {
            public static string ShowStartGetMonster { get { return ScriptLocalization.Get("Data/MapInScript/ShowItemStartShow/ShowStartGetMonster"); } }
            /// <summary>
            /// Resolves "Data/MapInScript/ShowItemStartShow/ShowStartNotEnoughMoney", a different
            /// key from ShopUITip's CoinNotEnough, so the two texts are fetched separately.
            /// </summary>
            public static string ShowStartNotEnoughMoney { get { return ScriptLocalization.Get("Data/MapInScript/ShowItemStartShow/ShowStartNotEnoughMoney"); } }
            public static string ShowStartOpenGolden { get { return ScriptLocalization.Get("Data/MapInScript/ShowItemStartShow/ShowStartOpenGolden"); } }
        }
        /// <summary>
        /// Four entries under Data/MapInScript/StoryCollectTitle. Its path segment differs from
        /// StoryCollectUI below, so the two groups cannot share keys.
        /// </summary>
        public static class Data_MapInScript_StoryCollectTitle
        {
            public static string GetALetter { get { return ScriptLocalization.Get("Data/MapInScript/StoryCollectTitle/GetALetter"); } }
            /// <summary>
            /// Orange and Rice are single-word entries. Their keys are the group path plus that
            /// word, for example "Data/MapInScript/StoryCollectTitle/Rice" for the next line.
            /// </summary>
            public static string Orange { get { return ScriptLocalization.Get("Data/MapInScript/StoryCollectTitle/Orange"); } }
            public static string Rice { get { return ScriptLocalization.Get("Data/MapInScript/StoryCollectTitle/Rice"); } }
            public static string WriteALetter { get { return ScriptLocalization.Get("Data/MapInScript/StoryCollectTitle/WriteALetter"); } }
        }
        /// <summary>
        /// Holds one key, "Data/MapInScript/StoryCollectUI/StoryUnlockTip".
        /// </summary>
        public static class Data_MapInScript_StoryCollectUI
        {
            public static string StoryUnlockTip { get { return ScriptLocalization.Get("Data/MapInScript/StoryCollectUI/StoryUnlockTip"); } }
        }
        /// <summary>
        /// Holds one key, "Data/MapInScript/TossMapDice/TossControlDiceEnd".
        /// </summary>
        public static class Data_MapInScript_TossMapDice
        {
            public static string TossControlDiceEnd { get { return ScriptLocalization.Get("Data/MapInScript/TossMapDice/TossControlDiceEnd"); } }
        }
        /// <summary>
        /// Keys here sit directly under Data/MapMainEvent with no MapInScript segment. The property
        /// names keep their underscores inside the key: Event_1000_P0 resolves
        /// "Data/MapMainEvent/Event_1000_P0". Only the underscores in the class name become
        /// slashes. The class has 112 properties, every one ending in _P0.
        /// </summary>
        public static class Data_MapMainEvent
        {
            /// <summary>
            /// Data_MapRandomEvent also has an Event_0_P0. The two do not clash because their class
            /// prefixes, and so their keys, differ.
            /// </summary>
            public static string Event_0_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_0_P0"); } }
            /// <summary>
            /// The numeric ids run in blocks that share their leading digits, such as 1000 to 1006
            /// and 1100 to 1106. Each key is written out in full rather than built from a number,
            /// so a numeric id known only at run time cannot select one of these properties.
            /// </summary>
            public static string Event_1000_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1000_P0"); } }
            public static string Event_1001_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1001_P0"); } }
            public static string Event_1002_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1002_P0"); } }
            public static string Event_1003_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1003_P0"); } }
            public static string Event_1004_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1004_P0"); } }
            public static string Event_1005_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1005_P0"); } }
            public static string Event_1006_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1006_P0"); } }
            public static string Event_1100_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1100_P0"); } }
            public static string Event_1101_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1101_P0"); } }
            public static string Event_1102_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1102_P0"); } }
            public static string Event_1103_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1103_P0"); } }
            public static string Event_1104_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1104_P0"); } }
            public static string Event_1105_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1105_P0"); } }
            public static string Event_1106_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1106_P0"); } }
            public static string Event_1200_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1200_P0"); } }
            public static string Event_1201_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1201_P0"); } }
            public static string Event_1202_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1202_P0"); } }
            public static string Event_1203_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1203_P0"); } }
            public static string Event_1204_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1204_P0"); } }
            public static string Event_1205_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1205_P0"); } }
            public static string Event_1206_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1206_P0"); } }
            public static string Event_1300_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1300_P0"); } }
            public static string Event_1301_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1301_P0"); } }
            public static string Event_1302_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1302_P0"); } }
            public static string Event_1303_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1303_P0"); } }
            public static string Event_1304_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1304_P0"); } }
            public static string Event_1305_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1305_P0"); } }
            public static string Event_1306_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1306_P0"); } }
            public static string Event_1400_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1400_P0"); } }
            public static string Event_1401_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1401_P0"); } }
            public static string Event_1402_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1402_P0"); } }
            public static string Event_1403_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1403_P0"); } }
            public static string Event_1404_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1404_P0"); } }
            public static string Event_1405_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1405_P0"); } }
            public static string Event_1406_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1406_P0"); } }
            public static string Event_1500_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1500_P0"); } }
            public static string Event_1501_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1501_P0"); } }
            public static string Event_1502_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1502_P0"); } }
            public static string Event_1503_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1503_P0"); } }
            public static string Event_1504_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1504_P0"); } }
            public static string Event_1505_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1505_P0"); } }
            public static string Event_1506_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1506_P0"); } }
            /// <summary>
            /// Event_1600_P0 is the only entry in its block, between the 1500 run and the 1700 run.
            /// </summary>
            public static string Event_1600_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1600_P0"); } }
            public static string Event_1700_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1700_P0"); } }
            public static string Event_1701_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1701_P0"); } }
            public static string Event_1702_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1702_P0"); } }
            public static string Event_1703_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1703_P0"); } }
            public static string Event_1704_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1704_P0"); } }
            public static string Event_1705_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1705_P0"); } }
            public static string Event_1706_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1706_P0"); } }
            /// <summary>
            /// The 1800 run covers 1800 to 1807, eight entries, one more than the seven in each
            /// earlier run of this class.
            /// </summary>
            public static string Event_1800_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1800_P0"); } }
            public static string Event_1801_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1801_P0"); } }
            public static string Event_1802_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1802_P0"); } }
            public static string Event_1803_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1803_P0"); } }
            public static string Event_1804_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1804_P0"); } }
            public static string Event_1805_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1805_P0"); } }
            public static string Event_1806_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1806_P0"); } }
            public static string Event_1807_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1807_P0"); } }
            public static string Event_1900_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1900_P0"); } }
            public static string Event_1901_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1901_P0"); } }
            public static string Event_1902_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1902_P0"); } }
            public static string Event_1903_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1903_P0"); } }
            public static string Event_1904_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1904_P0"); } }
            public static string Event_1905_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1905_P0"); } }
            public static string Event_1906_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1906_P0"); } }
            public static string Event_1907_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_1907_P0"); } }
            /// <summary>
            /// The 2000 and 2100 runs each cover eight entries, from xx00 to xx07.
            /// </summary>
            public static string Event_2000_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_2000_P0"); } }
            public static string Event_2001_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_2001_P0"); } }
            public static string Event_2002_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_2002_P0"); } }
            public static string Event_2003_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_2003_P0"); } }
            public static string Event_2004_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_2004_P0"); } }
            public static string Event_2005_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_2005_P0"); } }
            public static string Event_2006_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_2006_P0"); } }
            public static string Event_2007_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_2007_P0"); } }
            public static string Event_2100_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_2100_P0"); } }
            public static string Event_2101_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_2101_P0"); } }
            public static string Event_2102_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_2102_P0"); } }
            public static string Event_2103_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_2103_P0"); } }
            public static string Event_2104_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_2104_P0"); } }
            public static string Event_2105_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_2105_P0"); } }
            public static string Event_2106_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_2106_P0"); } }
            public static string Event_2107_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_2107_P0"); } }
            /// <summary>
            /// Event_3000_P0 is the only entry in its block. The ids then jump to the 5000 runs
            /// below.
            /// </summary>
            public static string Event_3000_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_3000_P0"); } }
            /// <summary>
            /// The 5000 runs vary in length: 5000 to 5006, 5100 to 5106, 5200 to 5207 and 5300 to
            /// 5305.
            /// </summary>
            public static string Event_5000_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_5000_P0"); } }
            public static string Event_5001_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_5001_P0"); } }
            public static string Event_5002_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_5002_P0"); } }
            public static string Event_5003_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_5003_P0"); } }
            public static string Event_5004_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_5004_P0"); } }
            public static string Event_5005_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_5005_P0"); } }
            public static string Event_5006_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_5006_P0"); } }
            public static string Event_5100_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_5100_P0"); } }
            public static string Event_5101_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_5101_P0"); } }
            public static string Event_5102_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_5102_P0"); } }
            public static string Event_5103_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_5103_P0"); } }
            public static string Event_5104_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_5104_P0"); } }
            public static string Event_5105_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_5105_P0"); } }
            public static string Event_5106_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_5106_P0"); } }
            public static string Event_5200_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_5200_P0"); } }
            public static string Event_5201_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_5201_P0"); } }
            public static string Event_5202_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_5202_P0"); } }
            public static string Event_5203_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_5203_P0"); } }
            public static string Event_5204_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_5204_P0"); } }
            public static string Event_5205_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_5205_P0"); } }
            public static string Event_5206_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_5206_P0"); } }
            public static string Event_5207_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_5207_P0"); } }
            /// <summary>
            /// The 5300 run, 5300 to 5305, is the last in this class; Event_5305_P0 is its final
            /// property.
            /// </summary>
            public static string Event_5300_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_5300_P0"); } }
            public static string Event_5301_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_5301_P0"); } }
            public static string Event_5302_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_5302_P0"); } }
            public static string Event_5303_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_5303_P0"); } }
            public static string Event_5304_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_5304_P0"); } }
            public static string Event_5305_P0 { get { return ScriptLocalization.Get("Data/MapMainEvent/Event_5305_P0"); } }
        }
        public static partial class Data_MapRandomEvent
        {
            /// <summary>
            /// Unlike the other nested classes here, Data_MapRandomEvent is declared partial, so
            /// the compiler merges all of its partial declarations into one class. Its keys use the
            /// Data/MapRandomEvent prefix: this line resolves "Data/MapRandomEvent/Event_0_P0".
            /// </summary>
            public static string Event_0_P0 { get { return ScriptLocalization.Get("Data/MapRandomEvent/Event_0_P0"); } }
            /// <summary>
            /// Ids 100 to 104 follow the same pattern: Event_100_P0 resolves
            /// "Data/MapRandomEvent/Event_100_P0", and each read calls Get anew.
            /// </summary>
            public static string Event_100_P0 { get { return ScriptLocalization.Get("Data/MapRandomEvent/Event_100_P0"); } }
            public static string Event_101_P0 { get { return ScriptLocalization.Get("Data/MapRandomEvent/Event_101_P0"); } }
            public static string Event_102_P0 { get { return ScriptLocalization.Get("Data/MapRandomEvent/Event_102_P0"); } }
            public static string Event_103_P0 { get { return ScriptLocalization.Get("Data/MapRandomEvent/Event_103_P0"); } }
            public static string Event_104_P0 { get { return ScriptLocalization.Get("Data/MapRandomEvent/Event_104_P0"); } }
        }
    }
}
