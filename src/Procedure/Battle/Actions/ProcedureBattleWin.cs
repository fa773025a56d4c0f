/*
 * After a won battle, runs the player role state's battle-win coroutine and ends the action when
 * it completes. OnStop disposes the subscription, so an unfinished coroutine is cancelled if the
 * graph stops the action early.
 */
using System;
using System.Collections;
using NodeCanvas.Framework;
using UniRx;

namespace RensaNix.SyreTia.Procedure.Battle.Actions
{
    public class ProcedureBattleWin : BaseBattleProcedure
    {
        private IDisposable _disposable;
        public ProcedureBattleWin() : base() { }

        protected override void OnExecute()
        {
            UnityEngine.Debug.Log("ProcedureBattleWin");

            _disposable = ExecuteCoroutine().ToObservable().DoOnCompleted(EndAction).Subscribe();
        }
        
        protected override IEnumerator ExecuteCoroutine()
        {
            yield return _player.RoleState.RaiseBattleWin();
        }

        protected override void OnStop()
        {
            if (_disposable == null)
            {
                return;
            }
            _disposable.Dispose();
        }
    }
}
