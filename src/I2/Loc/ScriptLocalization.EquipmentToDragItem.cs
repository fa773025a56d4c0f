/*
 * Exposes localized game text as read-only static string properties, grouped by category into
 * nested static classes, so callers can write ScriptLocalization.Data_ItemName.Item_Name_3 instead
 * of spelling out a term path. Each getter passes one fixed term key to ScriptLocalization.Get and
 * returns the result unchanged. Nothing is stored, so every read does a fresh lookup. The key is
 * the nested class name with its underscores read as slashes, followed by the property name:
 * Data_MapInScript_Cook plus CantCookHere gives "Data/MapInScript/Cook/CantCookHere". No property
 * depends on another, so they can be read in any order and any number of times.
 */
namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		public static partial class Data_Equipment 
		{
			/// <summary>
			/// Every key in Data_Equipment starts with "Data/Equipment/" and ends with the property
			/// name exactly. The number after Equipment_Name is part of the literal term text and
			/// is never computed, so an id with no property here cannot be reached through this
			/// class. Data_Equipment is declared partial, so C# merges every declaration of it into
			/// one class, and two properties with the same name in different declarations would not
			/// compile.
			/// </summary>
			public static string Equipment_Name1529
			{
				// Get runs on every read of the property. Copying the returned string into a field
				// keeps whatever Get returned at that moment rather than tracking later lookups.
				get{ return ScriptLocalization.Get ("Data/Equipment/Equipment_Name1529");	}
			}
			/// <summary>
			/// Only the string literal decides which term is looked up. Renaming the property
			/// leaves the key unchanged, and editing the literal changes the lookup even though
			/// every caller still compiles. Keep the two in step so the name still says which term
			/// is read.
			/// </summary>
			public static string Equipment_Name1530
			{
				get{ return ScriptLocalization.Get ("Data/Equipment/Equipment_Name1530");	}
			}
			public static string Equipment_Name1531
			{
				get{ return ScriptLocalization.Get ("Data/Equipment/Equipment_Name1531");	}
			}
			public static string Equipment_Name1532
			{
				get{ return ScriptLocalization.Get ("Data/Equipment/Equipment_Name1532");	}
			}
			public static string Equipment_Name1533
			{
				get{ return ScriptLocalization.Get ("Data/Equipment/Equipment_Name1533");	}
			}
			public static string Equipment_Name1534
			{
				get{ return ScriptLocalization.Get ("Data/Equipment/Equipment_Name1534");	}
			}
			public static string Equipment_Name1535
			{
				get{ return ScriptLocalization.Get ("Data/Equipment/Equipment_Name1535");	}
			}
			/// <summary>
			/// The suffixes 1529 through 1542 are consecutive here. Code that turns an equipment id
			/// into one of these properties, for example through a switch, has a branch only for
			/// ids that appear in this class.
			/// </summary>
			public static string Equipment_Name1536
			{
				get{ return ScriptLocalization.Get ("Data/Equipment/Equipment_Name1536");	}
			}
			public static string Equipment_Name1537
			{
				get{ return ScriptLocalization.Get ("Data/Equipment/Equipment_Name1537");	}
			}
			public static string Equipment_Name1538
			{
				get{ return ScriptLocalization.Get ("Data/Equipment/Equipment_Name1538");	}
			}
			public static string Equipment_Name1539
			{
				get{ return ScriptLocalization.Get ("Data/Equipment/Equipment_Name1539");	}
			}
			public static string Equipment_Name1540
			{
				get{ return ScriptLocalization.Get ("Data/Equipment/Equipment_Name1540");	}
			}
			public static string Equipment_Name1541
			{
				get{ return ScriptLocalization.Get ("Data/Equipment/Equipment_Name1541");	}
			}
			public static string Equipment_Name1542
			{
				get{ return ScriptLocalization.Get ("Data/Equipment/Equipment_Name1542");	}
			}
			/// <summary>
			/// After 1542 the ids jump to 2001, so nothing in this class covers 1543 to 2000. A
			/// loop over a numeric range that reads these properties by reflection would find
			/// nothing for those ids.
			/// </summary>
			public static string Equipment_Name2001
			{
				get{ return ScriptLocalization.Get ("Data/Equipment/Equipment_Name2001");	}
			}
			public static string Equipment_Name2002
			{
				get{ return ScriptLocalization.Get ("Data/Equipment/Equipment_Name2002");	}
			}
			public static string Equipment_Name2003
			{
				get{ return ScriptLocalization.Get ("Data/Equipment/Equipment_Name2003");	}
			}
			public static string Equipment_Name2004
			{
				get{ return ScriptLocalization.Get ("Data/Equipment/Equipment_Name2004");	}
			}
			/// <summary>
			/// Another block starts at 2501 and runs without gaps to 2509. Its key follows the same
			/// "Data/Equipment/Equipment_Name" plus number form as the earlier blocks.
			/// </summary>
			public static string Equipment_Name2501
			{
				get{ return ScriptLocalization.Get ("Data/Equipment/Equipment_Name2501");	}
			}
			public static string Equipment_Name2502
			{
				get{ return ScriptLocalization.Get ("Data/Equipment/Equipment_Name2502");	}
			}
			public static string Equipment_Name2503
			{
				get{ return ScriptLocalization.Get ("Data/Equipment/Equipment_Name2503");	}
			}
			public static string Equipment_Name2504
			{
				get{ return ScriptLocalization.Get ("Data/Equipment/Equipment_Name2504");	}
			}
			public static string Equipment_Name2505
			{
				get{ return ScriptLocalization.Get ("Data/Equipment/Equipment_Name2505");	}
			}
			public static string Equipment_Name2506
			{
				get{ return ScriptLocalization.Get ("Data/Equipment/Equipment_Name2506");	}
			}
			public static string Equipment_Name2507
			{
				get{ return ScriptLocalization.Get ("Data/Equipment/Equipment_Name2507");	}
			}
			public static string Equipment_Name2508
			{
				get{ return ScriptLocalization.Get ("Data/Equipment/Equipment_Name2508");	}
			}
			public static string Equipment_Name2509
			{
				get{ return ScriptLocalization.Get ("Data/Equipment/Equipment_Name2509");	}
			}
			/// <summary>
			/// Equipment_Name500 comes after 2509 because members are ordered by comparing their
			/// names as text, and "5" sorts after "2". Declaration order has no effect on lookup,
			/// so a new property can go anywhere in the class.
			/// </summary>
			public static string Equipment_Name500
			{
				get{ return ScriptLocalization.Get ("Data/Equipment/Equipment_Name500");	}
			}
		}
		/// <summary>
		/// Keys in Data_EventDesc take the form "Data/EventDesc/Event_A_B". Group 0 and group 1
		/// each have B from 0 to 3, group 2 has 0 to 2, and group 3 has only 0. So a caller that
		/// steps through the second number cannot assume four entries per group: Event_2_3 and
		/// Event_3_1 have no property.
		/// </summary>
		public static class Data_EventDesc 
		{
			public static string Event_0_0
			{
				// With A = 0 and B = 0 the key is "Data/EventDesc/Event_0_0". Both numbers are
				// fixed text inside the literal and are not built from parameters.
				get{ return ScriptLocalization.Get ("Data/EventDesc/Event_0_0");	}
			}
			public static string Event_0_1
			{
				get{ return ScriptLocalization.Get ("Data/EventDesc/Event_0_1");	}
			}
			public static string Event_0_2
			{
				get{ return ScriptLocalization.Get ("Data/EventDesc/Event_0_2");	}
			}
			public static string Event_0_3
			{
				get{ return ScriptLocalization.Get ("Data/EventDesc/Event_0_3");	}
			}
			public static string Event_1_0
			{
				get{ return ScriptLocalization.Get ("Data/EventDesc/Event_1_0");	}
			}
			public static string Event_1_1
			{
				get{ return ScriptLocalization.Get ("Data/EventDesc/Event_1_1");	}
			}
			public static string Event_1_2
			{
				get{ return ScriptLocalization.Get ("Data/EventDesc/Event_1_2");	}
			}
			public static string Event_1_3
			{
				get{ return ScriptLocalization.Get ("Data/EventDesc/Event_1_3");	}
			}
			/// <summary>
			/// Group 2 ends at Event_2_2, one entry shorter than groups 0 and 1.
			/// </summary>
			public static string Event_2_0
			{
				get{ return ScriptLocalization.Get ("Data/EventDesc/Event_2_0");	}
			}
			public static string Event_2_1
			{
				get{ return ScriptLocalization.Get ("Data/EventDesc/Event_2_1");	}
			}
			public static string Event_2_2
			{
				get{ return ScriptLocalization.Get ("Data/EventDesc/Event_2_2");	}
			}
			/// <summary>
			/// Event_3_0 is the only entry in group 3.
			/// </summary>
			public static string Event_3_0
			{
				get{ return ScriptLocalization.Get ("Data/EventDesc/Event_3_0");	}
			}
		}
		/// <summary>
		/// Data_EventDescRandomSen holds a single term, and its category segment differs from
		/// Data_EventDesc. A term named Event_... in each class therefore gets a distinct key, and
		/// the two cannot collide.
		/// </summary>
		public static class Data_EventDescRandomSen 
		{
			public static string Event_113
			{
				// The full key is "Data/EventDescRandomSen/Event_113". Its number does not follow
				// the A_B pattern used by Data_EventDesc.
				get{ return ScriptLocalization.Get ("Data/EventDescRandomSen/Event_113");	}
			}
		}
		/// <summary>
		/// Data_ItemDesc mirrors Data_ItemName by numeric suffix. Every description id here also
		/// has a name, but the reverse does not hold: names 34, 35, 36, 37, 39 and 2011 have no
		/// matching description. Code that pairs the two by id has to handle a name with no
		/// description.
		/// </summary>
		public static class Data_ItemDesc 
		{
			public static string Item_Desc_0
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_0");	}
			}
			public static string Item_Desc_1
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_1");	}
			}
			/// <summary>
			/// Item_Desc_10 sits between Item_Desc_1 and Item_Desc_1000 because the names are
			/// compared as text. "1", "10" and "1000" share a prefix, so the shorter one sorts
			/// first. The same rule places Item_Desc_11 after 1008.
			/// </summary>
			public static string Item_Desc_10
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_10");	}
			}
			public static string Item_Desc_1000
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_1000");	}
			}
			public static string Item_Desc_1001
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_1001");	}
			}
			public static string Item_Desc_1002
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_1002");	}
			}
			public static string Item_Desc_1003
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_1003");	}
			}
			public static string Item_Desc_1004
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_1004");	}
			}
			public static string Item_Desc_1005
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_1005");	}
			}
			public static string Item_Desc_1006
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_1006");	}
			}
			public static string Item_Desc_1007
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_1007");	}
			}
			public static string Item_Desc_1008
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_1008");	}
			}
			public static string Item_Desc_11
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_11");	}
			}
			public static string Item_Desc_12
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_12");	}
			}
			public static string Item_Desc_13
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_13");	}
			}
			public static string Item_Desc_2
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_2");	}
			}
			/// <summary>
			/// The 2000 block is numbered 2001, 2002, 2003, then skips to 2005. Neither this class
			/// nor Data_ItemName has an entry for 2004.
			/// </summary>
			public static string Item_Desc_2001
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_2001");	}
			}
			public static string Item_Desc_2002
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_2002");	}
			}
			public static string Item_Desc_2003
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_2003");	}
			}
			public static string Item_Desc_2005
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_2005");	}
			}
			public static string Item_Desc_2006
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_2006");	}
			}
			public static string Item_Desc_2007
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_2007");	}
			}
			public static string Item_Desc_2008
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_2008");	}
			}
			public static string Item_Desc_2009
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_2009");	}
			}
			public static string Item_Desc_2010
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_2010");	}
			}
			public static string Item_Desc_3
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_3");	}
			}
			/// <summary>
			/// Ids 30 to 33 each head a block of four-digit ids: 3001 to 3004, 3101 to 3103, 3201
			/// to 3203 and 3301 to 3303. Each sorts straight after its two-digit prefix because of
			/// the text ordering.
			/// </summary>
			public static string Item_Desc_30
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_30");	}
			}
			public static string Item_Desc_3001
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_3001");	}
			}
			public static string Item_Desc_3002
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_3002");	}
			}
			public static string Item_Desc_3003
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_3003");	}
			}
			public static string Item_Desc_3004
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_3004");	}
			}
			public static string Item_Desc_31
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_31");	}
			}
			public static string Item_Desc_3101
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_3101");	}
			}
			public static string Item_Desc_3102
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_3102");	}
			}
			public static string Item_Desc_3103
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_3103");	}
			}
			public static string Item_Desc_32
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_32");	}
			}
			public static string Item_Desc_3201
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_3201");	}
			}
			public static string Item_Desc_3202
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_3202");	}
			}
			public static string Item_Desc_3203
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_3203");	}
			}
			public static string Item_Desc_33
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_33");	}
			}
			public static string Item_Desc_3301
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_3301");	}
			}
			public static string Item_Desc_3302
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_3302");	}
			}
			public static string Item_Desc_3303
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_3303");	}
			}
			/// <summary>
			/// From 3401 onward the description ids have no two-digit id 34, 35 or 36 in front of
			/// them, although Data_ItemName does have names for 34, 35 and 36.
			/// </summary>
			public static string Item_Desc_3401
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_3401");	}
			}
			public static string Item_Desc_3402
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_3402");	}
			}
			public static string Item_Desc_3403
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_3403");	}
			}
			public static string Item_Desc_3501
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_3501");	}
			}
			public static string Item_Desc_3502
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_3502");	}
			}
			public static string Item_Desc_3601
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_3601");	}
			}
			public static string Item_Desc_3602
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_3602");	}
			}
			public static string Item_Desc_4
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_4");	}
			}
			public static string Item_Desc_5
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_5");	}
			}
			public static string Item_Desc_6
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_6");	}
			}
			public static string Item_Desc_7
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_7");	}
			}
			public static string Item_Desc_8
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_8");	}
			}
			public static string Item_Desc_9
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_9");	}
			}
			/// <summary>
			/// Item_Desc_999 comes last: it starts with the highest leading digit, and "9" sorts
			/// before "999" because it is shorter.
			/// </summary>
			public static string Item_Desc_999
			{
				get{ return ScriptLocalization.Get ("Data/ItemDesc/Item_Desc_999");	}
			}
		}
		/// <summary>
		/// Keys in Data_ItemName use the prefix "Data/ItemName/Item_Name_". The suffix numbers
		/// match Data_ItemDesc except for the extra ids listed there, so Item_Name_3 and
		/// Item_Desc_3 read two different terms for the same id.
		/// </summary>
		public static class Data_ItemName 
		{
			public static string Item_Name_0
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_0");	}
			}
			public static string Item_Name_1
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_1");	}
			}
			public static string Item_Name_10
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_10");	}
			}
			public static string Item_Name_1000
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_1000");	}
			}
			public static string Item_Name_1001
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_1001");	}
			}
			public static string Item_Name_1002
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_1002");	}
			}
			public static string Item_Name_1003
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_1003");	}
			}
			public static string Item_Name_1004
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_1004");	}
			}
			public static string Item_Name_1005
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_1005");	}
			}
			public static string Item_Name_1006
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_1006");	}
			}
			public static string Item_Name_1007
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_1007");	}
			}
			public static string Item_Name_1008
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_1008");	}
			}
			public static string Item_Name_11
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_11");	}
			}
			public static string Item_Name_12
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_12");	}
			}
			public static string Item_Name_13
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_13");	}
			}
			public static string Item_Name_2
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_2");	}
			}
			public static string Item_Name_2001
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_2001");	}
			}
			public static string Item_Name_2002
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_2002");	}
			}
			public static string Item_Name_2003
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_2003");	}
			}
			public static string Item_Name_2005
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_2005");	}
			}
			public static string Item_Name_2006
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_2006");	}
			}
			public static string Item_Name_2007
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_2007");	}
			}
			public static string Item_Name_2008
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_2008");	}
			}
			public static string Item_Name_2009
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_2009");	}
			}
			public static string Item_Name_2010
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_2010");	}
			}
			/// <summary>
			/// Item_Name_2011 extends the 2000 block one past the descriptions, which stop at 2010.
			/// </summary>
			public static string Item_Name_2011
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_2011");	}
			}
			public static string Item_Name_3
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_3");	}
			}
			public static string Item_Name_30
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_30");	}
			}
			public static string Item_Name_3001
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_3001");	}
			}
			public static string Item_Name_3002
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_3002");	}
			}
			public static string Item_Name_3003
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_3003");	}
			}
			public static string Item_Name_3004
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_3004");	}
			}
			public static string Item_Name_31
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_31");	}
			}
			public static string Item_Name_3101
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_3101");	}
			}
			public static string Item_Name_3102
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_3102");	}
			}
			public static string Item_Name_3103
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_3103");	}
			}
			public static string Item_Name_32
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_32");	}
			}
			public static string Item_Name_3201
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_3201");	}
			}
			public static string Item_Name_3202
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_3202");	}
			}
			public static string Item_Name_3203
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_3203");	}
			}
			public static string Item_Name_33
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_33");	}
			}
			public static string Item_Name_3301
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_3301");	}
			}
			public static string Item_Name_3302
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_3302");	}
			}
			public static string Item_Name_3303
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_3303");	}
			}
			/// <summary>
			/// Item_Name_34 has no Item_Desc_34 counterpart. Ids 35, 36, 37 and 39 below are in the
			/// same position, and id 38 has neither a name nor a description.
			/// </summary>
			public static string Item_Name_34
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_34");	}
			}
			public static string Item_Name_3401
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_3401");	}
			}
			public static string Item_Name_3402
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_3402");	}
			}
			public static string Item_Name_3403
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_3403");	}
			}
			public static string Item_Name_35
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_35");	}
			}
			public static string Item_Name_3501
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_3501");	}
			}
			public static string Item_Name_3502
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_3502");	}
			}
			public static string Item_Name_36
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_36");	}
			}
			public static string Item_Name_3601
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_3601");	}
			}
			public static string Item_Name_3602
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_3602");	}
			}
			public static string Item_Name_37
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_37");	}
			}
			public static string Item_Name_39
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_39");	}
			}
			public static string Item_Name_4
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_4");	}
			}
			public static string Item_Name_5
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_5");	}
			}
			public static string Item_Name_6
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_6");	}
			}
			public static string Item_Name_7
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_7");	}
			}
			public static string Item_Name_8
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_8");	}
			}
			public static string Item_Name_9
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_9");	}
			}
			/// <summary>
			/// As in Data_ItemDesc, id 999 sorts last and completes the same set of single-digit
			/// and 999 ids.
			/// </summary>
			public static string Item_Name_999
			{
				get{ return ScriptLocalization.Get ("Data/ItemName/Item_Name_999");	}
			}
		}
		/// <summary>
		/// The class name Data_MapInScript_BuildUpUIManager stands for three key segments, so every
		/// key here starts with "Data/MapInScript/BuildUpUIManager/". Moving these terms to another
		/// category means rewriting every literal, not just the class name.
		/// </summary>
		public static class Data_MapInScript_BuildUpUIManager 
		{
			public static string BuildBuy
			{
				// The key is "Data/MapInScript/BuildUpUIManager/BuildBuy". Matching on the term
				// path is exact, so a change in case or spelling on either side makes the two no
				// longer correspond.
				get{ return ScriptLocalization.Get ("Data/MapInScript/BuildUpUIManager/BuildBuy");	}
			}
			public static string BuildChooseFull
			{
				get{ return ScriptLocalization.Get ("Data/MapInScript/BuildUpUIManager/BuildChooseFull");	}
			}
			public static string BuildDice
			{
				get{ return ScriptLocalization.Get ("Data/MapInScript/BuildUpUIManager/BuildDice");	}
			}
			public static string BuildDrop
			{
				get{ return ScriptLocalization.Get ("Data/MapInScript/BuildUpUIManager/BuildDrop");	}
			}
			public static string BuildExit
			{
				get{ return ScriptLocalization.Get ("Data/MapInScript/BuildUpUIManager/BuildExit");	}
			}
			public static string BuildIcon
			{
				get{ return ScriptLocalization.Get ("Data/MapInScript/BuildUpUIManager/BuildIcon");	}
			}
			public static string BuildLevel
			{
				get{ return ScriptLocalization.Get ("Data/MapInScript/BuildUpUIManager/BuildLevel");	}
			}
			public static string BuildNextPlayerInfo
			{
				get{ return ScriptLocalization.Get ("Data/MapInScript/BuildUpUIManager/BuildNextPlayerInfo");	}
			}
			public static string BuildNotEnough
			{
				get{ return ScriptLocalization.Get ("Data/MapInScript/BuildUpUIManager/BuildNotEnough");	}
			}
			public static string BuildNotSuitClassId
			{
				get{ return ScriptLocalization.Get ("Data/MapInScript/BuildUpUIManager/BuildNotSuitClassId");	}
			}
			public static string BuildNotUnlock
			{
				get{ return ScriptLocalization.Get ("Data/MapInScript/BuildUpUIManager/BuildNotUnlock");	}
			}
			public static string BuildPassive
			{
				get{ return ScriptLocalization.Get ("Data/MapInScript/BuildUpUIManager/BuildPassive");	}
			}
			public static string BuildPlayerInfo
			{
				get{ return ScriptLocalization.Get ("Data/MapInScript/BuildUpUIManager/BuildPlayerInfo");	}
			}
			public static string BuildUnlock
			{
				get{ return ScriptLocalization.Get ("Data/MapInScript/BuildUpUIManager/BuildUnlock");	}
			}
			/// <summary>
			/// TakeARest drops the Build prefix that the other names here share, but it uses the
			/// same three-segment key path as its neighbours.
			/// </summary>
			public static string TakeARest
			{
				get{ return ScriptLocalization.Get ("Data/MapInScript/BuildUpUIManager/TakeARest");	}
			}
		}
		/// <summary>
		/// Data_MapInScript_Cook holds one term. Its key prefix "Data/MapInScript/Cook/" keeps it
		/// apart from same-named terms in any other category.
		/// </summary>
		public static class Data_MapInScript_Cook 
		{
			public static string CantCookHere
			{
				get{ return ScriptLocalization.Get ("Data/MapInScript/Cook/CantCookHere");	}
			}
		}
		/// <summary>
		/// Data_MapInScript_DeadInfoUIManager likewise wraps a single term, under
		/// "Data/MapInScript/DeadInfoUIManager/".
		/// </summary>
		public static class Data_MapInScript_DeadInfoUIManager 
		{
			public static string DeadInfo
			{
				get{ return ScriptLocalization.Get ("Data/MapInScript/DeadInfoUIManager/DeadInfo");	}
			}
		}
		public static partial class Data_MapInScript_DragItem 
		{
			/// <summary>
			/// This class is declared partial, so other declarations of Data_MapInScript_DragItem
			/// are merged into it by the compiler. The key for this property is
			/// "Data/MapInScript/DragItem/DragDrop".
			/// </summary>
			public static string DragDrop
			{
				get{ return ScriptLocalization.Get ("Data/MapInScript/DragItem/DragDrop");	}
			}
			/// <summary>
			/// The property reads "Data/MapInScript/DragItem/DragEquipBarFull" and, like every
			/// getter here, returns Get's result without checking or changing it.
			/// </summary>
			public static string DragEquipBarFull
			{
				get{ return ScriptLocalization.Get ("Data/MapInScript/DragItem/DragEquipBarFull");	}
			}
		}
	}
}
