/*
 * Condition comparing the two hand totals, with the player's expected next supply always added to
 * the player's side.
 */
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.AI.Conditions
{
	public class CompareHandPointToHandPoint : BaseAICondition
	{
		public RoleType CheckRole;

		public float Percent;

		protected override bool OnCheck()
		{
			var supplyPoint = _playerEntity.NextSupplyDiceExpectedTotalPoint;
			if (CheckRole == RoleType.Player)
			{
				// E.g. player 12 plus supply 4 against monster 20 at Percent 0.9 gives 16 < 18, so
				// the check passes.
				return _playerEntity.GetEvaluateHandTotalPoint() + supplyPoint < _monsterEntity.GetEvaluateHandTotalPoint() * Percent;
			}
			return _monsterEntity.GetEvaluateHandTotalPoint() < (_playerEntity.GetEvaluateHandTotalPoint() + supplyPoint) * Percent;
		}

		protected override string info
		{
			get
			{
				return string.Format("{0}总手牌点数 < 对方{1}%", CheckRole, Percent * 100f);
			}
		}
	}
}
