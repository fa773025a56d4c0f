/*
 * Runs the end-of-round settlement as one coroutine driven through UniRx. Dice and passive
 * abilities fire before the point comparison, with the first-hand role's dice and passives before
 * the second's. The totals are then compared and animated, after-compare hooks run and the dice
 * are hidden, and the duel resolves through the winner's last battle action or a mutual attack on
 * a tie. Round-end hooks for both roles finish the sequence. Many steps end it early as soon as
 * either side is dead. Stopping the task disposes the subscription, clears both highlights and
 * records the enemy's settle result.
 */
using System;
using NodeCanvas.Framework;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Ability.Active;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Data.Reward;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map.Battle.Achievement;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Procedure.Battle.Actions
{
    public class ProcedureRoundEnd : ActionTask
    {
        private BattleManager _battleManager;
        private BattleTimelineManager _timelineManager;
        private EnemyEntity _enemyEntity;
        private PlayerEntity _playerEntity;
        /// <summary>
        /// Subscription to the running CalculateResult sequence; disposing it in OnStop halts the
        /// coroutine wherever it is.
        /// </summary>
        private IDisposable _disposable;

        /// <summary>
        /// Caches the managers and both entities once; every later method assumes these fields are
        /// already set.
        /// </summary>
        protected override string OnInit()
        {
            _battleManager = GameManagerEntry.GetManager<BattleManager>();
            _timelineManager = GameManagerEntry.GetManager<BattleTimelineManager>();
            _playerEntity = _battleManager.PlayerEntity;
            _enemyEntity = _battleManager.EnemyEntity;
            return base.OnInit();
        }

        protected override void OnExecute()
        {
            Debug.Log("ProcedureRoundEnd");
            // EndAction is tied to completion, so an early yield break on a death still ends the
            // action normally; an error is only logged and does not call EndAction.
            _disposable = CalculateResult()
                .ToObservable()
                .DoOnCompleted(EndAction)
                .DoOnError(Debug.LogError)
                .Subscribe();
        }

        /// <summary>
        /// Runs whether the sequence finished or was interrupted, so the highlight reset and the
        /// enemy's settle record happen in both cases.
        /// </summary>
        protected override void OnStop()
        {
            Debug.Log("RoundEnd Stop");
            _disposable?.Dispose();
            _playerEntity.UIForm.TextTotalPoint.Highlight(false);
            _enemyEntity.UIForm.TextTotalPoint.Highlight(false);
            _enemyEntity.RecordSettleResult();
        }

        private IEnumerator CalculateResult()
        {
            Debug.Log("Stage 0");
            _battleManager.SetStage(BattleStage.BeforeComparePoint);

            // 確定先後手
            RoleEntity roleFirst = null;
            RoleEntity roleSecond = null;
            // Exactly one role is first-hand; e.g. with the player first-hand, player dice cast,
            // then player passives, then enemy dice, then enemy passives.
            var isPlayerFirstHand = _playerEntity.IsRoleFirstHand();
            roleFirst = isPlayerFirstHand ? _playerEntity : _enemyEntity;
            roleSecond = !isPlayerFirstHand ? _playerEntity : _enemyEntity;

            // [Dice.CastEnergyAbility]
            yield return CastDiceAbilityCoroutine(roleFirst, roleSecond);
            // A lethal ability ends the round here, before any comparison; completion still
            // reaches EndAction.
            if (AnyOneDead()) yield break;

            // [PassiveAbility.BeforeComparePoint]
            Debug.Log("Stage A1");
            foreach (var passiveAbility in roleFirst.RoleState.PassiveAbilities)
            {
                yield return passiveAbility.RaiseBeforeComparePoint();
                if (AnyOneDead()) yield break;
            }

            Debug.Log("Stage A2");
            yield return CastDiceAbilityCoroutine(roleSecond, roleFirst);
            if (AnyOneDead()) yield break;

            Debug.Log("Stage A3");
            foreach (var passiveAbility in roleSecond.RoleState.PassiveAbilities)
            {
                yield return passiveAbility.RaiseBeforeComparePoint();
                if (AnyOneDead()) yield break;
            }
            
            var taskManager = GameManagerEntry.GetManager<CoroutineTaskManager>();
            // Waits for every task registered with the CoroutineTaskManager so the totals logged
            // and compared below reflect them.
            yield return taskManager .WaitForAllTasks();
            
            Debug.Log("Stage 0.5");

            // [骰骰子]
            Debug.Log($"Player {_playerEntity.TotalPoint} vs Enemy {_enemyEntity.TotalPoint}");
            Debug.Log("Player:");
            _playerEntity.PrintTotalPoint();
            Debug.Log("Monster:");
            _enemyEntity.PrintTotalPoint();

            // [Stage] 骰骰子比大小前
            _battleManager.SetStage(BattleStage.ComparePoint);

            // [顯示]比大小
            if (_playerEntity.TotalPoint > _enemyEntity.TotalPoint)
            {
                yield return _playerEntity.UIForm.PlayTotalPointAnimation();
            }
            else if (_playerEntity.TotalPoint < _enemyEntity.TotalPoint)
            {
                yield return _enemyEntity.UIForm.PlayTotalPointAnimation();
            }
            else
            {
                var playerTotalPointAnimation = _playerEntity.UIForm.PlayTotalPointAnimation();
                var enemyTotalPointAnimation = _enemyEntity.UIForm.PlayTotalPointAnimation();
                yield return playerTotalPointAnimation;
                yield return enemyTotalPointAnimation;
            }

            var achievementManager = GameManagerEntry.GetManager<BattleAchievementManager>();
            // The player's compare point goes to the achievement manager only after the comparison
            // animation has been awaited.
            achievementManager.RaiseSettleResult(_playerEntity.GetComparePoint());

            // [Stage] 骰骰子比大小後
            _battleManager.SetStage(BattleStage.AfterComparePoint);

            // [Dice.AfterComparePoint]
            foreach (var diceEntity in roleFirst.SiteDices)
            {
                yield return diceEntity.DiceAbility.RuntimeAbility.AfterComparePoint();
            }

            foreach (var diceEntity in roleSecond.SiteDices)
            {
                yield return diceEntity.DiceAbility.RuntimeAbility.AfterComparePoint();
            }

            // 比完之後骰子隱藏
            var hideDiceCoroutines = new List<IObservable<Unit>>();
            foreach (var siteDice in roleFirst.SiteDices)
            {
                hideDiceCoroutines.Add(roleFirst.UIForm.AnimateHideDiceCoroutine(siteDice.UISiteDice).ToObservable());
            }

            foreach (var siteDice in roleSecond.SiteDices)
            {
                hideDiceCoroutines.Add(roleFirst.UIForm.AnimateHideDiceCoroutine(siteDice.UISiteDice).ToObservable());
            }

            var hideDiceInstruction = hideDiceCoroutines.Merge().ToYieldInstruction();

            // [PassiveAbility.AfterComparePoint]
            Debug.Log("Stage 0.9");
            yield return hideDiceInstruction;

            Debug.Log("Stage 1");
            foreach (var passiveAbility in roleFirst.RoleState.PassiveAbilities)
            {
                yield return passiveAbility.RaiseAfterComparePoint();
            }

            foreach (var passiveAbility in roleSecond.RoleState.PassiveAbilities)
            {
                yield return passiveAbility.RaiseAfterComparePoint();
            }

            // [骰骰子對戰]
            Debug.Log("Stage 2");
            // [Stage] 骰骰子對決前
            _battleManager.SetStage(BattleStage.Duel);
            // A positive diff means the player wins; e.g. player 12 vs enemy 9 gives diff 3, so
            // the player is roleWin. On a tie the enemy lands in roleWin, but then only the log
            // reads it.
            var diff = _playerEntity.TotalPoint - _enemyEntity.TotalPoint;
            RoleEntity roleWin = diff > 0 ? _playerEntity : _enemyEntity;
            RoleEntity roleLose = diff > 0 ? _enemyEntity : _playerEntity;
            Debug.Log("Settle Win:" + roleWin.RoleState.Name);
            if (diff != 0)
            {
                // The winner's last registered battle action resolves the duel; LINQ Last() throws
                // if that list is empty.
                yield return roleWin.RoleState.BattleAction.Last().Invoke(roleWin, roleLose);
            }
            else
            {
                // On a tie both sides play "AttackEachOther"; the player's call carries two
                // callbacks, one playing both damage particles and a camera shake, the other
                // casting each side's dice battle effect on the opponent. Both effects are taken
                // only after both animations end.
                var animation1 = _playerEntity.PlayAnimation("AttackEachOther",
                    () =>
                    {
                        _enemyEntity.PlayDamageTakenParticle();
                        _playerEntity.PlayDamageTakenParticle();
                        _timelineManager.PlayShake();
                    },
                    () =>
                    {
                        _playerEntity.CastDiceBattleEffect(_enemyEntity, false);
                        _enemyEntity.CastDiceBattleEffect(_playerEntity, false);
                    });
                var animation2 = _enemyEntity.PlayAnimation("AttackEachOther", null);
                yield return animation1;
                yield return animation2;
                yield return _playerEntity.OnTakeDiceBattleEffect();
                yield return _enemyEntity.OnTakeDiceBattleEffect();
            }

            _battleManager.SetStage(BattleStage.AfterDuel);

            // [回合结束]
            yield return OnRoundEndCallback(roleFirst, roleSecond);
        }

        /// <summary>
        /// Iterates a copy of the caster's site dice so removals during a cast do not break the
        /// loop. Each die is rechecked against the live list, and only castable dice with an
        /// animation are cast. Iteration stops on any death.
        /// </summary>
        private IEnumerator CastDiceAbilityCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            // 複製見證者進行遍歷，防止 Container 改變
            var sortDices = new List<DiceEntity>(caster.SiteDices);
            // E.g. if die B is removed while die A casts, B is skipped when its turn comes and the
            // loop continues with the rest of the copy.
            for (var i = 0; i < sortDices.Count; i++)
            {
                var diceEntity = sortDices[i];
                // 已經在骰骰子時被移除表示被 CD 卡效果移除了
                if (!caster.SiteDices.Contains(diceEntity)) continue;

                // 不能施放或沒有動畫的直接略過
                if (!diceEntity.DiceAbility.RuntimeAbility.IsCastable || !diceEntity.DiceAbility.RuntimeAbility.HasAnimation) continue;
                var ability = diceEntity.DiceAbility.RuntimeAbility;
                yield return ability.Cast(caster, receiver);
                if (AnyOneDead()) yield break;
            }
        }

        /// <summary>
        /// The single death test used between steps; true if either side is dead.
        /// </summary>
        private bool AnyOneDead()
        {
            return _playerEntity.IsDead() || _enemyEntity.IsDead();
        }

        /// <summary>
        /// For each role, first-hand then second-hand, runs passive round-end, active round-end,
        /// triggerable hand dice and the card deck, checking for death after each. It then raises
        /// the player's after-settle buffs and both round task managers.
        /// </summary>
        private IEnumerator OnRoundEndCallback(RoleEntity roleFirst, RoleEntity roleSecond)
        {
            Debug.Log("OnRoundEndCallback");
            foreach (var passiveAbility in roleFirst.RoleState.PassiveAbilities)
            {
                yield return passiveAbility.RaiseRoundEnd();
                if (AnyOneDead()) yield break;
            }

            foreach (var activeAbility in roleFirst.RoleState.ActiveAbilities)
            {
                yield return activeAbility.OnRoundEnd();
                if (AnyOneDead()) yield break;
            }

            foreach (var handDice in roleFirst.GetTriggerableHandDice())
            {
                // Called synchronously rather than yielded, so nothing it returns is waited on.
                handDice.OnRoundEnd();
                if (AnyOneDead()) yield break;
            }

            // The deck gets AnyOneDead as a delegate, and the death check is repeated after it
            // finishes.
            yield return roleFirst.CardDeck.OnRoundEnd(AnyOneDead);
            if (AnyOneDead()) yield break;

            foreach (var passiveAbility in roleSecond.RoleState.PassiveAbilities)
            {
                yield return passiveAbility.RaiseRoundEnd();
                if (AnyOneDead()) yield break;
            }

            foreach (var activeAbility in roleSecond.RoleState.ActiveAbilities)
            {
                yield return activeAbility.OnRoundEnd();
                if (AnyOneDead()) yield break;
            }

            foreach (var handDice in roleSecond.GetTriggerableHandDice())
            {
                handDice.OnRoundEnd();
                if (AnyOneDead()) yield break;
            }

            yield return roleSecond.CardDeck.OnRoundEnd(AnyOneDead);
            if (AnyOneDead()) yield break;

            // Only the player's buffs are raised here, after both roles' round-end hooks.
            yield return _playerEntity.RoleState.RaiseBuffAfterSettleAction();

            // [回合计时器] 计时回合 Tick 和处理效果
            yield return _playerEntity.RoundTaskManager.RaiseRoundEnd();
            yield return _enemyEntity.RoundTaskManager.RaiseRoundEnd();
        }
    }
}
