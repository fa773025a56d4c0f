/*
 * Graph condition that is true when the role of the configured RoleType moves first in the round.
 * It gets the entity from GetRoleEntity and asks IsRoleFirstHand.
 */
using RensaNix.SyreTia.Battle.AI.Conditions;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Procedure.Main.Conditions
{
    public class CheckRound : BaseAICondition
    {
        public RoleType RoleType;
        
        
        protected override bool OnCheck()
        {
            return GetRoleEntity(RoleType).IsRoleFirstHand();
        }

        /// <summary>
        /// Editor label text: Player and Monster return "player first" and "monster first" labels,
        /// and any other RoleType throws ArgumentOutOfRangeException when info is read.
        /// </summary>
        protected override string info
        {
            get
            {
                switch (RoleType)
                {
                    case RoleType.Player:
                        return "玩家先手";
                    case RoleType.Monster:
                        return "怪物先手";
                    default:
                        throw new System.ArgumentOutOfRangeException();
                }
            }
        }
    }
}
