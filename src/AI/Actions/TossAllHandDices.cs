/*
 * Tosses every usable monster hand dice together. Each selection coroutine starts without waiting
 * for the one before it, and only the last one started is awaited. The action ends when that wait
 * finishes, and the wait is disposed if the node stops.
 */
using System;
using System.Collections;
using NodeCanvas.Framework;
using RensaNix.SyreTia.AI.Actions;
using RensaNix.SyreTia.Dice;
using UniRx;
using UnityEngine;

namespace RensaNix.SyreTia.AI.Actions
{
    public class TossAllHandDices : BaseAIAction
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

        private string _info = "抛出所有骰子";

        protected override IEnumerator ActionCoroutine()
        {
            Coroutine coroutine = null;
            var dices = _monsterEntity.UsableHandDices;
            // Walks from the last index down and stops as soon as CanTossDice is false.
            for (var i = dices.Count - 1; i >= 0 && CanTossDice(); i--)
            {
                coroutine = StartCoroutine(_monsterEntity.SelectDiceByAI(dices[i]));
            }

            // When no coroutine was started, this yields null, which Unity treats as a one-frame
            // wait.
            yield return coroutine;
        }

        protected override string info => _info;
    }
}
