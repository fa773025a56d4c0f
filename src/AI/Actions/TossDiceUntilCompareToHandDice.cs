/*
 * Keeps tossing monster dice in the configured Order until the monster's evaluated site total goes
 * past a threshold. The threshold is Percent of the player's evaluated hand total plus the
 * player's expected next supply. Each toss is awaited and the player total is re-read after it.
 */
using System;
using System.Collections;
using RensaNix.SyreTia.Battle.AI;
using UniRx;

namespace RensaNix.SyreTia.AI.Actions
{
    public class TossDiceUntilCompareToHandDice : BaseAIAction
    {
        public float Percent;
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
            // Both evaluations run before any total is read.
            _playerEntity.EvaluateFail();
            _monsterEntity.EvaluateWin();
            // The supply offset is read once and reused after every toss.
            var pointOffset = _playerEntity.NextSupplyDiceExpectedTotalPoint;
            var playerTotalPoint = _playerEntity.GetEvaluateHandTotalPoint() + pointOffset;
            // Example: a player hand of 10 plus an offset of 2 gives 12. With Percent 1.5, tossing
            // continues while the site total is at most 18.
            while (_monsterEntity.GetEvaluateSiteTotalPoint() <= playerTotalPoint * Percent && CanTossDice())
            {
                yield return _monsterEntity.SelectDiceByAI(GetCardAccordingToOrder(Order));
                playerTotalPoint = _playerEntity.GetEvaluateHandTotalPoint() + pointOffset;
            }
        }

        protected override string info => $"抛出骰子直到大于对手手骰{Percent * 100}%";
    }
}
