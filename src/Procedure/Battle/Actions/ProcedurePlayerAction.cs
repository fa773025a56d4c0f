/*
 * Runs the start of the player's turn. It sets the TakeAction stage and draws dice unless a
 * skipped round is pending. It then fires turn-start on buffs, active abilities, hand dice and
 * passive abilities, and hands control to the player. Only the active abilities are waited on. The
 * coroutine doesn't end the action; OnStop takes control back and highlights the point total.
 */
using System;
using System.Collections;
using NodeCanvas.Framework;
using RensaNix.SyreTia.Ability.Active;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Dice;

namespace RensaNix.SyreTia.Procedure.Battle.Actions
{
    public class ProcedurePlayerAction : ActionTask
    {
        private BattleManager _battleManager;
        private PlayerEntity _playerEntity;

        private IDisposable _disposable;

        protected override string OnInit()
        {
            _battleManager = GameManagerEntry.GetManager<BattleManager>();
            _playerEntity = _battleManager.PlayerEntity;
            return base.OnInit();
        }

        protected override void OnExecute()
        {
            Debug.Log("ProcedurePlayerAction");
            _battleManager.SetStage(BattleStage.TakeAction);
            _disposable = ExecuteCoroutine().ToObservable().Subscribe();
        }

        private IEnumerator ExecuteCoroutine()
        {
            // A pending skip costs the draw for this turn: with SkipRound 2, nothing is drawn and
            // it drops to 1; at 0 or below, the player replenishes ReplenishAmount dice.
            if (_playerEntity.SkipRound <= 0)
            {
                yield return _playerEntity.ReplenishDices(_playerEntity.DiceSupplier.ReplenishAmount, DrawCardType.Normal);
            }
            else
            {
                _playerEntity.SkipRound -= 1;
            }

            // Buff
            _playerEntity.RoleState.RaiseBuffTurnStart();

            // Active Ability Turn Start
            foreach (BaseActiveAbility activeAbility in _playerEntity.RoleState.ActiveAbilities)
            {
                yield return activeAbility.RaiseTurnStart();
            }

            // Dice Rule Turn Start
            foreach (DiceEntity handDice in _playerEntity.HandDices)
            {
                handDice.OnTurnStart();
            }

            // Passive Ability Turn Start
            foreach (BasePassiveAbility passiveAbility in _playerEntity.RoleState.PassiveAbilities)
            {
                passiveAbility.RaiseTurnStart();
            }

            // Input is enabled only after every turn-start callback has run.
            _playerEntity.ActivateController();
        }

        protected override void OnStop()
        {
            _disposable?.Dispose();

            _playerEntity.UIForm.TextTotalPoint.Highlight(true);
            _playerEntity.DeactivateController();
        }
    }
}
