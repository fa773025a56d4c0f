/*
 * Condition that passes when the chosen role's evaluated site total is strictly below TotalPoint;
 * any role other than Player checks the monster.
 */
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.AI.Conditions
{
	public class CheckRoleSiteTotalPoint : BaseAICondition
	{
		public RoleType CheckRole;
		public int TotalPoint;

		protected override bool OnCheck()
		{
			RoleEntity roleEntity = (CheckRole == RoleType.Player) ? (RoleEntity)_playerEntity : _monsterEntity;
			return roleEntity.GetEvaluateSiteTotalPoint() < TotalPoint;
		}

		protected override string info
		{
			get
			{
				return string.Format("{0}场上总点数少于{1}", CheckRole, TotalPoint);
			}
		}
	}
}
