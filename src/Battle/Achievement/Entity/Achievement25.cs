/*
 * Battle achievement that adds up every increase of the player's Armor attribute during a battle
 * and fires once the sum reaches 200. It registers a change listener on battle start and removes
 * it on battle end, resolving the player through the battle manager each time.
 */
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.Achievement.Entity
{
    /*
     * 守护化身
     * 玩家在战斗中累积获得200点护甲
     */
    public class Achievement25 : BaseBattleAchievement
    {
        private const int Threshold = 200;
        private int _counter;

        public override string AchievementName { get; } = "NEW_ACHIEVEMENT_1_25";

        public override void OnBattleStart()
        {
            _counter = 0;
            var battleManager = GameManagerEntry.GetManager<BattleManager>();
            var armor = battleManager.PlayerEntity.RoleState.GetAttribute(AttributeName.Armor);
            armor.AddListener(HandleArmorChange, true);
        }

        public override void OnBattleEnd()
        {
            var battleManager = GameManagerEntry.GetManager<BattleManager>();
            var armor = battleManager.PlayerEntity.RoleState.GetAttribute(AttributeName.Armor);
            armor.RemoveListener(HandleArmorChange);
        }

        private void HandleArmorChange(object sender, AttributeChangeEventArgs args)
        {
            // Only rises count, and drops never subtract: 5 to 12 adds 7, 12 to 3 adds nothing;
            // the int cast drops fractions on each change.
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
