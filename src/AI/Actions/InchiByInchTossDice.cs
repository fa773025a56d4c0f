/*
 * Behaviour-tree action that has the enemy add dice one at a time until its evaluated site total
 * passes the player's. After the first toss it keeps going only if that toss reached
 * FirstTossPercent of the player's total, and Order chooses the highest or lowest card at each
 * step.
 */
using System.Collections;
using NodeCanvas.BehaviourTrees;
using RensaNix.SyreTia.AI.Actions;
using UniRx;
using NodeCanvas.Framework;
using RensaNix.SyreTia.Battle.AI;

// 寸土必争

namespace RensaNix.SyreTia.AI.Actions
{
    public class InchiByInchTossDice : BaseAIAction
    {
        public float FirstTossPercent;
        public AIConstant.TossDiceOrder Order;
        private System.IDisposable _disposable;

        protected override void OnExecute()
        {
            base.OnExecute();
            _disposable = ActionCoroutine().ToObservable().DoOnCompleted(EndAction).Subscribe();
        }

        protected override void OnStop()
        {
            _disposable?.Dispose();
        }

        protected override IEnumerator ActionCoroutine()
        {
            _playerEntity.EvaluateFail();
            _monsterEntity.EvaluateWin();

            //1.首次：无法一步得胜则逐步放骰子
            if (_monsterEntity.GetEvaluateSiteTotalPoint() <=
                _playerEntity.GetEvaluateSiteTotalPoint()
                && CanTossDice())
            {
                var card = GetCardAccordingToOrder(Order);
                yield return _monsterEntity.SelectDiceByAI(card);
                //2.如果执行一次AI后达到玩家点数的一定比例，则继续逐步放骰子
                if (_monsterEntity.GetEvaluateSiteTotalPoint() <
                    _playerEntity.GetEvaluateSiteTotalPoint() * FirstTossPercent)
                    yield break;

                while (_monsterEntity.GetEvaluateSiteTotalPoint() <=
                       _playerEntity.GetEvaluateSiteTotalPoint()
                       && CanTossDice())
                {
                    card = GetCardAccordingToOrder(Order);
                    yield return _monsterEntity.SelectDiceByAI(card);
                }
            }
        }

        protected override string info => "逐步抛骰子";
    }
}
