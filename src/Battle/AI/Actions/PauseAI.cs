/*
 * Pauses the agent's behaviour, then ends this action on the next frame. Errors raised during that
 * wait are logged.
 */
using System;
using NodeCanvas.Framework;
using UniRx;
using RensaNix.SyreTia.AI.Actions;

namespace RensaNix.SyreTia.Battle.AI.Actions
{
    public class PauseAI:BaseAIAction
    {
        private IDisposable _disposable;
        protected override void OnExecute()
        {
            base.OnExecute();
            agent.PauseBehaviour();
            _disposable = Observable.NextFrame().Subscribe(_ =>
            {
                EndAction();
            },UnityEngine.Debug.LogError);
        }

        protected override void OnStop()
        {
       
            // Disposing stops EndAction from firing if the node is stopped before the next frame.
            _disposable?.Dispose();
        }
    }
}
