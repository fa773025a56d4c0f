/*
 * Condition that passes when the id of the player's first active ability equals Id; only index 0
 * is compared, so later active abilities are ignored.
 */
using RensaNix.SyreTia.Battle.AI;
using RensaNix.SyreTia.Battle.AI.Conditions;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.AI.Conditions
{
	public class CheckPlayerActiveAbility : BaseAICondition
	{
		public int Id;

		protected override bool OnCheck()
		{
			return _playerEntity.RoleState.ActiveAbilities[0].Id == Id;
		}

		protected override string info
		{
			get
			{
				return string.Format("玩家主动技能 == {0}", Id);
			}
		}
	}
}
