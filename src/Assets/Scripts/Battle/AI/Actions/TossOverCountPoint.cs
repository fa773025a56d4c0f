/*
 * Tosses monster dice in the configured Order until the site holds DiceCount dice or its evaluated
 * total reaches TotalPoint, whichever comes first. Each selection is awaited. The coroutine ends
 * the action when it completes and is disposed when the node stops.
 */
using System;
using System.Collections;
using RensaNix.SyreTia.AI.Actions;
using RensaNix.SyreTia.Battle.AI;
using UniRx;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.AI.Actions
{
    public class TossOverCountPoint : BaseAIAction
    {
        public int DiceCount;
        public int TotalPoint;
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
            // Runs before the loop reads the evaluated site total.
            _monsterEntity.EvaluateFail();
            // The total is checked only before each toss, so the final dice can push the total
            // past TotalPoint.
            while (CanTossDice() && _monsterEntity.SiteDices.Count < DiceCount &&
                   _monsterEntity.GetEvaluateSiteTotalPoint() < TotalPoint)
            {
                var dice = GetCardAccordingToOrder(Order);
                yield return _monsterEntity.SelectDiceByAI(dice);
            }
        }
    }
}
