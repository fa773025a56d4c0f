/*
 * When drawn, raises the owner's play-card limit by the parameter until the round ends, using a
 * one-round countdown task that removes the same amount again.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Battle.Utility;
using RensaNix.SyreTia.Dice;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    public class DiceAbility207 : BaseDiceAbility
    {
        public override DiceAbilityType Type => DiceAbilityType.DiceAbility207;

        private int _drawCards;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _drawCards = (int)parameters[0];
        }

        public override IEnumerator OnCardDraw()
        {
            // 抽到几卡赠予几卡, 持续本回合
            Owner.DiceSupplier.AddMaxPlayCardLimit(_drawCards);
            // Registered right after the limit is raised, so each increase is paired with one
            // removal when the countdown fires.
            RoundTask task = new RoundTask(1, ResetMaxToss, RoundTaskType.CountDown, RoundTaskExecuteTime.Tick);
            Owner.RoundTaskManager.AddTask(task);
            yield break;
        }

        private IEnumerator ResetMaxToss()
        {
            // Reads the field, which only ParseParameters sets, so it removes the same amount that
            // was added.
            Owner.DiceSupplier.RemoveMaxPlayCardLimit(_drawCards);
            yield break;
        }
        public override string Desc => ConstructDesc(ToAbsInt(_drawCards));

        public override string CompareInfo<T>(T other, CompareType type)
        {
            var diceAbility207 = other as DiceAbility207;
            return ConstructDesc(CompareAbsInt(type, _drawCards, diceAbility207._drawCards));
        }
    }
}
