/*
 * Battle achievement that counts consecutive settle results of zero or less across a battle,
 * resetting at battle start or on any positive result, and fires once the run reaches twenty.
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
     * 草木皆兵
     * 连续20次投掷骰子结算分数不大于0
     */
    public class Achievement24 : BaseBattleAchievement
    {
        private const int Threshold = 20;
        private int _counter;

        public override string AchievementName { get; } = "NEW_ACHIEVEMENT_1_24";

        public override void OnBattleStart()
        {
            _counter = 0;
        }

        public override void OnSettleResult(int result)
        {
            // Zero extends the run here, so a result of 0 counts while 1 resets the counter.
            if (result <= 0)
            {
                _counter++;
            }
            else
            {
                _counter = 0;
            }

            if (_counter >= Threshold)
            {
                TriggerAchievement();
            }
        }
    }
}
