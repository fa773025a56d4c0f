/*
 * Tosses up to Count of the monster's usable hand dice, picking each by the configured Order.
 * Every selection is awaited. The coroutine ends the action when it completes and is disposed when
 * the node stops.
 */
using System;
using System.Collections;
using RensaNix.SyreTia.AI.Actions;
using RensaNix.SyreTia.Battle.AI;
using UniRx;
using UnityEngine;

namespace RensaNix.SyreTia.AI.Actions
{
    public class TossByCountAndOrder : BaseAIAction
    {
        public int Count;
        public AIConstant.TossDiceOrder Order;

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
            var tossCount = Count;
            // Clamps to what is in hand: Count 3 with 2 usable dice gives 2 tosses.
            tossCount = Mathf.Min(tossCount, _monsterEntity.UsableHandDices.Count);
            for (var i = 0; i < tossCount && CanTossDice(); i++)
            {
                // The pick is made again on each pass, so it reflects the hand after the previous
                // toss.
                var dice = GetCardAccordingToOrder(Order);
                yield return _monsterEntity.SelectDiceByAI(dice);
            }
        }
    }
}
