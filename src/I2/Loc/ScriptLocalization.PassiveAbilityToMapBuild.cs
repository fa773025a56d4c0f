/*
 * Provides localized text as static string properties grouped in nested static classes of
 * ScriptLocalization, with one nested class per branch of the term tree. Each property getter
 * passes a fixed term path, such as "Map/Curses/CantUse", to ScriptLocalization.Get and returns
 * whatever that call yields. Callers can then read a string with a plain member access, for
 * example ScriptLocalization.UI_Map.Back, without spelling out the path. These getters hold no
 * state and cache nothing, so every read calls Get again and there is no call order to keep. Each
 * path is the class name with its underscores turned into slashes, then a slash and the key
 * suffix.
 */
namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
	    public static partial class Data_PassiveAbility
	    {
	        /// <summary>
	        /// The numbered run goes from Passive_desc_67 through Passive_desc_99 with no gaps,
	        /// which makes 33 properties. Each number in a property name matches the number in its
	        /// key.
	        /// </summary>
	        public static string Passive_desc_67
	        {
	            // There is no backing field, so the text is fetched on every read. A caller that
	            // keeps the returned string holds the value from the moment it read it, not the
	            // value for any language chosen later.
	            get { return ScriptLocalization.Get("Data/PassiveAbility/Passive_desc_67"); }
	        }
	        
	        public static string Passive_desc_68
	        {
	            get { return ScriptLocalization.Get("Data/PassiveAbility/Passive_desc_68"); }
	        }
	        
	        public static string Passive_desc_69
	        {
	            get { return ScriptLocalization.Get("Data/PassiveAbility/Passive_desc_69"); }
	        }
	        
	        public static string Passive_desc_70
	        {
	            get { return ScriptLocalization.Get("Data/PassiveAbility/Passive_desc_70"); }
	        }
	        
	        public static string Passive_desc_71
	        {
	            get { return ScriptLocalization.Get("Data/PassiveAbility/Passive_desc_71"); }
	        }
	        
	        public static string Passive_desc_72
	        {
	            get { return ScriptLocalization.Get("Data/PassiveAbility/Passive_desc_72"); }
	        }
	        
	        public static string Passive_desc_73
	        {
	            get { return ScriptLocalization.Get("Data/PassiveAbility/Passive_desc_73"); }
	        }
	        
	        public static string Passive_desc_74
	        {
	            get { return ScriptLocalization.Get("Data/PassiveAbility/Passive_desc_74"); }
	        }
	        
	        /// <summary>
	        /// As a worked example of the pattern, Passive_desc_75 reads the term
	        /// "Data/PassiveAbility/Passive_desc_75": the class path, a slash, then the property
	        /// name unchanged.
	        /// </summary>
	        public static string Passive_desc_75
	        {
	            get { return ScriptLocalization.Get("Data/PassiveAbility/Passive_desc_75"); }
	        }
	        
	        public static string Passive_desc_76
	        {
	            get { return ScriptLocalization.Get("Data/PassiveAbility/Passive_desc_76"); }
	        }
	        
	        public static string Passive_desc_77
	        {
	            get { return ScriptLocalization.Get("Data/PassiveAbility/Passive_desc_77"); }
	        }
	        
	        public static string Passive_desc_78
	        {
	            get { return ScriptLocalization.Get("Data/PassiveAbility/Passive_desc_78"); }
	        }
	        
	        public static string Passive_desc_79
	        {
	            get { return ScriptLocalization.Get("Data/PassiveAbility/Passive_desc_79"); }
	        }
	        
	        public static string Passive_desc_80
	        {
	            get { return ScriptLocalization.Get("Data/PassiveAbility/Passive_desc_80"); }
	        }
	        
	        public static string Passive_desc_81
	        {
	            get { return ScriptLocalization.Get("Data/PassiveAbility/Passive_desc_81"); }
	        }
	        
	        public static string Passive_desc_82
	        {
	            get { return ScriptLocalization.Get("Data/PassiveAbility/Passive_desc_82"); }
	        }
	        
	        public static string Passive_desc_83
	        {
	            get { return ScriptLocalization.Get("Data/PassiveAbility/Passive_desc_83"); }
	        }
	        
	        public static string Passive_desc_84
	        {
	            get { return ScriptLocalization.Get("Data/PassiveAbility/Passive_desc_84"); }
	        }
	        
	        /// <summary>
	        /// The key is a string literal, so the compiler cannot check it. Changing the number in
	        /// the key but not in the property name compiles without error, but callers then get
	        /// the text for a different term.
	        /// </summary>
	        public static string Passive_desc_85
	        {
	            get { return ScriptLocalization.Get("Data/PassiveAbility/Passive_desc_85"); }
	        }
	        
	        public static string Passive_desc_86
	        {
	            get { return ScriptLocalization.Get("Data/PassiveAbility/Passive_desc_86"); }
	        }
	        
	        public static string Passive_desc_87
	        {
	            get { return ScriptLocalization.Get("Data/PassiveAbility/Passive_desc_87"); }
	        }
	        
	        public static string Passive_desc_88
	        {
	            get { return ScriptLocalization.Get("Data/PassiveAbility/Passive_desc_88"); }
	        }
	        
	        public static string Passive_desc_89
	        {
	            get { return ScriptLocalization.Get("Data/PassiveAbility/Passive_desc_89"); }
	        }
	        
	        public static string Passive_desc_90
	        {
	            get { return ScriptLocalization.Get("Data/PassiveAbility/Passive_desc_90"); }
	        }
	        
	        public static string Passive_desc_91
	        {
	            get { return ScriptLocalization.Get("Data/PassiveAbility/Passive_desc_91"); }
	        }
	        
	        public static string Passive_desc_92
	        {
	            get { return ScriptLocalization.Get("Data/PassiveAbility/Passive_desc_92"); }
	        }
	        
	        public static string Passive_desc_93
	        {
	            get { return ScriptLocalization.Get("Data/PassiveAbility/Passive_desc_93"); }
	        }
	        
	        public static string Passive_desc_94
	        {
	            get { return ScriptLocalization.Get("Data/PassiveAbility/Passive_desc_94"); }
	        }
	        
	        public static string Passive_desc_95
	        {
	            get { return ScriptLocalization.Get("Data/PassiveAbility/Passive_desc_95"); }
	        }
	        
	        public static string Passive_desc_96
	        {
	            get { return ScriptLocalization.Get("Data/PassiveAbility/Passive_desc_96"); }
	        }
	        
	        public static string Passive_desc_97
	        {
	            get { return ScriptLocalization.Get("Data/PassiveAbility/Passive_desc_97"); }
	        }
	        
	        public static string Passive_desc_98
	        {
	            get { return ScriptLocalization.Get("Data/PassiveAbility/Passive_desc_98"); }
	        }
	        
	        /// <summary>
	        /// This is the last property in the numbered run. A new entry, such as a
	        /// Passive_desc_100, needs its own property and its own key string, written the same
	        /// way.
	        /// </summary>
	        public static string Passive_desc_99
	        {
	            get { return ScriptLocalization.Get("Data/PassiveAbility/Passive_desc_99"); }
	        }
	        
	    }
	    
	    /// <summary>
	    /// The members come in pairs. Each of eleven suffixes (AfterCompare, AfterToss, Armor,
	    /// AttackEnd, BeDestroyed, BeforeCompare, CompareFail, CompareWin, Damage, Freeze, TurnEnd)
	    /// has one Vocabulary_Desc_ term and one Vocabulary_Phrase_ term. This class is not
	    /// partial, so new members must be added inside this declaration.
	    /// </summary>
	    public static class Data_Vocabulary
	    {
	        /// <summary>
	        /// This is the Desc half of the AfterCompare pair. Its Phrase partner reads
	        /// "Data/Vocabulary/Vocabulary_Phrase_AfterCompare", and the two terms differ only in
	        /// the word after "Vocabulary_".
	        /// </summary>
	        public static string Vocabulary_Desc_AfterCompare
	        {
	            get { return ScriptLocalization.Get("Data/Vocabulary/Vocabulary_Desc_AfterCompare"); }
	        }
	        
	        public static string Vocabulary_Desc_AfterToss
	        {
	            get { return ScriptLocalization.Get("Data/Vocabulary/Vocabulary_Desc_AfterToss"); }
	        }
	        
	        public static string Vocabulary_Desc_Armor
	        {
	            get { return ScriptLocalization.Get("Data/Vocabulary/Vocabulary_Desc_Armor"); }
	        }
	        
	        public static string Vocabulary_Desc_AttackEnd
	        {
	            get { return ScriptLocalization.Get("Data/Vocabulary/Vocabulary_Desc_AttackEnd"); }
	        }
	        
	        public static string Vocabulary_Desc_BeDestroyed
	        {
	            get { return ScriptLocalization.Get("Data/Vocabulary/Vocabulary_Desc_BeDestroyed"); }
	        }
	        
	        public static string Vocabulary_Desc_BeforeCompare
	        {
	            get { return ScriptLocalization.Get("Data/Vocabulary/Vocabulary_Desc_BeforeCompare"); }
	        }
	        
	        public static string Vocabulary_Desc_CompareFail
	        {
	            get { return ScriptLocalization.Get("Data/Vocabulary/Vocabulary_Desc_CompareFail"); }
	        }
	        
	        public static string Vocabulary_Desc_CompareWin
	        {
	            get { return ScriptLocalization.Get("Data/Vocabulary/Vocabulary_Desc_CompareWin"); }
	        }
	        
	        public static string Vocabulary_Desc_Damage
	        {
	            get { return ScriptLocalization.Get("Data/Vocabulary/Vocabulary_Desc_Damage"); }
	        }
	        
	        public static string Vocabulary_Desc_Freeze
	        {
	            get { return ScriptLocalization.Get("Data/Vocabulary/Vocabulary_Desc_Freeze"); }
	        }
	        
	        public static string Vocabulary_Desc_TurnEnd
	        {
	            get { return ScriptLocalization.Get("Data/Vocabulary/Vocabulary_Desc_TurnEnd"); }
	        }
	        
	        /// <summary>
	        /// The Phrase group starts here and repeats the Desc suffixes in the same alphabetical
	        /// order. To add a new vocabulary entry with both forms, add one property to each
	        /// group.
	        /// </summary>
	        public static string Vocabulary_Phrase_AfterCompare
	        {
	            get { return ScriptLocalization.Get("Data/Vocabulary/Vocabulary_Phrase_AfterCompare"); }
	        }
	        
	        public static string Vocabulary_Phrase_AfterToss
	        {
	            get { return ScriptLocalization.Get("Data/Vocabulary/Vocabulary_Phrase_AfterToss"); }
	        }
	        
	        public static string Vocabulary_Phrase_Armor
	        {
	            get { return ScriptLocalization.Get("Data/Vocabulary/Vocabulary_Phrase_Armor"); }
	        }
	        
	        public static string Vocabulary_Phrase_AttackEnd
	        {
	            get { return ScriptLocalization.Get("Data/Vocabulary/Vocabulary_Phrase_AttackEnd"); }
	        }
	        
	        public static string Vocabulary_Phrase_BeDestroyed
	        {
	            get { return ScriptLocalization.Get("Data/Vocabulary/Vocabulary_Phrase_BeDestroyed"); }
	        }
	        
	        public static string Vocabulary_Phrase_BeforeCompare
	        {
	            get { return ScriptLocalization.Get("Data/Vocabulary/Vocabulary_Phrase_BeforeCompare"); }
	        }
	        
	        public static string Vocabulary_Phrase_CompareFail
	        {
	            get { return ScriptLocalization.Get("Data/Vocabulary/Vocabulary_Phrase_CompareFail"); }
	        }
	        
	        public static string Vocabulary_Phrase_CompareWin
	        {
	            get { return ScriptLocalization.Get("Data/Vocabulary/Vocabulary_Phrase_CompareWin"); }
	        }
	        
	        public static string Vocabulary_Phrase_Damage
	        {
	            get { return ScriptLocalization.Get("Data/Vocabulary/Vocabulary_Phrase_Damage"); }
	        }
	        
	        public static string Vocabulary_Phrase_Freeze
	        {
	            get { return ScriptLocalization.Get("Data/Vocabulary/Vocabulary_Phrase_Freeze"); }
	        }
	        
	        /// <summary>
	        /// TurnEnd is the last of the eleven pairs. Its Desc partner is
	        /// Vocabulary_Desc_TurnEnd, and the two keys differ only in the Desc or Phrase word.
	        /// </summary>
	        public static string Vocabulary_Phrase_TurnEnd
	        {
	            get { return ScriptLocalization.Get("Data/Vocabulary/Vocabulary_Phrase_TurnEnd"); }
	        }
	        
	    }
	    
	    /// <summary>
	    /// Every member here sits directly under "Map/Curses". Deeper branches under that path,
	    /// such as BuildUp, Event or Player, have their own nested classes, with their names
	    /// extended by one segment per extra level.
	    /// </summary>
	    public static class Map_Curses
	    {
	        /// <summary>
	        /// This property shares its name with Map_Curses_BuildUp.CantBuildUp, but the keys
	        /// differ: "Map/Curses/CantBuildUp" and "Map/Curses/BuildUp/CantBuildUp". They are
	        /// separate terms and can hold different text, so callers must pick the class that
	        /// matches the term they mean.
	        /// </summary>
	        public static string CantBuildUp
	        {
	            get { return ScriptLocalization.Get("Map/Curses/CantBuildUp"); }
	        }
	        
	        public static string CantDropItem
	        {
	            get { return ScriptLocalization.Get("Map/Curses/CantDropItem"); }
	        }
	        
	        public static string CantSold
	        {
	            get { return ScriptLocalization.Get("Map/Curses/CantSold"); }
	        }
	        
	        public static string CantThrow
	        {
	            get { return ScriptLocalization.Get("Map/Curses/CantThrow"); }
	        }
	        
	        public static string CantUse
	        {
	            get { return ScriptLocalization.Get("Map/Curses/CantUse"); }
	        }
	        
	        public static string CantUseRune
	        {
	            get { return ScriptLocalization.Get("Map/Curses/CantUseRune"); }
	        }
	        
	        /// <summary>
	        /// The Consume... members of this class follow one naming scheme: the property name is
	        /// copied unchanged into the last segment of its key. So ConsumeHpWhenConsumeStarve
	        /// reads "Map/Curses/ConsumeHpWhenConsumeStarve".
	        /// </summary>
	        public static string ConsumeHpDiscount
	        {
	            get { return ScriptLocalization.Get("Map/Curses/ConsumeHpDiscount"); }
	        }
	        
	        public static string ConsumeHpWhenConsumeStarve
	        {
	            get { return ScriptLocalization.Get("Map/Curses/ConsumeHpWhenConsumeStarve"); }
	        }
	        
	        public static string ConsumeMoneyWhenGo
	        {
	            get { return ScriptLocalization.Get("Map/Curses/ConsumeMoneyWhenGo"); }
	        }
	        
	        public static string ConsumeMoreStarveWhenGo
	        {
	            get { return ScriptLocalization.Get("Map/Curses/ConsumeMoreStarveWhenGo"); }
	        }
	        
	        public static string ConsumeStarveDiscount
	        {
	            get { return ScriptLocalization.Get("Map/Curses/ConsumeStarveDiscount"); }
	        }
	        
	        public static string DropEquipWhenGo
	        {
	            get { return ScriptLocalization.Get("Map/Curses/DropEquipWhenGo"); }
	        }
	        
	        public static string DropItemWhenGo
	        {
	            get { return ScriptLocalization.Get("Map/Curses/DropItemWhenGo"); }
	        }
	        
	        public static string ItemMoreExpensive
	        {
	            get { return ScriptLocalization.Get("Map/Curses/ItemMoreExpensive"); }
	        }
	        
	        public static string MonsterStimulant
	        {
	            get { return ScriptLocalization.Get("Map/Curses/MonsterStimulant"); }
	        }
	        
	        public static string MoreNegativeEvt
	        {
	            get { return ScriptLocalization.Get("Map/Curses/MoreNegativeEvt"); }
	        }
	        
	        public static string NoMoreMoney
	        {
	            get { return ScriptLocalization.Get("Map/Curses/NoMoreMoney"); }
	        }
	        
	        /// <summary>
	        /// Map_Curses_Event.ShopClose has the same property name, but its key is
	        /// "Map/Curses/Event/ShopClose". Changing the text of one term does not affect the
	        /// other.
	        /// </summary>
	        public static string ShopClose
	        {
	            get { return ScriptLocalization.Get("Map/Curses/ShopClose"); }
	        }
	        
	    }
	    
	    /// <summary>
	    /// This class holds a single property. Its name encodes the two-level path
	    /// "Map/Curses/BuildUp", and the property key adds the final "CantBuildUp" segment.
	    /// </summary>
	    public static class Map_Curses_BuildUp
	    {
	        public static string CantBuildUp
	        {
	            get { return ScriptLocalization.Get("Map/Curses/BuildUp/CantBuildUp"); }
	        }
	        
	    }
	    
	    /// <summary>
	    /// Title and Title2 are two separate terms under the same branch. The number is part of the
	    /// key, "Map/Curses/CursesSelectUI/Title2", not an index into a list.
	    /// </summary>
	    public static class Map_Curses_CursesSelectUI
	    {
	        public static string Title
	        {
	            get { return ScriptLocalization.Get("Map/Curses/CursesSelectUI/Title"); }
	        }
	        
	        public static string Title2
	        {
	            get { return ScriptLocalization.Get("Map/Curses/CursesSelectUI/Title2"); }
	        }
	        
	    }
	    
	    /// <summary>
	    /// Its one member reads "Map/Curses/Event/ShopClose", which is distinct from the
	    /// Map_Curses.ShopClose term one level up.
	    /// </summary>
	    public static class Map_Curses_Event
	    {
	        public static string ShopClose
	        {
	            get { return ScriptLocalization.Get("Map/Curses/Event/ShopClose"); }
	        }
	        
	    }
	    
	    /// <summary>
	    /// NoCurses and Title both live under "Map/Curses/MovingUITip". Each is fetched separately,
	    /// so reading one does not load the other.
	    /// </summary>
	    public static class Map_Curses_MovingUITip
	    {
	        public static string NoCurses
	        {
	            get { return ScriptLocalization.Get("Map/Curses/MovingUITip/NoCurses"); }
	        }
	        
	        public static string Title
	        {
	            get { return ScriptLocalization.Get("Map/Curses/MovingUITip/Title"); }
	        }
	        
	    }

	    /// <summary>
	    /// The three members, DropEquip, DropItem and DropMoney, share the prefix
	    /// "Map/Curses/Player/". Their keys end in exactly the property names.
	    /// </summary>
	    public static class Map_Curses_Player
	    {
	        public static string DropEquip
	        {
	            get { return ScriptLocalization.Get("Map/Curses/Player/DropEquip"); }
	        }
	        
	        public static string DropItem
	        {
	            get { return ScriptLocalization.Get("Map/Curses/Player/DropItem"); }
	        }
	        
	        public static string DropMoney
	        {
	            get { return ScriptLocalization.Get("Map/Curses/Player/DropMoney"); }
	        }
	        
	    }
	    
	    /// <summary>
	    /// Hour, Minute and Second are separate terms under "Map/DeadInfo/Time". Each getter
	    /// returns only its own term's text, and nothing in this class joins them with numbers.
	    /// </summary>
	    public static class Map_DeadInfo_Time
	    {
	        public static string Hour
	        {
	            get { return ScriptLocalization.Get("Map/DeadInfo/Time/Hour"); }
	        }
	        
	        public static string Minute
	        {
	            get { return ScriptLocalization.Get("Map/DeadInfo/Time/Minute"); }
	        }
	        
	        public static string Second
	        {
	            get { return ScriptLocalization.Get("Map/DeadInfo/Time/Second"); }
	        }
	        
	    }
	    
	    /// <summary>
	    /// Every member reads a term under "Map/ItemTip/Button". Paired members such as Last and
	    /// Next, or YesBuy and NoBuy, are still independent terms, each with its own lookup.
	    /// </summary>
	    public static class Map_ItemTip_Button
	    {
	        public static string Drop
	        {
	            get { return ScriptLocalization.Get("Map/ItemTip/Button/Drop"); }
	        }
	        
	        public static string GiveUp
	        {
	            get { return ScriptLocalization.Get("Map/ItemTip/Button/GiveUp"); }
	        }
	        
	        public static string Last
	        {
	            get { return ScriptLocalization.Get("Map/ItemTip/Button/Last"); }
	        }
	        
	        public static string Next
	        {
	            get { return ScriptLocalization.Get("Map/ItemTip/Button/Next"); }
	        }
	        
	        public static string NoBuy
	        {
	            get { return ScriptLocalization.Get("Map/ItemTip/Button/NoBuy"); }
	        }
	        
	        public static string Sold
	        {
	            get { return ScriptLocalization.Get("Map/ItemTip/Button/Sold"); }
	        }
	        
	        public static string Take
	        {
	            get { return ScriptLocalization.Get("Map/ItemTip/Button/Take"); }
	        }
	        
	        public static string Use
	        {
	            get { return ScriptLocalization.Get("Map/ItemTip/Button/Use"); }
	        }
	        
	        public static string YesBuy
	        {
	            get { return ScriptLocalization.Get("Map/ItemTip/Button/YesBuy"); }
	        }
	        
	        /// <summary>
	        /// The lowercase property name is kept exactly as it appears in the key
	        /// "Map/ItemTip/Button/huidang". Renaming the property does not rename the term, so the
	        /// key string has to stay as it is for the lookup to keep finding the same text.
	        /// </summary>
	        public static string huidang
	        {
	            get { return ScriptLocalization.Get("Map/ItemTip/Button/huidang"); }
	        }
	        
	    }
	    
	    /// <summary>
	    /// The eleven members read terms directly under "Map/Mission". Deeper branches under that
	    /// path, UI and UI/Tip, each have a separate nested class.
	    /// </summary>
	    public static class Map_Mission
	    {
	        public static string ConsumeCoin
	        {
	            get { return ScriptLocalization.Get("Map/Mission/ConsumeCoin"); }
	        }
	        
	        public static string ConsumeHp
	        {
	            get { return ScriptLocalization.Get("Map/Mission/ConsumeHp"); }
	        }
	        
	        public static string ConsumeStarve
	        {
	            get { return ScriptLocalization.Get("Map/Mission/ConsumeStarve"); }
	        }
	        
	        public static string DropEquip
	        {
	            get { return ScriptLocalization.Get("Map/Mission/DropEquip"); }
	        }
	        
	        public static string EnterShop
	        {
	            get { return ScriptLocalization.Get("Map/Mission/EnterShop"); }
	        }
	        
	        public static string GetSpecialProps
	        {
	            get { return ScriptLocalization.Get("Map/Mission/GetSpecialProps"); }
	        }
	        
	        public static string KillMonster
	        {
	            get { return ScriptLocalization.Get("Map/Mission/KillMonster"); }
	        }
	        
	        public static string MeetNegativeEvt
	        {
	            get { return ScriptLocalization.Get("Map/Mission/MeetNegativeEvt"); }
	        }
	        
	        public static string OpenGoldenTreasure
	        {
	            get { return ScriptLocalization.Get("Map/Mission/OpenGoldenTreasure"); }
	        }
	        
	        public static string ThrowDice
	        {
	            get { return ScriptLocalization.Get("Map/Mission/ThrowDice"); }
	        }
	        
	        public static string UseItem
	        {
	            get { return ScriptLocalization.Get("Map/Mission/UseItem"); }
	        }
	        
	    }
	    
	    /// <summary>
	    /// Award, Mission and Receive are looked up under "Map/Mission/UI". This class has a member
	    /// named Mission, which is also the name of a segment in its own path.
	    /// </summary>
	    public static class Map_Mission_UI
	    {
	        public static string Award
	        {
	            get { return ScriptLocalization.Get("Map/Mission/UI/Award"); }
	        }
	        
	        public static string Mission
	        {
	            get { return ScriptLocalization.Get("Map/Mission/UI/Mission"); }
	        }
	        
	        public static string Receive
	        {
	            get { return ScriptLocalization.Get("Map/Mission/UI/Receive"); }
	        }
	        
	    }
	    
	    /// <summary>
	    /// MissionRefreshTitle and MissionRefreshDesc form a title and description pair under
	    /// "Map/Mission/UI/Tip". Their keys differ only in their final word.
	    /// </summary>
	    public static class Map_Mission_UI_Tip
	    {
	        public static string MissionRefreshDesc
	        {
	            get { return ScriptLocalization.Get("Map/Mission/UI/Tip/MissionRefreshDesc"); }
	        }
	        
	        public static string MissionRefreshTitle
	        {
	            get { return ScriptLocalization.Get("Map/Mission/UI/Tip/MissionRefreshTitle"); }
	        }
	        
	    }
	    
	    public static class UI_Battle
	    {
	        public static string Battle_RoundInfo
	        {
	            get { return ScriptLocalization.Get("UI/Battle/Battle_RoundInfo"); }
	        }
	        
	    }

	    /// <summary>
	    /// The property names here use mixed casing (END_TURN, You_died, newturn). Each key copies
	    /// its property name character for character after "UI/BattleTips/", so the casing in the
	    /// key is exactly what the getter asks Get for.
	    /// </summary>
	    public static class UI_BattleTips
	    {
	        public static string Again
	        {
	            get { return ScriptLocalization.Get("UI/BattleTips/Again"); }
	        }
	        
	        /// <summary>
	        /// Card_Max and Card_Min keep their underscores in the keys, for example
	        /// "UI/BattleTips/Card_Max". Max, a few members later, is a separate term with its own
	        /// key.
	        /// </summary>
	        public static string Card_Max
	        {
	            get { return ScriptLocalization.Get("UI/BattleTips/Card_Max"); }
	        }
	        
	        public static string Card_Min
	        {
	            get { return ScriptLocalization.Get("UI/BattleTips/Card_Min"); }
	        }
	        
	        public static string Deck
	        {
	            get { return ScriptLocalization.Get("UI/BattleTips/Deck"); }
	        }
	        
	        /// <summary>
	        /// Both END_TURN and ENEMY_TURN keep their upper-case spelling in the keys
	        /// "UI/BattleTips/END_TURN" and "UI/BattleTips/ENEMY_TURN".
	        /// </summary>
	        public static string END_TURN
	        {
	            get { return ScriptLocalization.Get("UI/BattleTips/END_TURN"); }
	        }
	        
	        public static string ENEMY_TURN
	        {
	            get { return ScriptLocalization.Get("UI/BattleTips/ENEMY_TURN"); }
	        }
	        
	        public static string Max
	        {
	            get { return ScriptLocalization.Get("UI/BattleTips/Max"); }
	        }
	        
	        public static string Reward_Close
	        {
	            get { return ScriptLocalization.Get("UI/BattleTips/Reward_Close"); }
	        }
	        
	        public static string Reward_Select
	        {
	            get { return ScriptLocalization.Get("UI/BattleTips/Reward_Select"); }
	        }
	        
	        public static string Run
	        {
	            get { return ScriptLocalization.Get("UI/BattleTips/Run"); }
	        }
	        
	        public static string Split
	        {
	            get { return ScriptLocalization.Get("UI/BattleTips/Split"); }
	        }
	        
	        public static string Tutorial_BattleRule
	        {
	            get { return ScriptLocalization.Get("UI/BattleTips/Tutorial_BattleRule"); }
	        }
	        
	        public static string You_died
	        {
	            get { return ScriptLocalization.Get("UI/BattleTips/You_died"); }
	        }
	        
	        /// <summary>
	        /// The property name and the last key segment are spelled identically as "cirt". A
	        /// change to either one has to be made to the other as well, or the lookup asks for a
	        /// different term.
	        /// </summary>
	        public static string cirt
	        {
	            get { return ScriptLocalization.Get("UI/BattleTips/cirt"); }
	        }
	        
	        public static string fatigue
	        {
	            get { return ScriptLocalization.Get("UI/BattleTips/fatigue"); }
	        }
	        
	        public static string newturn
	        {
	            get { return ScriptLocalization.Get("UI/BattleTips/newturn"); }
	        }
	        
	        public static string skill
	        {
	            get { return ScriptLocalization.Get("UI/BattleTips/skill"); }
	        }
	        
	        public static string violent
	        {
	            get { return ScriptLocalization.Get("UI/BattleTips/violent"); }
	        }
	        
	    }
	    
	    /// <summary>
	    /// ArmorTitle and ArmorInfo, AttackTitle and AttackInfo, CritTitle and CritInfo, and
	    /// HpTitle and HpInfo come in Title and Info pairs under "UI/Faith". The remaining members
	    /// are single terms.
	    /// </summary>
	    public static class UI_Faith
	    {
	        public static string ArmorInfo
	        {
	            get { return ScriptLocalization.Get("UI/Faith/ArmorInfo"); }
	        }
	        
	        public static string ArmorTitle
	        {
	            get { return ScriptLocalization.Get("UI/Faith/ArmorTitle"); }
	        }
	        
	        public static string AttackInfo
	        {
	            get { return ScriptLocalization.Get("UI/Faith/AttackInfo"); }
	        }
	        
	        public static string AttackTitle
	        {
	            get { return ScriptLocalization.Get("UI/Faith/AttackTitle"); }
	        }
	        
	        public static string CritInfo
	        {
	            get { return ScriptLocalization.Get("UI/Faith/CritInfo"); }
	        }
	        
	        public static string CritTitle
	        {
	            get { return ScriptLocalization.Get("UI/Faith/CritTitle"); }
	        }
	        
	        public static string CurrentLevel
	        {
	            get { return ScriptLocalization.Get("UI/Faith/CurrentLevel"); }
	        }
	        
	        public static string Endless
	        {
	            get { return ScriptLocalization.Get("UI/Faith/Endless"); }
	        }
	        
	        public static string Faith
	        {
	            get { return ScriptLocalization.Get("UI/Faith/Faith"); }
	        }
	        
	        public static string HpInfo
	        {
	            get { return ScriptLocalization.Get("UI/Faith/HpInfo"); }
	        }
	        
	        public static string HpTitle
	        {
	            get { return ScriptLocalization.Get("UI/Faith/HpTitle"); }
	        }
	        
	        public static string KilledMonsterNow
	        {
	            get { return ScriptLocalization.Get("UI/Faith/KilledMonsterNow"); }
	        }
	        
	        public static string KilledMonsterSum
	        {
	            get { return ScriptLocalization.Get("UI/Faith/KilledMonsterSum"); }
	        }
	        
	        public static string Level
	        {
	            get { return ScriptLocalization.Get("UI/Faith/Level"); }
	        }
	        
	        public static string LongestLevel
	        {
	            get { return ScriptLocalization.Get("UI/Faith/LongestLevel"); }
	        }
	        
	        /// <summary>
	        /// This is the one property whose name differs from its key. The key segment "Lv Up"
	        /// contains a space, which a C# identifier cannot, so the property is named Lv_Up while
	        /// Get receives "UI/Faith/Lv Up". Copying the property name into the key would look up
	        /// "UI/Faith/Lv_Up", which is a different term.
	        /// </summary>
	        public static string Lv_Up
	        {
	            get { return ScriptLocalization.Get("UI/Faith/Lv Up"); }
	        }
	        
	        public static string OpenRound
	        {
	            get { return ScriptLocalization.Get("UI/Faith/OpenRound"); }
	        }
	        
	        public static string SuccessRatio
	        {
	            get { return ScriptLocalization.Get("UI/Faith/SuccessRatio"); }
	        }
	        
	        /// <summary>
	        /// feng, huo, shui and tu are four lowercase terms that sit next to each other under
	        /// "UI/Faith". Each is named here exactly as in its key.
	        /// </summary>
	        public static string feng
	        {
	            get { return ScriptLocalization.Get("UI/Faith/feng"); }
	        }
	        
	        public static string huo
	        {
	            get { return ScriptLocalization.Get("UI/Faith/huo"); }
	        }
	        
	        public static string shui
	        {
	            get { return ScriptLocalization.Get("UI/Faith/shui"); }
	        }
	        
	        public static string tu
	        {
	            get { return ScriptLocalization.Get("UI/Faith/tu"); }
	        }
	        
	        /// <summary>
	        /// zhoumu is the last member of UI_Faith. Its key is "UI/Faith/zhoumu", with the same
	        /// lowercase spelling.
	        /// </summary>
	        public static string zhoumu
	        {
	            get { return ScriptLocalization.Get("UI/Faith/zhoumu"); }
	        }
	        
	    }
	    
	    /// <summary>
	    /// The members read terms directly under "UI/Map" and mix PascalCase, upper-case (PICKUP)
	    /// and lowercase names. Each name is copied unchanged into its key. The Build branch
	    /// beneath this path has its own class, UI_Map_Build.
	    /// </summary>
	    public static class UI_Map
	    {
	        public static string Achievement
	        {
	            get { return ScriptLocalization.Get("UI/Map/Achievement"); }
	        }
	        
	        public static string Back
	        {
	            get { return ScriptLocalization.Get("UI/Map/Back"); }
	        }
	        
	        public static string Document
	        {
	            get { return ScriptLocalization.Get("UI/Map/Document"); }
	        }
	        
	        public static string Loading
	        {
	            get { return ScriptLocalization.Get("UI/Map/Loading"); }
	        }
	        
	        public static string New_skills
	        {
	            get { return ScriptLocalization.Get("UI/Map/New_skills"); }
	        }
	        
	        /// <summary>
	        /// PICKUP keeps its upper-case spelling in the key "UI/Map/PICKUP", matching the
	        /// property name exactly.
	        /// </summary>
	        public static string PICKUP
	        {
	            get { return ScriptLocalization.Get("UI/Map/PICKUP"); }
	        }
	        
	        public static string Quit
	        {
	            get { return ScriptLocalization.Get("UI/Map/Quit"); }
	        }
	        
	        public static string RestartBattle
	        {
	            get { return ScriptLocalization.Get("UI/Map/RestartBattle"); }
	        }
	        
	        public static string RoleInfoUI
	        {
	            get { return ScriptLocalization.Get("UI/Map/RoleInfoUI"); }
	        }
	        
	        public static string StoryCollect
	        {
	            get { return ScriptLocalization.Get("UI/Map/StoryCollect"); }
	        }
	        
	        /// <summary>
	        /// chushou, diuqi and shiyong are lowercase terms under "UI/Map". Their keys are
	        /// spelled exactly as the property names.
	        /// </summary>
	        public static string chushou
	        {
	            get { return ScriptLocalization.Get("UI/Map/chushou"); }
	        }
	        
	        public static string close
	        {
	            get { return ScriptLocalization.Get("UI/Map/close"); }
	        }
	        
	        public static string diuqi
	        {
	            get { return ScriptLocalization.Get("UI/Map/diuqi"); }
	        }
	        
	        public static string goddess
	        {
	            get { return ScriptLocalization.Get("UI/Map/goddess"); }
	        }
	        
	        public static string shiyong
	        {
	            get { return ScriptLocalization.Get("UI/Map/shiyong"); }
	        }
	        
	        public static string suicide
	        {
	            get { return ScriptLocalization.Get("UI/Map/suicide"); }
	        }
	        
	    }
	    
	    /// <summary>
	    /// Most members come in pairs of a name and the same name with "Des" added, for BuildAll,
	    /// BuildGem, BuildJewelry, BuildLegend, BuildSimple and BuildUnlocked.
	    /// BuildChooseUnlockTitle and BuildChooseUnlockDesc use "Desc" instead of "Des", so the
	    /// suffix of one pair cannot be assumed from another.
	    /// </summary>
	    public static class UI_Map_Build
	    {
	        public static string BuildAll
	        {
	            get { return ScriptLocalization.Get("UI/Map/Build/BuildAll"); }
	        }
	        
	        /// <summary>
	        /// This is the description half of the BuildAll pair. Its key
	        /// "UI/Map/Build/BuildAllDes" adds only "Des" to the name of its partner.
	        /// </summary>
	        public static string BuildAllDes
	        {
	            get { return ScriptLocalization.Get("UI/Map/Build/BuildAllDes"); }
	        }
	        
	        /// <summary>
	        /// Here the suffix is "Desc", not the "Des" the other pairs in this class use. The key
	        /// must match this spelling exactly.
	        /// </summary>
	        public static string BuildChooseUnlockDesc
	        {
	            get { return ScriptLocalization.Get("UI/Map/Build/BuildChooseUnlockDesc"); }
	        }
	        
	        public static string BuildChooseUnlockTitle
	        {
	            get { return ScriptLocalization.Get("UI/Map/Build/BuildChooseUnlockTitle"); }
	        }
	        
	        public static string BuildGem
	        {
	            get { return ScriptLocalization.Get("UI/Map/Build/BuildGem"); }
	        }
	        
	        public static string BuildGemDes
	        {
	            get { return ScriptLocalization.Get("UI/Map/Build/BuildGemDes"); }
	        }
	        
	        public static string BuildJewelry
	        {
	            get { return ScriptLocalization.Get("UI/Map/Build/BuildJewelry"); }
	        }
	        
	        public static string BuildJewelryDes
	        {
	            get { return ScriptLocalization.Get("UI/Map/Build/BuildJewelryDes"); }
	        }
	        
	        public static string BuildLegend
	        {
	            get { return ScriptLocalization.Get("UI/Map/Build/BuildLegend"); }
	        }
	        
	        public static string BuildLegendDes
	        {
	            get { return ScriptLocalization.Get("UI/Map/Build/BuildLegendDes"); }
	        }
	        
	        public static string BuildSimple
	        {
	            get { return ScriptLocalization.Get("UI/Map/Build/BuildSimple"); }
	        }
	        
	        public static string BuildSimpleDes
	        {
	            get { return ScriptLocalization.Get("UI/Map/Build/BuildSimpleDes"); }
	        }
	        
	        public static string BuildUnlocked
	        {
	            get { return ScriptLocalization.Get("UI/Map/Build/BuildUnlocked"); }
	        }
	        
	        public static string BuildUnlockedDes
	        {
	            get { return ScriptLocalization.Get("UI/Map/Build/BuildUnlockedDes"); }
	        }
	        
	        /// <summary>
	        /// ChooseAfterBuild is the last member here and has no "Des" partner. Its key is
	        /// "UI/Map/Build/ChooseAfterBuild".
	        /// </summary>
	        public static string ChooseAfterBuild
	        {
	            get { return ScriptLocalization.Get("UI/Map/Build/ChooseAfterBuild"); }
	        }
	        
	    }

	}
}
