/*
 * Condition that passes when the chosen role holds at most HandDiceCount dice in HandDices,
 * counting all hand dice rather than only usable ones; other role values throw.
 */
using System;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.AI.Conditions
{
	public class CheckHandDiceCount : BaseAICondition
	{
		public int HandDiceCount;

		public RoleType RoleType;

		protected override bool OnCheck()
		{
			switch (RoleType)
			{
				case RoleType.Player:
					return _playerEntity.HandDices.Count <= HandDiceCount;
				case RoleType.Monster:
					return _monsterEntity.HandDices.Count <= HandDiceCount;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		protected override string info
		{
			get
			{
				return string.Format("{0}手牌 <= {1}", GetRoleDesc(RoleType), HandDiceCount);
			}
		}
	}
}
