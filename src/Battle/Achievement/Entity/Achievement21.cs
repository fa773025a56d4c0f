/*
 * Battle achievement that listens for DiceDestroy messages during a battle and fires once 35 have
 * arrived.
 */
using com.ootii.Messages;

namespace RensaNix.SyreTia.Battle.Achievement.Entity
{
    /*
     * 回合成就35
     * 单局35次爆骰子
     */
    public class Achievement21: BaseBattleAchievement
    {
        private const int Threshold = 35;
        private int _counter;
        
        public override string AchievementName { get; } = "NEW_ACHIEVEMENT_1_21";

        public override void OnBattleStart()
        {
            _counter = 0;
            // The listener is added at battle start and removed at battle end with the same
            // method, so counting runs only between them; the counter never resets mid-battle.
            MessageDispatcher.AddListenerImmediate("DiceDestroy",HandleCardDestroy);
        }

        public override void OnBattleEnd()
        {
            MessageDispatcher.RemoveListenerImmediate("DiceDestroy",HandleCardDestroy);
        }

        private void HandleCardDestroy(IMessage message)
        {
            _counter++;
            if (_counter >= Threshold)
            {
                TriggerAchievement();
            }
        }
    }
}
