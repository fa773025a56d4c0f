/*
 * Condition that predicts whether the chosen role dies after losing the duel. It passes when
 * IsDeadEvaluateDamage accepts either the opponent's evaluation EnemyHp or the opponent's battle
 * damage multiplied by Round.
 */
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.AI.Conditions
{
	public class CheckDieAfterRound : BaseAICondition
	{
		public RoleType RoleType;

		public int Round;

		protected override bool OnCheck()
		{
			RoleEntity roleEntity;
			if (RoleType == RoleType.Player)
			{
				roleEntity = _playerEntity;
			}
			else
			{
				roleEntity = _monsterEntity;
			}
			RoleEntity opponentEntity;
			if (RoleType == RoleType.Player)
			{
				opponentEntity = _monsterEntity;
			}
			else
			{
				opponentEntity = _playerEntity;
			}
			// The loss and the win are evaluated before any estimate is read.
			roleEntity.EvaluateFail();
			opponentEntity.EvaluateWin();

			// The flag passed to the evaluations is true for the monster and false for the player,
			// e.g. damage 7 with Round 3 tests 21.
			if (RoleType == RoleType.Monster)
			{
				var evaluation = opponentEntity.GetEvaluation(true);
				if (roleEntity.IsDeadEvaluateDamage(evaluation.EnemyHp))
				{
					return true;
				}
				if (roleEntity.IsDeadEvaluateDamage(opponentEntity.EvaluateBattleDamage(true) * Round))
				{
					return true;
				}
			}
			else
			{
				var evaluation = opponentEntity.GetEvaluation(false);
				if (roleEntity.IsDeadEvaluateDamage(evaluation.EnemyHp))
				{
					return true;
				}
				if (roleEntity.IsDeadEvaluateDamage(opponentEntity.EvaluateBattleDamage(false) * Round))
				{
					return true;
				}
			}
			return false;
		}

		protected override string info
		{
			get
			{
				return string.Format("{0} 对决失败{1}回后死亡", RoleType, Round);
			}
		}
	}
}
