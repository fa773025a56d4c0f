/*
 * Has the monster discard its lowest-point usable dice until its hand count plus one fits the
 * battle's hand limit. The coroutine runs through UniRx, ends the action when it completes and is
 * disposed when the node stops. Each selection is awaited in turn.
 */
using System;
using System.Collections;
using RensaNix.SyreTia.AI.Actions;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Dice;
using UniRx;

namespace RensaNix.SyreTia.AI.Actions
{
    public class ThrowAwayDice : BaseAIAction
    {
        #region LifeCycle

        private IDisposable _disposable;

        protected override void OnExecute()
        {
            base.OnExecute();
            _disposable = ActionCoroutine().ToObservable().DoOnCompleted(EndAction).Subscribe();
        }

        protected override void OnStop()
        {
            _disposable?.Dispose();
        }

        #endregion

        protected override IEnumerator ActionCoroutine()
        {
            // Example: 6 dice in hand with a limit of 5 gives 6 + 1 - 5 = 2 dice to discard, which
            // brings the target count to one below the limit.
            var redundantAmount = _monsterEntity.HandDices.Count + 1 - BattleConfig.MaxHandDiceAmount;
            if (redundantAmount > 0)
            {
                // Stops early when CanTossDice is false.
                for (var i = 0; i < redundantAmount && CanTossDice(); i++)
                {
                    var dice = GetMinPointUsableHandCard();
                    yield return _monsterEntity.SelectDiceByAI(dice);
                }
            }
        }

        protected override string info => string.Format("放弃最小的{0}个骰子，如果存在", 1);
    }
}
