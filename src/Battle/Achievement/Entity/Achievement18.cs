/*
 * Battle achievement that counts consecutive Normal dice played at their maximum face within one
 * round, resetting at round start or on any other die, and fires at three in a row.
 */
using System;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map.Battle.Achievement;
using UniRx;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.Achievement.Entity
{
    /*
     * 天才匠人
     * 玩家在回合中投掷的每一个骰子都是骰子面最大值，并持续3个骰子
     */
    public class Achievement18 : BaseBattleAchievement
    {
        private const int Threshold = 3;
        private int _counter;

        public override string AchievementName { get; } = "NEW_ACHIEVEMENT_1_18";

        public override void OnRoundStart()
        {
            _counter = 0;
        }

        public override void OnPlayCard(DiceEntity diceEntity)
        {
            if (diceEntity.Type == DiceType.Normal && diceEntity.Point == diceEntity.MaxPoint)
            {
                _counter++;
            }
            else
            {
                _counter = 0;
            }

            // Once the run reaches three, each further maximum die calls TriggerAchievement again.
            if (_counter >= Threshold)
            {
                TriggerAchievement();
            }
        }
    }
}
