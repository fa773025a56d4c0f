/*
 * Holds the battle flow until every task in the CoroutineTaskManager has finished, then ends the
 * action. The wait is a coroutine turned into a UniRx observable, and OnStop disposes its
 * subscription to stop waiting early.
 */
using System;
using UniRx;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Base;

namespace RensaNix.SyreTia.Procedure.Battle.Actions
{
    public class ProcedureWaitTasks : BaseBattleProcedure
    {
        private CoroutineTaskManager _taskManager;
        private IDisposable _disposable;

        protected override string OnInit()
        {
            base.OnInit();
            _taskManager = GameManagerEntry.GetManager<CoroutineTaskManager>();
            return null;
        }

        protected override void OnExecute()
        {
            UnityEngine.Debug.Log("ProcedureWaitTasks");
            _disposable = _taskManager
                .WaitForAllTasks()
                .ToObservable()
                .DoOnCompleted(() =>
                {
                    // Clearing the field on completion makes a later OnStop dispose nothing.
                    _disposable = null;
                    EndAction();
                })
                .Subscribe();
        }

        protected override void OnStop()
        {
            _disposable?.Dispose();
        }
    }
}
