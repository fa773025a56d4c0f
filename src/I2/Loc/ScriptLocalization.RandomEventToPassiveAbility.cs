/*
 * Exposes fixed translation keys as read-only static string properties, grouped into nested static
 * classes under ScriptLocalization by data category: map random events, map sights to items, map
 * switch info, monster battle tips and passive ability descriptions. Each getter passes one
 * literal key of the form Data/<category>/<name> to ScriptLocalization.Get and returns the result,
 * so callers read a property instead of spelling out the key. Nothing is stored here, and every
 * read performs a fresh lookup. Within each class the members follow ordinal string order of their
 * names, not numeric order.
 */
using I2.Loc;

namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		public static partial class Data_MapRandomEvent
		{
			/// <summary>
			/// Data_MapRandomEvent is declared partial, so other declarations can add members to
			/// it, but a second member with a name used here will not compile. Every key in this
			/// group sits under Data/MapRandomEvent/ and ends in _P0. This first getter shows the
			/// ordering rule: Event_105_P0 precedes Event_1_P0 because, after the shared prefix
			/// Event_1, the character '0' sorts before '_' in ordinal comparison.
			/// </summary>
			public static string Event_105_P0
			{
				// The getter returns whatever ScriptLocalization.Get yields for this literal key.
				// Nothing is cached, so two reads can differ if Get resolves the key differently
				// between them. The property name matches the last key segment, and renaming one
				// without the other breaks that match.
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_105_P0"); }
			}

			public static string Event_106_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_106_P0"); }
			}

			public static string Event_107_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_107_P0"); }
			}

			public static string Event_108_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_108_P0"); }
			}

			/// <summary>
			/// Event_1_P0 comes after the Event_10x entries and before Event_200_P0. The same
			/// ordinal pattern puts Event_2_P0 after Event_208_P0, Event_3_P0 after Event_308_P0
			/// and Event_4_P0 after Event_408_P0.
			/// </summary>
			public static string Event_1_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_1_P0"); }
			}

			/// <summary>
			/// Event_200_P0 through Event_208_P0 form a run of nine consecutive numbers. Each
			/// getter differs from its neighbours only in the numeric part, which appears in both
			/// the property name and the key.
			/// </summary>
			public static string Event_200_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_200_P0"); }
			}

			public static string Event_201_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_201_P0"); }
			}

			public static string Event_202_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_202_P0"); }
			}

			public static string Event_203_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_203_P0"); }
			}

			public static string Event_204_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_204_P0"); }
			}

			public static string Event_205_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_205_P0"); }
			}

			public static string Event_206_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_206_P0"); }
			}

			public static string Event_207_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_207_P0"); }
			}

			public static string Event_208_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_208_P0"); }
			}

			public static string Event_2_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_2_P0"); }
			}

			/// <summary>
			/// The 300 series repeats the 200 layout with nine keys, Event_300_P0 to Event_308_P0,
			/// followed by the single-digit Event_3_P0.
			/// </summary>
			public static string Event_300_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_300_P0"); }
			}

			public static string Event_301_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_301_P0"); }
			}

			public static string Event_302_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_302_P0"); }
			}

			public static string Event_303_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_303_P0"); }
			}

			public static string Event_304_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_304_P0"); }
			}

			public static string Event_305_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_305_P0"); }
			}

			public static string Event_306_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_306_P0"); }
			}

			public static string Event_307_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_307_P0"); }
			}

			public static string Event_308_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_308_P0"); }
			}

			public static string Event_3_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_3_P0"); }
			}

			/// <summary>
			/// The 400 series has the same nine-key layout, Event_400_P0 to Event_408_P0, followed
			/// by Event_4_P0.
			/// </summary>
			public static string Event_400_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_400_P0"); }
			}

			public static string Event_401_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_401_P0"); }
			}

			public static string Event_402_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_402_P0"); }
			}

			public static string Event_403_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_403_P0"); }
			}

			public static string Event_404_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_404_P0"); }
			}

			public static string Event_405_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_405_P0"); }
			}

			public static string Event_406_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_406_P0"); }
			}

			public static string Event_407_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_407_P0"); }
			}

			public static string Event_408_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_408_P0"); }
			}

			public static string Event_4_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_4_P0"); }
			}

			/// <summary>
			/// Event_5_P0, Event_6_P0 and Event_7_P0 are the last entries of this declaration and
			/// follow Event_4_P0 in ordinal order.
			/// </summary>
			public static string Event_5_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_5_P0"); }
			}

			public static string Event_6_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_6_P0"); }
			}

			public static string Event_7_P0
			{
				get { return ScriptLocalization.Get ("Data/MapRandomEvent/Event_7_P0"); }
			}

		}

		/// <summary>
		/// Data_MapSightToItem is not partial, so all of its members are declared in this block.
		/// Its keys live under Data/MapSightToItem/ and use the prefix shu2_ followed by a number.
		/// Because the numbers are compared as strings, shu2_10 through shu2_18 come between shu2_1
		/// and shu2_2.
		/// </summary>
		public static class Data_MapSightToItem
		{
			public static string shu2_0
			{
				// As in every getter here, the key is a compile-time constant, so no formatting or
				// concatenation happens at read time. The only work per read is the call to Get.
				get { return ScriptLocalization.Get ("Data/MapSightToItem/shu2_0"); }
			}

			public static string shu2_1
			{
				get { return ScriptLocalization.Get ("Data/MapSightToItem/shu2_1"); }
			}

			public static string shu2_10
			{
				get { return ScriptLocalization.Get ("Data/MapSightToItem/shu2_10"); }
			}

			public static string shu2_11
			{
				get { return ScriptLocalization.Get ("Data/MapSightToItem/shu2_11"); }
			}

			public static string shu2_12
			{
				get { return ScriptLocalization.Get ("Data/MapSightToItem/shu2_12"); }
			}

			public static string shu2_13
			{
				get { return ScriptLocalization.Get ("Data/MapSightToItem/shu2_13"); }
			}

			public static string shu2_14
			{
				get { return ScriptLocalization.Get ("Data/MapSightToItem/shu2_14"); }
			}

			public static string shu2_17
			{
				get { return ScriptLocalization.Get ("Data/MapSightToItem/shu2_17"); }
			}

			public static string shu2_18
			{
				get { return ScriptLocalization.Get ("Data/MapSightToItem/shu2_18"); }
			}

			/// <summary>
			/// shu2_2 is a prefix of shu2_21, and a shorter string that is a prefix of a longer one
			/// sorts first. That puts shu2_2 ahead of shu2_21 to shu2_29, which in turn come before
			/// shu2_3.
			/// </summary>
			public static string shu2_2
			{
				get { return ScriptLocalization.Get ("Data/MapSightToItem/shu2_2"); }
			}

			public static string shu2_21
			{
				get { return ScriptLocalization.Get ("Data/MapSightToItem/shu2_21"); }
			}

			public static string shu2_23
			{
				get { return ScriptLocalization.Get ("Data/MapSightToItem/shu2_23"); }
			}

			public static string shu2_24
			{
				get { return ScriptLocalization.Get ("Data/MapSightToItem/shu2_24"); }
			}

			public static string shu2_25
			{
				get { return ScriptLocalization.Get ("Data/MapSightToItem/shu2_25"); }
			}

			public static string shu2_26
			{
				get { return ScriptLocalization.Get ("Data/MapSightToItem/shu2_26"); }
			}

			public static string shu2_27
			{
				get { return ScriptLocalization.Get ("Data/MapSightToItem/shu2_27"); }
			}

			public static string shu2_28
			{
				get { return ScriptLocalization.Get ("Data/MapSightToItem/shu2_28"); }
			}

			public static string shu2_29
			{
				get { return ScriptLocalization.Get ("Data/MapSightToItem/shu2_29"); }
			}

			/// <summary>
			/// shu2_3 to shu2_9 close the class. Each has a single digit after the underscore, so
			/// each follows every two-digit key that starts with a smaller digit.
			/// </summary>
			public static string shu2_3
			{
				get { return ScriptLocalization.Get ("Data/MapSightToItem/shu2_3"); }
			}

			public static string shu2_4
			{
				get { return ScriptLocalization.Get ("Data/MapSightToItem/shu2_4"); }
			}

			public static string shu2_5
			{
				get { return ScriptLocalization.Get ("Data/MapSightToItem/shu2_5"); }
			}

			public static string shu2_6
			{
				get { return ScriptLocalization.Get ("Data/MapSightToItem/shu2_6"); }
			}

			public static string shu2_7
			{
				get { return ScriptLocalization.Get ("Data/MapSightToItem/shu2_7"); }
			}

			public static string shu2_8
			{
				get { return ScriptLocalization.Get ("Data/MapSightToItem/shu2_8"); }
			}

			public static string shu2_9
			{
				get { return ScriptLocalization.Get ("Data/MapSightToItem/shu2_9"); }
			}

		}

		/// <summary>
		/// Data_MapSwitchInfo holds keys under Data/MapSwitchInfo/, named Info_ plus a number.
		/// Because it is not partial, this block is its full member list. Ordinal order mixes
		/// numbers of different lengths: Info_1 precedes Info_1001, which precedes Info_2, which
		/// precedes Info_2000.
		/// </summary>
		public static class Data_MapSwitchInfo
		{
			public static string Info_0
			{
				get { return ScriptLocalization.Get ("Data/MapSwitchInfo/Info_0"); }
			}

			public static string Info_1
			{
				get { return ScriptLocalization.Get ("Data/MapSwitchInfo/Info_1"); }
			}

			/// <summary>
			/// Info_1001 sits between Info_1 and Info_2. Info_1 is its prefix, and Info_2 differs
			/// at the first digit after the underscore, where '1' comes before '2'.
			/// </summary>
			public static string Info_1001
			{
				get { return ScriptLocalization.Get ("Data/MapSwitchInfo/Info_1001"); }
			}

			public static string Info_2
			{
				get { return ScriptLocalization.Get ("Data/MapSwitchInfo/Info_2"); }
			}

			/// <summary>
			/// Info_2000 starts a run that steps by ten up to Info_2110. Info_2011 and Info_2111
			/// sit right after Info_2010 and Info_2110, since they share all but the last digit
			/// with them.
			/// </summary>
			public static string Info_2000
			{
				get { return ScriptLocalization.Get ("Data/MapSwitchInfo/Info_2000"); }
			}

			public static string Info_2010
			{
				get { return ScriptLocalization.Get ("Data/MapSwitchInfo/Info_2010"); }
			}

			public static string Info_2011
			{
				get { return ScriptLocalization.Get ("Data/MapSwitchInfo/Info_2011"); }
			}

			public static string Info_2020
			{
				get { return ScriptLocalization.Get ("Data/MapSwitchInfo/Info_2020"); }
			}

			public static string Info_2030
			{
				get { return ScriptLocalization.Get ("Data/MapSwitchInfo/Info_2030"); }
			}

			public static string Info_2040
			{
				get { return ScriptLocalization.Get ("Data/MapSwitchInfo/Info_2040"); }
			}

			public static string Info_2050
			{
				get { return ScriptLocalization.Get ("Data/MapSwitchInfo/Info_2050"); }
			}

			public static string Info_2060
			{
				get { return ScriptLocalization.Get ("Data/MapSwitchInfo/Info_2060"); }
			}

			public static string Info_2070
			{
				get { return ScriptLocalization.Get ("Data/MapSwitchInfo/Info_2070"); }
			}

			public static string Info_2080
			{
				get { return ScriptLocalization.Get ("Data/MapSwitchInfo/Info_2080"); }
			}

			public static string Info_2090
			{
				get { return ScriptLocalization.Get ("Data/MapSwitchInfo/Info_2090"); }
			}

			public static string Info_2100
			{
				get { return ScriptLocalization.Get ("Data/MapSwitchInfo/Info_2100"); }
			}

			public static string Info_2110
			{
				get { return ScriptLocalization.Get ("Data/MapSwitchInfo/Info_2110"); }
			}

			public static string Info_2111
			{
				get { return ScriptLocalization.Get ("Data/MapSwitchInfo/Info_2111"); }
			}

			/// <summary>
			/// Info_3, Info_3000 and Info_4 close the class. Info_3000 follows Info_3 because the
			/// shorter key is a prefix of the longer one.
			/// </summary>
			public static string Info_3
			{
				get { return ScriptLocalization.Get ("Data/MapSwitchInfo/Info_3"); }
			}

			public static string Info_3000
			{
				get { return ScriptLocalization.Get ("Data/MapSwitchInfo/Info_3000"); }
			}

			public static string Info_4
			{
				get { return ScriptLocalization.Get ("Data/MapSwitchInfo/Info_4"); }
			}

		}

		/// <summary>
		/// Data_Monster is non-partial and holds eight keys under Data/Monster/. Each is
		/// Monster_BattleTips followed by a three-digit number from 201 to 213. Since every number
		/// has the same width, ordinal order here matches numeric order.
		/// </summary>
		public static class Data_Monster
		{
			/// <summary>
			/// The key repeats the Monster_ prefix after the Data/Monster/ category, so the full
			/// key is Data/Monster/Monster_BattleTips201. Lookups depend on that exact spelling.
			/// </summary>
			public static string Monster_BattleTips201
			{
				get { return ScriptLocalization.Get ("Data/Monster/Monster_BattleTips201"); }
			}

			public static string Monster_BattleTips204
			{
				get { return ScriptLocalization.Get ("Data/Monster/Monster_BattleTips204"); }
			}

			public static string Monster_BattleTips206
			{
				get { return ScriptLocalization.Get ("Data/Monster/Monster_BattleTips206"); }
			}

			public static string Monster_BattleTips208
			{
				get { return ScriptLocalization.Get ("Data/Monster/Monster_BattleTips208"); }
			}

			public static string Monster_BattleTips210
			{
				get { return ScriptLocalization.Get ("Data/Monster/Monster_BattleTips210"); }
			}

			public static string Monster_BattleTips211
			{
				get { return ScriptLocalization.Get ("Data/Monster/Monster_BattleTips211"); }
			}

			public static string Monster_BattleTips212
			{
				get { return ScriptLocalization.Get ("Data/Monster/Monster_BattleTips212"); }
			}

			public static string Monster_BattleTips213
			{
				get { return ScriptLocalization.Get ("Data/Monster/Monster_BattleTips213"); }
			}

		}

		public static partial class Data_PassiveAbility
		{
			/// <summary>
			/// Data_PassiveAbility is declared partial, so other declarations can add members, but
			/// a duplicate property name across them will not compile. Its keys sit under
			/// Data/PassiveAbility/ as Passive_desc_ plus a number written with two, three or four
			/// digits. The list follows the ordinal order of those strings.
			/// </summary>
			public static string Passive_desc_02
			{
				// Passive_desc_02 keeps a leading zero, so its key string contains 02. Treating it
				// as the number 2 and building Passive_desc_2 would name a different key.
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_02"); }
			}

			public static string Passive_desc_03
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_03"); }
			}

			public static string Passive_desc_04
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_04"); }
			}

			public static string Passive_desc_05
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_05"); }
			}

			public static string Passive_desc_08
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_08"); }
			}

			public static string Passive_desc_09
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_09"); }
			}

			/// <summary>
			/// Passive_desc_10 is followed by Passive_desc_100 and the 100x and 10x keys before
			/// Passive_desc_11, because comparison runs character by character. 10 is a prefix of
			/// 100, and 1002 sorts before 101 because its third digit, '0', comes before '1'.
			/// </summary>
			public static string Passive_desc_10
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_10"); }
			}

			public static string Passive_desc_100
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_100"); }
			}

			public static string Passive_desc_1002
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_1002"); }
			}

			public static string Passive_desc_1003
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_1003"); }
			}

			public static string Passive_desc_1004
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_1004"); }
			}

			public static string Passive_desc_101
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_101"); }
			}

			public static string Passive_desc_102
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_102"); }
			}

			public static string Passive_desc_103
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_103"); }
			}

			/// <summary>
			/// Passive_desc_1034 and Passive_desc_1038 come after 103 and before 104 because they
			/// share the prefix 103. The same rule places 1057 after 105, 1060 to 1069 after 106,
			/// 1074 after 107 and 1088 after 108.
			/// </summary>
			public static string Passive_desc_1034
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_1034"); }
			}

			public static string Passive_desc_1038
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_1038"); }
			}

			public static string Passive_desc_104
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_104"); }
			}

			public static string Passive_desc_105
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_105"); }
			}

			public static string Passive_desc_1057
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_1057"); }
			}

			public static string Passive_desc_106
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_106"); }
			}

			public static string Passive_desc_1060
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_1060"); }
			}

			public static string Passive_desc_1064
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_1064"); }
			}

			public static string Passive_desc_1069
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_1069"); }
			}

			public static string Passive_desc_107
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_107"); }
			}

			public static string Passive_desc_1074
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_1074"); }
			}

			public static string Passive_desc_108
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_108"); }
			}

			public static string Passive_desc_1088
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_1088"); }
			}

			public static string Passive_desc_109
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_109"); }
			}

			/// <summary>
			/// Passive_desc_11 follows Passive_desc_109 and is followed by 110 to 115 before
			/// Passive_desc_12. From Passive_desc_12 onward every key has two digits, so ordinal
			/// and numeric order agree to the end of the list.
			/// </summary>
			public static string Passive_desc_11
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_11"); }
			}

			public static string Passive_desc_110
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_110"); }
			}

			public static string Passive_desc_111
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_111"); }
			}

			public static string Passive_desc_112
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_112"); }
			}

			public static string Passive_desc_113
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_113"); }
			}

			public static string Passive_desc_114
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_114"); }
			}

			public static string Passive_desc_115
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_115"); }
			}

			public static string Passive_desc_12
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_12"); }
			}

			public static string Passive_desc_13
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_13"); }
			}

			public static string Passive_desc_14
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_14"); }
			}

			public static string Passive_desc_15
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_15"); }
			}

			public static string Passive_desc_16
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_16"); }
			}

			public static string Passive_desc_17
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_17"); }
			}

			public static string Passive_desc_18
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_18"); }
			}

			public static string Passive_desc_19
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_19"); }
			}

			public static string Passive_desc_20
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_20"); }
			}

			public static string Passive_desc_21
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_21"); }
			}

			public static string Passive_desc_22
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_22"); }
			}

			public static string Passive_desc_23
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_23"); }
			}

			public static string Passive_desc_24
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_24"); }
			}

			public static string Passive_desc_25
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_25"); }
			}

			public static string Passive_desc_26
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_26"); }
			}

			public static string Passive_desc_28
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_28"); }
			}

			public static string Passive_desc_29
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_29"); }
			}

			public static string Passive_desc_30
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_30"); }
			}

			public static string Passive_desc_31
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_31"); }
			}

			public static string Passive_desc_32
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_32"); }
			}

			public static string Passive_desc_33
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_33"); }
			}

			public static string Passive_desc_34
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_34"); }
			}

			public static string Passive_desc_35
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_35"); }
			}

			public static string Passive_desc_36
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_36"); }
			}

			public static string Passive_desc_37
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_37"); }
			}

			public static string Passive_desc_38
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_38"); }
			}

			public static string Passive_desc_39
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_39"); }
			}

			public static string Passive_desc_40
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_40"); }
			}

			public static string Passive_desc_41
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_41"); }
			}

			public static string Passive_desc_42
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_42"); }
			}

			public static string Passive_desc_43
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_43"); }
			}

			public static string Passive_desc_44
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_44"); }
			}

			public static string Passive_desc_45
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_45"); }
			}

			public static string Passive_desc_46
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_46"); }
			}

			public static string Passive_desc_47
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_47"); }
			}

			public static string Passive_desc_48
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_48"); }
			}

			public static string Passive_desc_49
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_49"); }
			}

			/// <summary>
			/// Like every getter in this file, this property has no setter and cannot be assigned.
			/// Its text changes only through what Get returns for the key.
			/// </summary>
			public static string Passive_desc_50
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_50"); }
			}

			public static string Passive_desc_51
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_51"); }
			}

			public static string Passive_desc_52
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_52"); }
			}

			public static string Passive_desc_53
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_53"); }
			}

			public static string Passive_desc_54
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_54"); }
			}

			public static string Passive_desc_55
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_55"); }
			}

			public static string Passive_desc_56
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_56"); }
			}

			public static string Passive_desc_57
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_57"); }
			}

			public static string Passive_desc_58
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_58"); }
			}

			public static string Passive_desc_59
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_59"); }
			}

			public static string Passive_desc_60
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_60"); }
			}

			public static string Passive_desc_61
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_61"); }
			}

			public static string Passive_desc_62
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_62"); }
			}

			public static string Passive_desc_63
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_63"); }
			}

			public static string Passive_desc_64
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_64"); }
			}

			public static string Passive_desc_65
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_65"); }
			}

			/// <summary>
			/// Passive_desc_66 closes this declaration. A caller reads it as
			/// ScriptLocalization.Data_PassiveAbility.Passive_desc_66, with the nested class name
			/// acting as the category qualifier that also appears in the key path.
			/// </summary>
			public static string Passive_desc_66
			{
				get { return ScriptLocalization.Get ("Data/PassiveAbility/Passive_desc_66"); }
			}

		}

	}
}
