/*
 * Decides after each round whether the fight continues. If nobody died it sends NextRound.
 * Otherwise it plays death animations; once the deciding one finishes, it runs the player's
 * monster-dead buff coroutine if the enemy died, then sends EndBattle or NextBattle. Whenever the
 * action stops, both entities and all their passive abilities get their round tick.
 */
using System;
using System.Collections;
using NodeCanvas.Framework;
using UniRx;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.UI;

namespace RensaNix.SyreTia.Procedure.Battle.Actions
{
    public class ProcedureCheckRoundResult : ActionTask
    {
        public BBParameter<bool> IsWin;
        private BattleManager _battleManager;
        private PlayerEntity _playerEntity;
        private EnemyEntity _enemyEntity;

        protected override string OnInit()
        {
            _battleManager = GameManagerEntry.GetManager<BattleManager>();
            _playerEntity = _battleManager.PlayerEntity;
            _enemyEntity = _battleManager.EnemyEntity;
            return base.OnInit();
        }

        protected override void OnExecute()
        {
            UnityEngine.Debug.Log("ProcedureCheckRoundResult");
            
            if (_enemyEntity.IsDead() || _playerEntity.IsDead())
            {
                // When both die, only the player's animation drives the next step, and IsWin is
                // left unchanged.
                if (_enemyEntity.IsDead() && _playerEntity.IsDead())
                {
                    _enemyEntity.UIHud.PlayDieAnimation(() => { });
                    _playerEntity.UIHud.PlayDieAnimation(EndBattle);
                }
                else if (_enemyEntity.IsDead())
                {
                    // The enemy alone died, which counts as a win. An empty monster queue ends the
                    // battle; while ids remain, NextBattle is sent instead, so with one id left
                    // the result is NextBattle.
                    IsWin.value = true;
                    //胜利
                    if (_battleManager.BattleMonsters.Count == 0)
                    {
                        _enemyEntity.UIHud.PlayDieAnimation(EndBattle);
                    }
                    else
                    {
                        _enemyEntity.UIHud.PlayDieAnimation(NextBattle);
                    }
                }
                else if (_playerEntity.IsDead())
                {
                    // A lone player death waits an extra half second after its animation before
                    // ending the battle.
                    _playerEntity.UIHud.PlayDieAnimation(() =>
                    {
                        Observable.Timer(TimeSpan.FromSeconds(0.5f)).Subscribe((_)=>
                        {
                            EndBattle();
                        });
                    });
                }
            }
            else
            {
                SendEvent("NextRound");
            }
        }

        private void EndBattle()
        {
            RaiseRoleDeadAfterAnima().ToObservable().DoOnCompleted(()=>
            {
                SendEvent("EndBattle");
            }).Subscribe();
        }
        
        private void NextBattle()
        {
            RaiseRoleDeadAfterAnima().ToObservable().DoOnCompleted(()=>
            {
                SendEvent("NextBattle");
            }).Subscribe();
        }

        /// <summary>
        /// Waits on the player's buff reaction only when the enemy is dead. After a lone player
        /// death it completes at once, so the event follows immediately.
        /// </summary>
        private IEnumerator RaiseRoleDeadAfterAnima()
        {
            if (_enemyEntity.IsDead())
            {
                yield return _playerEntity.RoleState.RaiseBuffMonsterDead();
            }
        }

        protected override void OnStop()
        {        
            _playerEntity.TickRound();
            _enemyEntity.TickRound();
            foreach (var passiveAbility in _playerEntity.RoleState.PassiveAbilities)
                passiveAbility.RaiseTickRound();
            foreach (var passiveAbility in _enemyEntity.RoleState.PassiveAbilities)
                passiveAbility.RaiseTickRound();
        }
    }
}
