/*
 * Battle achievement hooked to fatigue deaths; it looks up the battle manager and checks whether
 * the role that died is the battle's player entity.
 */
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map.Battle.Achievement;
using UniRx;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.Achievement.Entity
{
    /*
     * 艰难爬塔
     */
    public class Achievement28 : BaseBattleAchievement
    {
        private const int Threshold = 20;
        
        public override string AchievementName { get; } = "NEW_ACHIEVEMENT_1_28";

        public override void OnRoleFatigueDead(RoleEntity roleEntity)
        {
            var battleManager = GameManagerEntry.GetManager<BattleManager>();
            if (roleEntity == battleManager.PlayerEntity)
            {
                
            }
        }
    }
}
