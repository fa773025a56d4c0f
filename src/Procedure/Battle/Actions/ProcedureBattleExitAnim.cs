/*
 * Re-enables the day-time camera and plays the battle exit timeline, ending the action when the
 * timeline coroutine completes. OnStop disposes the subscription if the graph stops the action
 * while the timeline is still playing.
 */
using System;
using NodeCanvas.Framework;
using Sirenix.Utilities;
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.UI;
using Random = UnityEngine.Random;

namespace RensaNix.SyreTia.Procedure.Battle.Actions
{
    public class ProcedureBattleExitAnim : ActionTask
    {
        private const string _ExitAnimName = "Exit";

        private BattleTimelineManager _timelineManager;

        private IDisposable _disposable;

        protected override string OnInit()
        {
            _timelineManager = GameManagerEntry.GetManager<BattleTimelineManager>();
            return base.OnInit();
        }

        protected override void OnExecute()
        {
            Debug.Log("ProcedureBattleExitAnim");
            // The camera is switched on before the exit timeline starts, so it is already active
            // while the exit plays.
            GameManagerEntry.GetManager<ControlDayTime>().EnableCamera();
            
            _disposable = _timelineManager.PlayExitBattle().ToObservable().DoOnCompleted(() =>
            {
                EndAction();
                _disposable = null;
            }).Subscribe();
        }

        protected override void OnStop()
        {
            if (_disposable == null)
                return;
            _disposable.Dispose();
        }

    }
}
