/*
 * Tosses monster hand dice of one loader type, in hand order, while the monster's site dice count
 * stays below TotalCount. Each selection is awaited. The coroutine ends the action when it
 * completes and is disposed when the node stops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RensaNix.SyreTia.AI;
using RensaNix.SyreTia.AI.Actions;
using RensaNix.SyreTia.Battle.AI;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Utility;
using UniRx;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.AI.Actions
{
    public class PlayLeastAndPrefer : BaseAIAction
    {
        #region FieldAndProperty

        public int TotalCount;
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
            // Snapshot of the matching usable dice, taken once before tossing.
            var dices = _monsterEntity.UsableHandDices.Where(dice => dice.LoaderType == LoaderType).ToList();
            // SiteDices.Count is re-read before every toss. The loop ends when it reaches
            // TotalCount, when the matching dice run out, or when the monster cannot toss.
            for (var i = 0;
                i < dices.Count && _monsterEntity.SiteDices.Count < TotalCount && _monsterEntity.CanTossDice();
                i++)
            {
                yield return _monsterEntity.SelectDiceByAI(dices[i]);
            }
        }

        protected override string info => $"总数<={TotalCount}, 只出{LoaderType}";
    }
}
