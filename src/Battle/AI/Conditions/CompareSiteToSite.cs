/*
 * AI condition that holds when the LeftRole side's evaluated site point total is strictly below
 * the other side's. OnInit fixes the other side once: Monster faces Player, and any other LeftRole
 * faces Monster.
 */
using NodeCanvas.Framework;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.AI.Conditions
{
    public class CompareSiteToSite : BaseAICondition
    {
        public RoleType LeftRole;
        private RoleType _rightRole;

        protected override string OnInit()
        {
            _rightRole = LeftRole == RoleType.Monster ? RoleType.Player : RoleType.Monster;
            return base.OnInit();
        }

        protected override bool OnCheck()
        {
            var roleEntity = GetRoleEntity(LeftRole);
            var targetRoleEntity = GetRoleEntity(_rightRole);

            // The comparison is strict, so equal totals give false.
            return roleEntity.GetEvaluateSiteTotalPoint() <
                   targetRoleEntity.GetEvaluateSiteTotalPoint();
        }

        protected override string info => $"{LeftRole}总点数 < {_rightRole}总点数";
    }
}
