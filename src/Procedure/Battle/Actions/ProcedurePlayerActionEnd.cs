/*
 * Resolves the end of the player's turn once the TurnEnd stage is set. After dice animations
 * settle, the player defends if able. Buffs, active abilities, triggerable hand dice, triggerable
 * site dice and passive abilities then get their turn-end calls in that order. The dice and
 * passive loops stop at the first death on either side. Completion ends the action, and errors are
 * logged.
 */
using System;
using System.Collections;
using NodeCanvas.Framework;
using RensaNix.SyreTia.Ability.Active;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;
using UniRx;
using UnityEngine;

namespace RensaNix.SyreTia.Procedure.Battle.Actions
{
    public class ProcedurePlayerActionEnd : ActionTask
    {
        private BattleManager _battleManager;
        private PlayerEntity _playerEntity;
        private EnemyEntity _monsterEntity;

        private IDisposable _disposable;

        protected override string OnInit()
        {
            _battleManager = GameManagerEntry.GetManager<BattleManager>();
            _playerEntity = _battleManager.PlayerEntity;
            _monsterEntity = _battleManager.EnemyEntity;
            return base.OnInit();
        }

        protected override void OnExecute()
        {
            Debug.Log("ProcedurePlayerActionEnd");

            _battleManager.SetStage(BattleStage.TurnEnd);
            _disposable = ActionEndCoroutine().ToObservable().DoOnCompleted(EndAction)
                .DoOnError(Debug.LogError).Subscribe();
        }

        protected override void OnStop()
        {
            _disposable?.Dispose();
        }

        private IEnumerator ActionEndCoroutine()
        {
            // Dice animations finish before the total is printed or defense is checked.
            yield return _playerEntity.WaitAllDiceAnimation();
            _playerEntity.PrintTotalPoint();
            if (_playerEntity.CanDefense())
            {
                _playerEntity.Defense();
                yield return _playerEntity.RoleState.RaiseDefense();
            }
            _playerEntity.TickAction();

            // Buff
            yield return _playerEntity.RoleState.RaiseBuffTurnEnd();
            // 玩家有个状态机制，怪物都是一次性的
            foreach (BaseActiveAbility activeAbility in _playerEntity.RoleState.ActiveAbilities)
            {
                // Not waited on, unlike the dice and passive turn-end calls below.
                activeAbility.RaiseTurnEnd();
            }

            // Dice
            foreach (DiceEntity handDice in _playerEntity.GetTriggerableHandDice())
            {
                yield return handDice.OnTurnEnd().ToYieldInstruction();
                // Checked after each die resolves, so once someone dies no later die, site die or
                // passive ability gets its turn end.
                if (HasSomeOneDead())
                {
                    yield break;
                }
            }

            foreach (DiceEntity siteDie in _playerEntity.GetTriggerableSiteDice())
            {
                yield return siteDie.OnTurnEnd().ToYieldInstruction();
                if (HasSomeOneDead())
                {
                    yield break;
                }
            }

            foreach (BasePassiveAbility passiveAbility in _playerEntity.RoleState.PassiveAbilities)
            {
                yield return passiveAbility.RaiseTurnEnd().ToYieldInstruction();
                if (HasSomeOneDead())
                {
                    // As this is the last loop, break here ends the coroutine just as yield break
                    // does above.
                    break;
                }
            }
        }

        private bool HasSomeOneDead()
        {
            return _playerEntity.IsDead() || _monsterEntity.IsDead();
        }
    }
}
