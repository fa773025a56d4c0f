/*
 * Behaviour-tree action that keeps playing the enemy's lowest-point usable hand die while its
 * evaluated site total is under 5 or under the player's TotalPoint, and while tossing is allowed.
 */
using System;
using System.Collections;
using NodeCanvas.BehaviourTrees;
using RensaNix.SyreTia.AI.Actions;
using UniRx;
using NodeCanvas.Framework;
using RensaNix.SyreTia.Battle.AI;

// 干拔

namespace RensaNix.SyreTia.Battle.AI.Actions
{
    public class DepleteCompetitorHandDice : BaseAIAction
    {
        private IDisposable _disposable;
        
        private const int _Threshold = 5;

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
            // Example: with the player at 12 and the enemy at 3, dice are added until the enemy
            // reaches at least 12, since both limits must be met to stop.
            while ((_monsterEntity.GetEvaluateSiteTotalPoint() < _Threshold ||
                    _monsterEntity.GetEvaluateSiteTotalPoint() < _playerEntity.TotalPoint) && CanTossDice())
            {
                var dice = GetMinPointUsableHandCard();
                yield return _monsterEntity.SelectDiceByAI(dice);
            }
        }
        
        protected override string info => "消耗对手手牌";
    }
}
