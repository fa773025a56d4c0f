/*
 * Tosses up to Count monster hand dice of one loader type, in hand order. Each selection is
 * awaited. The coroutine ends the action when it completes and is disposed when the node stops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RensaNix.SyreTia.AI.Actions;
using RensaNix.SyreTia.Battle.AI;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Utility;
using UniRx;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.AI.Actions
{
    public class PlayCardByCount : BaseAIAction
    {
        #region FieldAndProperty

        public int Count;
        public DiceLoaderType LoaderType;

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
            // The list is a snapshot taken once: the first Count matching usable dice in hand
            // order. Later hand changes do not alter it.
            var dices = _monsterEntity.UsableHandDices.Where(dice => dice.LoaderType == LoaderType).Take(Count).ToList();
            // Stops early when the monster can no longer toss.
            for (var i = 0;
                i < dices.Count && _monsterEntity.CanTossDice();
                i++)
            {
                yield return _monsterEntity.SelectDiceByAI(dices[i]);
            }
        }

        protected override string info => string.Format("扔{0}张{1}卡牌", Count, LoaderType);
    }
}
