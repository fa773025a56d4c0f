/*
 * Plays the battle entry timeline and then fills both sides' dice before the graph moves on.
 * OnExecute runs the coroutine through UniRx and ends the action when it completes. The
 * subscription is kept so that OnStop can cancel the coroutine if the graph stops this action
 * while it is still running.
 */
using System;
using System.Collections;
using NodeCanvas.Framework;
using Sirenix.Utilities;
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Monster;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Map.Battle.Achievement;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.UI;
using Random = UnityEngine.Random;

namespace RensaNix.SyreTia.Procedure.Battle.Actions
{
    public class ProcedureBattleEnterAnim : ActionTask
    {
        private const string _EnterAnimName = "Enter";
        private BattleManager _battleManager;
        private BattleTimelineManager _battleTimelineManager;

        private IDisposable _disposable;

        protected override string OnInit()
        {
            _battleManager = GameManagerEntry.GetManager<BattleManager>();
            _battleTimelineManager = GameManagerEntry.GetManager<BattleTimelineManager>();

            return base.OnInit();
        }

        protected override void OnExecute()
        {
            Debug.Log("ProcedureBattleEnterAnim");
            
            _disposable = PlayAnimationAndUpdateUI().ToObservable().DoOnCompleted(() =>
            {
                EndAction();
                _disposable = null;
            }).Subscribe();
        }

        private IEnumerator PlayAnimationAndUpdateUI()
        {
            // The timing logs bracket only the entry timeline, so the logged duration leaves out
            // the dice fills that follow it.
            var startTime = Time.time;
            Debug.Log("Start Time:" + startTime);
            yield return _battleTimelineManager.PlayEnterBattle();
            Debug.Log("Complete Enter Animation");
            var endTime = Time.time;
            Debug.Log("End Time:" + endTime);
            Debug.Log("Last Time:" + (endTime - startTime));

            // Both fill requests become yield instructions before either is awaited, so the
            // enemy's fill does not wait for the player's to finish. The coroutine completes once
            // both are done.
            var player =
                _battleManager.PlayerEntity.FullFillDices(DrawCardType.Normal).ToYieldInstruction();
            var monster =
                _battleManager.EnemyEntity.FullFillDices(DrawCardType.Normal).ToYieldInstruction();
            yield return player;
            yield return monster;
        }

        protected override void OnStop()
        {
            if (_disposable == null)
                return;
            _disposable.Dispose();
        }
    }
}
