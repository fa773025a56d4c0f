/*
 * Tosses up to Count usable monster dice whose ability Id differs from ExceptId, picking each from
 * the remaining eligible dice by Order. Each selection is awaited. The coroutine ends the action
 * when it completes and is disposed when the node stops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NodeCanvas.Framework;
using UnityEngine;
using RensaNix.SyreTia.AI.Actions;
using RensaNix.SyreTia.Battle.AI;
using RensaNix.SyreTia.Dice;
using UniRx;

namespace RensaNix.SyreTia.Battle.AI.Actions
{
    public class TossCountExcept : BaseAIAction
    {
        public int Count;
        public AIConstant.TossDiceOrder Order;
        public int ExceptId;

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
            // Snapshot of the eligible dice, built once.
            var diceEntities = _monsterEntity.UsableHandDices.Where(dice => dice.DiceAbility.Id != ExceptId).ToList();
            // Example: Count 3 with 2 eligible dice gives 2 tosses.
            tossCount = Mathf.Min(tossCount, diceEntities.Count);
            for (var i = 0;
                i < tossCount && CanTossDice();
                i++)
            {
                var dice = GetDiceByOrder(diceEntities, Order);
                // Removing the pick from the snapshot stops the same dice from being chosen twice.
                diceEntities.Remove(dice);
                yield return _monsterEntity.SelectDiceByAI(dice);
            }
        }

        protected override string info => string.Format("出{0}张，除了{1}技能", Count, ExceptId);
    }
}
