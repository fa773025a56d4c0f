/*
 * Battle achievement that fires when a non-player role takes damage whose third entry in the
 * damages array has an absolute value of at least 150.
 */
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map.Battle.Achievement;
using UniRx;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Battle.Achievement.Entity
{
    /*
     * 大力金刚掌
     * 玩家在胜利时过骰子面值求和超过150
     */
    public class Achievement22 : BaseBattleAchievement
    {
        private const int Threshold = 150;
        
        public override string AchievementName { get; } = "NEW_ACHIEVEMENT_1_22";

        public override void OnRoleTakeDamage(RoleState roleState, int[] damages)
        {
            // damages must hold at least three entries; ToAbs makes -150 and 150 both qualify.
            if (!roleState.IsPlayer && damages[2].ToAbs()>=Threshold)
            {
                TriggerAchievement();
            }
        }
    }
}
