/*
 * Condition that passes when the chosen role's armor is strictly below Threshold; any RoleType
 * other than Player checks the monster.
 */
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.AI.Conditions
{
	public class CheckArmor : BaseAICondition
	{
		public RoleType RoleType;
		public int Threshold;

		protected override bool OnCheck()
		{
			if (RoleType == RoleType.Player)
			{
				return _playerEntity.RoleState.Armor < Threshold;
			}
			return _monsterEntity.RoleState.Armor < Threshold;
		}

		protected override string info
		{
			get
			{
				return string.Format("{0} 护甲 < {1}", RoleType, Threshold);
			}
		}
	}
}
