/*
 * Condition that passes when the monster's evaluated site total is strictly below TotalPoint.
 */
namespace RensaNix.SyreTia.Battle.AI.Conditions
{
	public class CheckTotalPoint : BaseAICondition
	{
		public int TotalPoint;

		protected override bool OnCheck()
		{
			return _monsterEntity.GetEvaluateSiteTotalPoint() < TotalPoint;
		}

		protected override string info
		{
			get
			{
				return string.Format("怪物总点数 < {0}", TotalPoint);
			}
		}
	}
}
