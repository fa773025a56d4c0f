/*
 * Finishes the enemy's turn. It records the enemy's action data, waits for all dice animations,
 * shows its point total, defends when allowed and ticks its action. It then runs the turn-end
 * effects of triggerable hand dice, then site dice, then passive abilities, each awaited in turn.
 * The action ends when the coroutine completes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using NodeCanvas.Framework;
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Procedure.Battle.Actions
{
    public class ProcedureEnemyActionEnd : ActionTask
    {
        private BattleManager _battleManager;
        private EnemyEntity _monsterEntity;
        private PlayerEntity _playerEntity;
        private IDisposable _disposable;

        protected override string OnInit()
        {
            _battleManager = GameManagerEntry.GetManager<BattleManager>();
            _monsterEntity = _battleManager.EnemyEntity;
            _playerEntity = _battleManager.PlayerEntity;
            return base.OnInit();
        }

        protected override void OnExecute()
        {
            Debug.Log("ProcedureEnemyActionEnd");
            _disposable = ActionEndCoroutine().ToObservable().DoOnCompleted(EndAction).DoOnError(Debug.LogError)
                .Subscribe();
        }

        protected override void OnStop()
        {
            if (_disposable == null)
                return;
            _disposable.Dispose();
        }

        private IEnumerator ActionEndCoroutine()
        {
            _monsterEntity.RecordActionData();
            yield return _monsterEntity.WaitAllDiceAnimation();
            _monsterEntity.UIForm.TextTotalPoint.Highlight(true);
            _monsterEntity.PrintTotalPoint();
            if (_monsterEntity.CanDefense()) _monsterEntity.Defense();
            _monsterEntity.TickAction();
            // After each dice effect, a death on either side stops the whole coroutine, skipping
            // all later dice and passive abilities. For example, if the first hand die kills the
            // player, no site die runs.
            foreach (var handDie in _monsterEntity.GetTriggerableHandDice())
            {
                yield return handDie.OnTurnEnd();
                if (HasSomeOneDead()) yield break;
            }

            foreach (var siteDie in _monsterEntity.GetTriggerableSiteDice())
            {
                yield return siteDie.OnTurnEnd();
                if (HasSomeOneDead()) yield break;
            }

            foreach (var passiveAbility in _monsterEntity.RoleState.PassiveAbilities)
            {
                yield return passiveAbility.RaiseTurnEnd();
                // The passive loop uses break, which has the same effect as yield break here
                // because nothing follows the loop.
                if (HasSomeOneDead()) break;
            }
        }
        
        private bool HasSomeOneDead()
        {
            return _playerEntity.IsDead() || _monsterEntity.IsDead();
        }
    }
}
