/*
 * Condition that passes when the chosen role's attack reaches a fraction of the opponent's max HP
 * plus armor; any role other than Player counts as the monster.
 */
using RensaNix.SyreTia.Battle.Utility;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.AI.Conditions
{
	public class CheckAttackCompareHp : BaseAICondition
	{
		public RoleType Role;

		public float HpPercent;

		protected override bool OnCheck()
		{
			RoleEntity roleEntity = ((Role == RoleType.Player) ? (RoleEntity)_playerEntity : _monsterEntity);
			RoleEntity opponentEntity = ((Role == RoleType.Player) ? (RoleEntity)_monsterEntity : _playerEntity);
            // Max HP, not current HP, is used: MaxHp 40, armor 10 and HpPercent 0.5 need attack 25
            // or more.
            return roleEntity.RoleState.Attack >= (opponentEntity.RoleState.MaxHp + opponentEntity.RoleState.Armor) * HpPercent;
		}

		protected override string info
		{
			get
			{
				var opponentRoleType = ((Role == RoleType.Player) ? RoleType.Monster : RoleType.Player);
				return string.Format("{0}攻击力 >= {1}（生命值 + 护甲）{2}", GetRoleDesc(Role), GetRoleDesc(opponentRoleType), ProbabilityUtility.FloatToPercent(HpPercent, 2, true));
			}
		}
	}
}
