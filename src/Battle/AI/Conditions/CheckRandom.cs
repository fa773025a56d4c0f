/*
 * Condition that passes when ZzRandom.Value is at most Prob.
 */
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Battle.AI.Conditions
{
	public class CheckRandom : BaseAICondition
	{
		public float Prob;

		protected override bool OnCheck()
		{
			return ZzRandom.Value <= this.Prob;
		}
	}
}
