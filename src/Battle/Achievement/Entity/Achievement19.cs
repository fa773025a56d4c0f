/*
 * Battle achievement that counts consecutive Normal dice played at their minimum face within one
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
     * 相濡以沫
     * 玩家在回合中持续投掷3个骰子面最小值的骰子
     */
    public class Achievement19 : BaseBattleAchievement
    {
        private const int Threshold = 3;
        private int _counter;

        public override string AchievementName { get; } = "NEW_ACHIEVEMENT_1_19";

        public override void OnRoundStart()
        {
            _counter = 0;
        }

        public override void OnPlayCard(DiceEntity diceEntity)
        {
            // A die whose MinPoint equals its MaxPoint also counts here.
            if (diceEntity.Type == DiceType.Normal && diceEntity.Point == diceEntity.MinPoint)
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
