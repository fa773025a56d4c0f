using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.AI.Conditions
{
    /// <summary>
    /// Predicts death after one lost exchange, choosing the branch by who moves first.
    /// </summary>
    public class CheckRoleWillDead : BaseAICondition
    {
        public RoleType CheckRole;

        protected override bool OnCheck()
        {
            RoleEntity roleEntity = (CheckRole == RoleType.Player) ? (RoleEntity)_playerEntity : _monsterEntity;
            RoleEntity roleEntity2 = (CheckRole == RoleType.Player) ? (RoleEntity)_monsterEntity : _playerEntity;
            // Evaluations must run before GetEvaluation and damage checks read their results.
            roleEntity.EvaluateFail();
            roleEntity2.EvaluateWin();

            // The first-hand flag is passed on to the opponent's evaluation and damage calls.
            if (roleEntity.IsRoleFirstHand())
            {
                var evaluate = roleEntity2.GetEvaluation(true);
                if (roleEntity.IsDeadEvaluateDamage(evaluate.EnemyHp))
                {
                    return true;
                }
                if (roleEntity.IsDeadEvaluateDamage(roleEntity2.EvaluateBattleDamage(true)))
                {
                    return true;
                }
            }
            else
            {
                var evaluate = roleEntity2.GetEvaluation(false);
                if (roleEntity.IsDeadEvaluateDamage(evaluate.EnemyHp))
                {
                    return true;
                }
                if (roleEntity.IsDeadEvaluateDamage(roleEntity2.EvaluateBattleDamage(false)))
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
