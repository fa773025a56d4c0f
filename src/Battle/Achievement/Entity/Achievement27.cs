/*
 * Battle achievement that fires when the player takes a hit whose second damages entry is negative
 * with a magnitude at least the player's MaxHp.
 */
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Battle.Achievement.Entity
{
    /*
     * 深渊护体
     * 玩家单次受到的伤害>=玩家角色的生命值上限
     */
    public class Achievement27 : BaseBattleAchievement
    {
        public override string AchievementName { get; } = "NEW_ACHIEVEMENT_1_27";

        public override void OnRoleTakeDamage(RoleState roleState, int[] damages)
        {
            // With MaxHp 50, -50 triggers, -49 does not, and any non-negative value never does.
            if (roleState.IsPlayer && damages[1]<0 && damages[1].ToAbs() >= roleState.MaxHp)
            {
                TriggerAchievement();
            }
        }
    }
}
