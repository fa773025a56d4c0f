/*
 * Condition that passes when the chosen role's evaluated site total is below Percent of the
 * opponent's hand total, e.g. site 10 against hand 20 at 0.6 gives 10 < 12 and passes.
 */
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.AI.Conditions
{
	public class CompareSitePointToHandPoint : BaseAICondition
	{
		public RoleType Role;

		public float Percent;

		protected override bool OnCheck()
		{
			RoleEntity roleEntity = ((Role == RoleType.Player) ? (RoleEntity)_playerEntity : _monsterEntity);
			RoleEntity opponentEntity = ((Role == RoleType.Player) ? (RoleEntity)_monsterEntity : _playerEntity);
			return roleEntity.GetEvaluateSiteTotalPoint() < opponentEntity.GetEvaluateHandTotalPoint() * Percent;
		}

		protected override string info
		{
			get
			{
				return string.Format("{0}场上总点数少于对手手牌总点数的{1}%", Role, Percent * 100f);
			}
		}
	}
}
