/*
 * Adjusts the monster's toss from the previous round's results stored on the agent blackboard, and
 * only when the monster has exactly one dice on site. The coroutine runs through UniRx, ends the
 * action when it completes and is disposed when the node stops.
 */
using System;
using System.Collections;
using NodeCanvas.Framework;
using UniRx;
using RensaNix.SyreTia.AI;
using RensaNix.SyreTia.AI.Actions;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Battle.AI.Actions
{
    public class LastSettleFeedback : BaseAIAction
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
            // LastTossCount and LastSettleResult are both read as ints; the branches below test
            // the sign of the settle result.
            var lastToss = agent.blackboard.GetValue<int>("LastTossCount");
            var lastSettle = agent.blackboard.GetValue<int>("LastSettleResult");
            // After a previous toss of one dice and a negative result, adds the lowest-point dice.
            if (lastToss == 1 && lastSettle < 0 && _monsterEntity.SiteDices.Count == 1 && CanTossDice())
            {
                var dice = GetCardAccordingToOrder(AIConstant.TossDiceOrder.FromMinToMax);
                yield return _monsterEntity.SelectDiceByAI(dice);
            }

            // Checked again after the first block, which may have changed the site count.
            if (_monsterEntity.SiteDices.Count == 1 && CanTossDice())
            {
                // Same condition as the first block, but this time a random dice is added.
                if (lastToss == 1 && lastSettle < 0)
                {
                    var dice = GetCardAccordingToOrder(AIConstant.TossDiceOrder.Random);
                    yield return _monsterEntity.SelectDiceByAI(dice);
                }
                else if (lastToss == 2 && lastSettle > 0)
                {
                    // After a previous toss of two dice and a positive result, adds the
                    // lowest-point dice.
                    var dice = GetCardAccordingToOrder(AIConstant.TossDiceOrder.FromMinToMax);
                    yield return _monsterEntity.SelectDiceByAI(dice);
                }
            }
        }
    }
}
