/*
 * Runs the enemy's turn: turn-start hooks on its hand dice and passive abilities, one frame of
 * waiting, then the enemy AI, polled each frame until it reports it is finished. The action ends
 * on completion or on any error, including the ten-second timeout, and OnStop stops an AI that has
 * not finished.
 */
using System;
using System.Collections;
using NodeCanvas.Framework;
using Sirenix.Utilities;
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Data.Monster;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Procedure.Battle.Actions
{
    public class ProcedureEnemyAction : ActionTask
    {
        private BattleManager _battleManager;
        private EnemyEntity _enemyEntity;
        private IDisposable _disposable;

        protected override string OnInit()
        {
            _battleManager = GameManagerEntry.GetManager<BattleManager>();
            _enemyEntity = _battleManager.EnemyEntity;
            return base.OnInit();
        }

        protected override void OnExecute()
        {
            Debug.Log("ProcedureEnemyAction");
            // If the turn has not completed within ten seconds, the timeout raises an error. The
            // error is logged and ends the action, so a stuck AI cannot hold the graph, and OnStop
            // then stops that AI.
            _disposable = ExecuteCoroutine().ToObservable().Timeout(TimeSpan.FromSeconds(10)).DoOnError((System.Exception error) =>
            {
                Debug.LogError(error);
                EndAction();
            }).DoOnCompleted(EndAction).Subscribe();
        }

        private IEnumerator ExecuteCoroutine()
        {
            Debug.Log("Enemy Turn Start Callback");
            foreach (var dice in _enemyEntity.HandDices)
                dice.OnTurnStart();
            foreach (var passiveAbility in _enemyEntity.RoleState.PassiveAbilities)
                passiveAbility.RaiseTurnStart();
            yield return null;
            _enemyEntity.StartAI();
            while (!_enemyEntity.IsAIProcessFinish())
                yield return null;
        }

        protected override void OnStop()
        {
            if (_disposable != null)
                _disposable.Dispose();
            if(!_enemyEntity.IsAIProcessFinish())
            {
                _enemyEntity.StopAI();
            }
        }
    }
}
