/*
 * Tosses monster dice in the configured Order toward a target of DiceCount dice and TotalPoint
 * evaluated points. It stops early rather than toss a dice that would take the total more than
 * EvaluateOver past TotalPoint. Each selection is awaited, and the coroutine is disposed when the
 * node stops.
 */
using System;
using System.Collections;
using RensaNix.SyreTia.AI.Actions;
using UniRx;
using Sirenix.OdinInspector;
using UnityEngine;
using RensaNix.SyreTia.Dice;

namespace RensaNix.SyreTia.Battle.AI.Actions
{
    public class TossLimitCountTotalPoint : BaseAIAction
    {
        #region FieldAndProperty

        public int DiceCount;
        public int TotalPoint;
        public AIConstant.TossDiceOrder Order;
        /// <summary>
        /// How far the evaluated total may go past TotalPoint with the next dice.
        /// </summary>
        public int EvaluateOver;

        #endregion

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
            _monsterEntity.EvaluateFail();
            while (CanTossDice() && _monsterEntity.SiteDices.Count < DiceCount &&
                   _monsterEntity.GetEvaluateSiteTotalPoint() < TotalPoint)
            {
                var dice = GetCardAccordingToOrder(Order);
                // Example: TotalPoint 10, EvaluateOver 2, site total 7. A dice worth 6 makes 13,
                // which is over 12, so the loop stops. A dice worth 4 makes 11 and is tossed, and
                // the loop then ends once the site total reaches 10.
                if (dice.GetEvaluatePoint() + _monsterEntity.GetEvaluateSiteTotalPoint() >
                    TotalPoint + EvaluateOver) break;
                yield return _monsterEntity.SelectDiceByAI(dice);
            }
        }
    }
}
