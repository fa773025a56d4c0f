/*
 * Shows a per-round hint dialogue during a learning battle, then ends the action. The coroutine
 * picks the tip for the current useful round from the monster's learn data. It ends at once when
 * the level isn't a learn level, the round has no tip, or the tip is blank. Otherwise the action
 * keeps running until the player clicks the dialogue and its hide animation finishes.
 */
using System;
using System.Collections;
using I2.Loc;
using NodeCanvas.Framework;
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.BattleLearn;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Procedure.Battle.Actions
{
    public class ProcedureLearnTips : BaseBattleProcedure
    {
        private IDisposable _disposable;
        protected override void OnExecute()
        {
            Debug.Log("ProcedureLearnTips");
            // No completion hook is attached, so the action ends only through the EndAction calls
            // inside the coroutine or the dialogue's click callback.
            _disposable = ExecuteCoroutine().ToObservable().Subscribe();
        }

        protected override IEnumerator ExecuteCoroutine()
        {
            if (!_battleManager.IsLearnLevel)
            {
                EndAction();
                yield break;
            }

            DataManager dataManager = GameManagerEntry.GetManager<DataManager>();
            if (!dataManager.BattleLearnDataCache.ContainsKey(_monster.MonsterState.Id))
            {
                Debug.LogError($"Can't not find Monster {_monster.MonsterState.Id} learn data");
            }

            BattleLearnData learnData = dataManager.BattleLearnDataCache[_monster.MonsterState.Id];
            // Tips are indexed by RoundCountUseful: with three tips, rounds 0 to 2 each get a tip
            // and round 3 falls to the else branch.
            if (learnData.Tips.Count > _battleManager.RoundCountUseful)
            {
                LocalizedString tip = learnData.Tips[_battleManager.RoundCountUseful];
                if (string.IsNullOrWhiteSpace(tip))
                {
                    EndAction();
                    yield break;
                }

                _player.UIForm.ShowDialogue();
                _player.UIForm.SetDialogueContent(tip);
                _player.UIForm.SetDialogueClickListener(() =>
                {
                    // Clearing the listener first means further clicks during the hide animation
                    // don't start another hide or end the action again.
                    _player.UIForm.SetDialogueClickListener(null);
                    _player.UIForm.AnimateHideDialogue(EndAction);
                });
            }
            else
            {
                EndAction();
            }
        }

        protected override void OnStop()
        {
            _disposable?.Dispose();
        }
    }
}
