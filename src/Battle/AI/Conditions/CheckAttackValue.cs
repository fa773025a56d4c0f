/*
 * Condition that passes when the chosen role's attack is at least Atk, inclusive; a RoleType other
 * than Player or Monster throws, both here and in GetRoleDesc.
 */
using System;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.AI.Conditions
{
	public class CheckAttackValue : BaseAICondition
	{
		public RoleType Role;

		public int Atk;

		protected override bool OnCheck()
		{
			switch (Role)
			{
				case RoleType.Player:
					return _playerEntity.RoleState.Attack >= Atk;
				case RoleType.Monster:
					return _monsterEntity.RoleState.Attack >= Atk;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		protected override string info
		{
			get
			{
				return string.Format("{0} 攻击力 >= {1}", GetRoleDesc(Role), Atk);
			}
		}
	}
}
