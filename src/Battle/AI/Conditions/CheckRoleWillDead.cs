/*
 * Condition that predicts whether the chosen role dies if it loses this duel. After evaluating the
 * role as losing and the opponent as winning, it passes when IsDeadEvaluateDamage accepts either
 * the opponent's evaluation EnemyHp or a single round of the opponent's battle damage.
 */
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.AI.Conditions
{
    public class CheckRoleWillDead : BaseAICondition
    {
        public RoleType CheckRole;

        protected override bool OnCheck()
        {
            RoleEntity roleEntity = (CheckRole == RoleType.Player) ? (RoleEntity)_playerEntity : _monsterEntity;
            RoleEntity opponentEntity = (CheckRole == RoleType.Player) ? (RoleEntity)_monsterEntity : _playerEntity;
            roleEntity.EvaluateFail();
            opponentEntity.EvaluateWin();

            // Unlike CheckDieAfterRound, the flag follows IsRoleFirstHand() for this role rather
            // than its role type, and the damage is not multiplied by a round count.
            if (roleEntity.IsRoleFirstHand())
            {
                var evaluate = opponentEntity.GetEvaluation(true);
                if (roleEntity.IsDeadEvaluateDamage(evaluate.EnemyHp))
                {
                    return true;
                }
                if (roleEntity.IsDeadEvaluateDamage(opponentEntity.EvaluateBattleDamage(true)))
                {
                    return true;
                }
            }
            else
            {
                var evaluate = opponentEntity.GetEvaluation(false);
                if (roleEntity.IsDeadEvaluateDamage(evaluate.EnemyHp))
                {
                    return true;
                }
                if (roleEntity.IsDeadEvaluateDamage(opponentEntity.EvaluateBattleDamage(false)))
                {
                    return true;
                }
            }
            return false;
        }

        protected override string info
        {
            get { return string.Format("{0} will dead", CheckRole); }
        }
    }
}
