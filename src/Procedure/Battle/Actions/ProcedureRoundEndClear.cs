/*
 * Clears round-scoped state after settlement as a coroutine run through UniRx, calling EndAction
 * when it completes. The player's active abilities clear first, then both round task managers
 * tick. Passives of the player and then the monster clear next, followed by every hand die's
 * ability. Last, both total-point highlights are forced off and both defense displays are hidden.
 * _player and _monster come from the BaseBattleProcedure base.
 */
using System;
using System.Collections;
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Ability.Active;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Dice;

namespace RensaNix.SyreTia.Procedure.Battle.Actions
{
    public class ProcedureRoundEndClear : BaseBattleProcedure
    {
        private IDisposable _disposable;

        protected override void OnExecute()
        {
            Debug.Log("ProcedureRoundEndClear");
            _disposable = ExecuteCoroutine()
                .ToObservable()
                .DoOnCompleted(EndAction)
                .Subscribe();
        }

        protected override IEnumerator ExecuteCoroutine()
        {
            // Only the player's active abilities receive the round-end clear; the monster's are
            // not iterated here.
            foreach (var activeAbility in _player.RoleState.ActiveAbilities)
            {
                yield return activeAbility.RaiseRoundEndClear();
            }
            
            // [回合計時器] 計時回合 Tick 和處理效果
            yield return _player.RoundTaskManager.TickRound();
            yield return _monster.RoundTaskManager.TickRound();

            foreach (var passiveAbility in _player.RoleState.PassiveAbilities)
            {
                yield return  passiveAbility.RaiseRoundEndClear();
            }

            foreach (var passiveAbility in _monster.RoleState.PassiveAbilities)
            {
                yield return passiveAbility.RaiseRoundEndClear();
            }

            // OnRoundEndClear on hand dice is called synchronously and not awaited.
            foreach (var diceEntity in _player.HandDices)
            {
                diceEntity.DiceAbility.RuntimeAbility.OnRoundEndClear();
            }

            foreach (var diceEntity in _monster.HandDices)
            {
                diceEntity.DiceAbility.RuntimeAbility.OnRoundEndClear();
            }

            _player.UIForm.TextTotalPoint.ForceHighlight(false);
            _monster.UIForm.TextTotalPoint.ForceHighlight(false);
            Debug.Log($"Wait Hide Defense");
            // Both hide animations are started before either is waited on, so they play at the
            // same time.
            var yieldInstruction = _player.UIForm.ShowDefense(false);
            var yieldInstruction1 = _monster.UIForm.ShowDefense(false);
            yield return yieldInstruction;
            yield return yieldInstruction1;
        }

        protected override void OnStop()
        {
            Debug.Log("RoundEndClear Stop");
            _disposable?.Dispose();
        }
    }
}
