/*
 * Battle achievement that adds up every increase of the player's Hp attribute during a battle and
 * fires once the sum reaches 200. It registers a change listener on battle start and removes it on
 * battle end, resolving the player through the battle manager each time.
 */
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.Achievement.Entity
{
    /*
     * 圣愈祈祷
     * 玩家在战斗中恢复生命值200点
     */
    public class Achievement26 : BaseBattleAchievement
    {
        private const int Threshold = 200;
        private int _counter;

        public override string AchievementName { get; } = "NEW_ACHIEVEMENT_1_26";

        public override void OnBattleStart()
        {
            _counter = 0;
            var battleManager = GameManagerEntry.GetManager<BattleManager>();
            var hp = battleManager.PlayerEntity.RoleState.GetAttribute(AttributeName.Hp);
            hp.AddListener(HandleHpChange, true);
        }

        public override void OnBattleEnd()
        {
            var battleManager = GameManagerEntry.GetManager<BattleManager>();
            var hp = battleManager.PlayerEntity.RoleState.GetAttribute(AttributeName.Hp);
            hp.RemoveListener(HandleHpChange);
        }

        private void HandleHpChange(object sender, AttributeChangeEventArgs args)
        {
            // Only rises count, and losses never subtract: 30 to 45 adds 15, 45 to 20 adds
            // nothing; the int cast drops fractions on each change.
            if (args.CurrentValue > args.LastValue)
            {
                _counter += (int) (args.CurrentValue - args.LastValue);
                if (_counter >= Threshold)
                {
                    TriggerAchievement();
                }
            }
        }
    }
}
