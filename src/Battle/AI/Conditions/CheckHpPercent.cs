/*
 * Condition that passes when the chosen role's HpPercent is at or below the HpPercent field, and
 * roles other than Player and Monster throw. The info text shows the threshold through
 * ProbabilityUtility.FloatToPercent.
 */
using System;
using RensaNix.SyreTia.Battle.Utility;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.AI.Conditions
{
	public class CheckHpPercent : BaseAICondition
	{
		public RoleType Role;

		public float HpPercent;

		protected override bool OnCheck()
		{
			switch (Role)
			{
				case RoleType.Player:
					return _playerEntity.RoleState.HpPercent <= HpPercent;
				case RoleType.Monster:
					return _monsterEntity.RoleState.HpPercent <= HpPercent;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		protected override string info
		{
			get
			{
				return string.Format("{0} Hp <= {1}", Role, ProbabilityUtility.FloatToPercent(HpPercent, 2, true));
			}
		}
	}
}
