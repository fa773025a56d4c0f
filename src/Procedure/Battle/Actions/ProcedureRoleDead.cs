/*
 * Runs death callbacks once a battle role has died, then ends the action when the coroutine
 * completes. Player input is switched off first. If the monster died, its passive abilities get
 * their dead calls. If the player died, the player's active abilities get the owner-dead call and
 * its passive abilities the dead call. When both have died, both sets run, monster first.
 */
using System;
using System.Collections;
using RensaNix.SyreTia.Ability.Active;
using RensaNix.SyreTia.Ability.Passive;
using UniRx;
using UnityEngine;

namespace RensaNix.SyreTia.Procedure.Battle.Actions
{
    public class ProcedureRoleDead : BaseBattleProcedure
    {
        private IDisposable _disposable;
        protected override void OnExecute()
        {
            Debug.Log("ProcedureRoleDead");
            _disposable = ExecuteCoroutine().ToObservable().DoOnCompleted(EndAction).Subscribe();
        }

        protected override void OnStop()
        {
            _disposable?.Dispose();
        }

        protected override IEnumerator ExecuteCoroutine()
        {
            if (_player.BattlePlayerController.ActiveController)
            {
                _player.DeactivateController();
            }

            // 怪物死了，不管玩家死没死怪物的死要处理
            if (_monster.IsDead())
            {
                Debug.Log($"Monster Dead {_monster.MonsterState.Id}");
                // Dead Callback
                foreach (BasePassiveAbility passiveAbility in _monster.RoleState.PassiveAbilities)
                {
                    // Each dead handler is waited on before the next one starts.
                    yield return passiveAbility.RaiseDead();
                }
            }

            if (_player.IsDead())
            {
                Debug.Log($"Player Dead In Battle with Monster {_monster.MonsterState.Id}");
                // Owner Dead Callback 玩家死了调用一遍回调
                foreach (BaseActiveAbility activeAbility in _player.RoleState.ActiveAbilities)
                {
                    activeAbility.RaiseOwnerDead();
                }

                // Passive Ability Dead Callback 玩家发生了死亡事件
                foreach (BasePassiveAbility passiveAbility in _player.RoleState.PassiveAbilities)
                {
                    yield return passiveAbility.RaiseDead();
                }
            }
        }
    }
}
