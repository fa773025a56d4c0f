/*
 * Destroys one or two random ready dice from the owner's hand and one random site die of the
 * enemy. Cast wraps CastCoroutine in an observable that locks the active-ability button on
 * subscribe and unlocks it on completion, then hands the yield instruction to the shared
 * CoroutineTaskManager. The coroutine plays a charge particle, picks the victims and flies a
 * particle to each one. It then waits for the flight, removes the dice and waits for both UI
 * refreshes. Activation needs at least one ready hand die, so between OnBattleStart and
 * OnBattleEnd the ability rechecks itself whenever the owner's hand or ready-hand dice change.
 */
using System;
using System.Collections;
using System.Linq;
using DG.Tweening;
using Sirenix.Utilities;
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Battle.Utility;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Ability.Active
{
    /// <summary>
    /// 消灭我的手牌与对手的场地骰子
    /// 随机消灭自己的1个手牌骰子，x%概率消灭两个。随机消灭对手一个场地骰子
    /// </summary>
    public class DestroyBothDice : BaseActiveAbility
    {
        private const float _ParticleAWait = 0.2f;
        /// <summary>
        /// Also used as the flight time in ParticleToDice, so the coroutine's wait ends when the
        /// projectiles arrive.
        /// </summary>
        private const float _ParticleBWait = 0.3f;

        /// <summary>
        /// Chance of destroying a second hand die at level 1; _upgradeProb is added for each level
        /// above 1.
        /// </summary>
        private float _additionalProb;
        private float _upgradeProb;

        /// <summary>
        /// Kept so OnBattleEnd can dispose a cast that is still running when the battle ends.
        /// </summary>
        private ObservableYieldInstruction<Unit> _castDisposable;

        public override ActiveAbilityType Type => ActiveAbilityType.DestroyBothDice;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);

            _additionalProb = parameters[0];
            _upgradeProb = parameters[1];
        }

        protected override void CheckCanActivate(bool forceCheck = false)
        {
            // Activation requires at least one ready hand die, matching the early exit in
            // CastCoroutine.
            if (CanUse && Owner.ReadyHandDices.Count > 0)
            {
                _canActivate = true;
                NotifyCanActivateEvent();
            }
            else
            {
                _canActivate = false;
                NotifyCanActivateEvent();
            }
        }

        public override void Cast(RoleEntity receiver)
        {
            _castDisposable = CastCoroutine()
                .ToObservable()
                .DoOnSubscribe(OnCastStart)
                .DoOnCompleted(OnCastEnd)
                .DoOnError(Debug.Log)
                .ToYieldInstruction();
            Debug.Log("Active2 Add Task");
            var taskManager = GameManagerEntry.GetManager<CoroutineTaskManager>();
            // The task manager runs the coroutine, so Cast returns before any die is removed.
            taskManager.AddTask(_castDisposable);
        }

        private void OnCastStart()
        {
            // Stays locked until OnCastEnd runs when the coroutine completes.
            Owner.UIForm.UIActiveAbilityButton.LockInteractable = true;
        }

        private void OnCastEnd()
        {
            Owner.UIForm.UIActiveAbilityButton.LockInteractable = false;
        }

        protected override IEnumerator CastCoroutine()
        {
            var ownerReadyDices = Owner.ReadyHandDices;
            // Ready dice may have changed since activation was checked; with none left the cast
            // does nothing.
            if (ownerReadyDices.Count <= 0)
                yield break;

            //特效
            _PoolManager.Spawn("ActiveAbility_2_a", Owner.UIForm.EffectRoot);
            yield return new WaitForSeconds(_ParticleAWait);

            var count = 1;

            // A single roll at or below the current probability adds a second die: with
            // probability 0.3, a roll of 0.25 makes count 2.
            if (ZzRandom.Value <= GetCurrentProb())
            {
                //数量增加
                count += 1;
            }

            // Caps the count by what is available; a roll for 2 with only 1 ready die still
            // destroys 1.
            if (ownerReadyDices.Count < count)
            {
                count = ownerReadyDices.Count;
            }

            // Shuffling a copy and taking the first count dice picks distinct dice without
            // reordering the owner's list.
            var tmpDices = ownerReadyDices.ToList()
                .Scramble()
                .Take(count)
                .ToArray();

            tmpDices.ForEach(dice =>
            {
                // Clearing the click handler keeps the chosen dice from being played during the
                // waits before removal.
                dice.UIHandDice.OnClick = null;
            });

            foreach (var dice in tmpDices)
            {
                ParticleToDice(dice.UIHandDice.Root);
            }

            DiceEntity siteDice = null;

            // With no enemy site dice, only hand dice are destroyed and siteDice stays null.
            if (Owner.Enemy.SiteDices.Count > 0)
            {
                var index = ZzRandom.Range(0, Owner.Enemy.SiteDices.Count);
                siteDice = Owner.Enemy.SiteDices[index];
                ParticleToDice(siteDice.UISiteDice.Root);
            }

            yield return new WaitForSeconds(_ParticleBWait);

            // Removal happens only after the wait, when the particles have reached the dice.
            tmpDices.ForEach(dice =>
            {
                Owner.RemoveHandDice(dice, DiceEntity.DiceConsumeType.Destroy);
            });

            if (siteDice != null)
            {
                Owner.Enemy.RemoveSiteDice(siteDice, DiceEntity.DiceConsumeType.Destroy);
            }

            // Both refresh routines are created before either is waited on; the hand refresh is
            // awaited first, then the site refresh.
            var updateHandDiceRoutine = Owner.UpdateHandDicesUI();
            var updateSiteDiceRoutine = Owner.Enemy.UIForm.UpdateSiteUI();

            yield return updateHandDiceRoutine;
            yield return updateSiteDiceRoutine;

            // Rechecked after removal, since fewer ready dice may disable the ability.
            CheckCanActivate();
            NotifyUsageEvent();
        }

        private void ParticleToDice(Transform targetTrans)
        {
            var particleB = _PoolManager.Spawn("ActiveAbility_2_b", Owner.UIForm.EffectRoot);

            var targetPosition = targetTrans.position;
            particleB.DOMove(targetPosition, _ParticleBWait).OnComplete(() =>
            {
                var particleC = _PoolManager.Spawn("ActiveAbility_2_c", Owner.UIForm.EffectRoot);
                // Reads the target's position on arrival instead of using targetPosition, so the
                // hit effect lands where the target is then, even if it moved during the flight.
                particleC.transform.position = targetTrans.position;
            });
        }

        protected override void OnBattleStart()
        {
            // Both events share one handler, so any change to the hand or to dice readiness reruns
            // the activation check.
            Owner.HandDicesChangeListener += HandleHandDicesChange;
            Owner.ReadyHandDiceListener += HandleHandDicesChange;
        }

        /// <summary>
        /// Adapts the event signature; sender and count are ignored.
        /// </summary>
        private void HandleHandDicesChange(object sender, int e)
        {
            HandleHandDicesChange();
        }

        private void HandleHandDicesChange()
        {
            CheckCanActivate();
            NotifyUsageEvent();
        }

        public override void OnBattleEnd()
        {
            _castDisposable?.Dispose();

            Owner.HandDicesChangeListener -= HandleHandDicesChange;
            Owner.ReadyHandDiceListener -= HandleHandDicesChange;
        }

        protected override IEnumerator OnTurnStart()
        {
            CheckCanActivate();
            NotifyUsageEvent();

            yield break;
        }

        float GetCurrentProb()
        {
            return GetProb(CurrentLevel);
        }

        float GetProb(int level)
        {
            // Linear in level: base 0.1 with upgrade 0.05 gives 0.2 at level 3.
            return _additionalProb + ((level - 1) * _upgradeProb);
        }

        public override string NextLevelCompareDesc
        {
            get
            {
                // The upgrade preview compares the next level's chance with the current one;
                // CurrentLevelCompareDesc uses the previous level instead.
                var nextLevelProb = GetProb(CurrentLevel + 1);
                return ConstructUpgradeDesc(
                    new[] { true },
                    GetCompareValue(
                        ToAbsPercent(nextLevelProb),
                        ToAbsPercent(GetCurrentProb())));
            }
        }

        public override string CurrentLevelCompareDesc
        {
            get
            {
                var previousLevelProb = GetProb(CurrentLevel - 1);
                return ConstructUpgradeDesc(
                    new[] { true },
                    GetCompareValue(
                        ToAbsPercent(GetCurrentProb()),
                        ToAbsPercent(previousLevelProb)));
            }
        }

        public override string Description
        {
            get { return ConstructDescription(ToAbsPercent(GetCurrentProb())); }
        }
    }
}
