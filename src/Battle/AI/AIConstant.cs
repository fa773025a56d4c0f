/*
 * Shared constants for the battle AI nodes: property-name strings in BBProperty, a three-way
 * comparison kind, and the order in which dice are picked.
 */
namespace RensaNix.SyreTia.Battle.AI
{
	public class AIConstant
	{
		public class BBProperty
		{
			public const string LastTossCount = "LastTossCount";

			public const string LastSettleResult = "LastSettleResult";
		}

		public enum Comparison
		{
			Greater,
			Less,
			Equal
		}

		public enum TossDiceOrder
		{
			FromMinToMax,
			FromMaxToMin,
			Random
		}
	}
}
