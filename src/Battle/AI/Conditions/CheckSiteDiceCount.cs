/*
 * Condition that passes when the chosen role has at most Count dice on site, resolving the role
 * through GetRoleEntity.
 */
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.AI.Conditions
{
	public class CheckSiteDiceCount : BaseAICondition
	{
		public RoleType CheckRole;

		public int Count;

		protected override bool OnCheck()
		{
			var roleEntity = GetRoleEntity(CheckRole);
			return roleEntity.SiteDices.Count <= Count;
		}

		protected override string info
		{
			get
			{
				return string.Format("{0}场牌 <= {1}", CheckRole, Count);
			}
		}
	}
}
