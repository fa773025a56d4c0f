/*
 * Behaviour-tree action that plays one extra enemy die only in a narrow setup: the player's first
 * active ability is DestroyBothDice, the player's hand is empty and the enemy has exactly one die
 * on site. It then plays the usable hand die with the lowest MaxPoint and ends the task when that
 * coroutine completes.
 */
using System;
using System.Collections;
using NodeCanvas.BehaviourTrees;
using NodeCanvas.Framework;
using RensaNix.SyreTia.AI.Actions;
using RensaNix.SyreTia.Ability;
using UniRx;
using RensaNix.SyreTia.Battle.AI;

// 欲起先扬

namespace RensaNix.SyreTia.Assets.Scripts.Battle.AI.Actions
{
    public class ExtraPlayCard : BaseAIAction
    {
        private IDisposable _disposable;

        protected override void OnExecute()
        {
            // No log line is written, as base.OnExecute is not called here.
            _disposable = ActionCoroutine().ToObservable().DoOnCompleted(EndAction).Subscribe();
        }

        protected override IEnumerator ActionCoroutine()
        {
            if (_playerEntity.RoleState.ActiveAbilities[0].Type == ActiveAbilityType.DestroyBothDice
                && _playerEntity.HandDices.Count == 0
                && _monsterEntity.SiteDices.Count == 1
                && _monsterEntity.CanTossDice())
            {
                var dice = GetDiceByOrder(_monsterEntity.UsableHandDices,AIConstant.TossDiceOrder.FromMinToMax);
                yield return _monsterEntity.SelectDiceByAI(dice);
            }
        }
        protected override void OnStop()
        {
            _disposable?.Dispose();
        }
    }
}
