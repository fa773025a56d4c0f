/*
 * Condition comparing the round count's parity with OddEven: 0 passes on even rounds and 1 on odd
 * ones, e.g. round 3 gives 3 % 2 = 1; other values are labelled Error.
 */
using RensaNix.SyreTia.GameFramework.Base;

namespace RensaNix.SyreTia.Battle.AI.Conditions
{
	public class CheckOddEven : BaseAICondition
	{
		public int OddEven;

		protected override bool OnCheck()
		{
			var battleManager = GameManagerEntry.GetManager<BattleManager>();
			return battleManager.RoundCount % 2 == OddEven;
		}

		protected override string info
		{
			get
			{
				switch (OddEven)
				{
					case 0:
						return "偶数回合";
					case 1:
						return "奇数回合";
					default:
						return "Error";
				}
			}
		}
	}
}
