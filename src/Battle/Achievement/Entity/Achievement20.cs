/*
 * Battle achievement that counts consecutive settle results above zero across the whole battle,
 * resetting at battle start or on a result of zero or less, and fires once the run reaches ten.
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
     * 步步为营
     * 玩家连续10次投掷没有产生爆骰子
     */
    public class Achievement20: BaseBattleAchievement
    {
        private const int Threshold = 10;
        private int _counter;

        public override string AchievementName { get; } = "NEW_ACHIEVEMENT_1_20";

        public override void OnBattleStart()
        {
            _counter = 0;
        }

        public override void OnSettleResult(int result)
        {
            // Zero breaks the run, so ten strictly positive results in a row are needed.
            if (result > 0)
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
