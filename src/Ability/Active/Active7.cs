/*
 * Active ability that gives up cards from the owner's hand to plant a trap on the opponent. Its
 * parameters set how many cards to destroy, plus a base and a per-level HP percent. The percent
 * feeds a cached dice ability built from data id DiceAbilityId, which is rebuilt whenever
 * parameters are parsed or the level changes. The ability can activate while the owner has at
 * least that many ready hand cards; this is rechecked at turn start and on hand changes, which are
 * listened to between OnBattleStart and OnBattleEnd. Cast runs CastCoroutine through the
 * CoroutineTaskManager to play effects, destroy chosen cards, give the enemy a temporary copy of
 * the dice ability and add one trap card to the enemy deck.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UniRx;
using DG.Tweening;

using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.UI;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Battle.Utility;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Ability.Active
{
    public class Active7 : BaseActiveAbility
    {
        private const int DiceAbilityId = 208;
        private const int TrapCount = 1;

        public override ActiveAbilityType Type
        {
            get { return ActiveAbilityType.Active7; }
        }

        private int _destroyCard;
        private float _hpPercent;
        private float _upgradeHpPercent;

        /// <summary>
        /// Dice ability at the current level's HP percent. Cast hands its Id and Parameters to the
        /// enemy, and both compare descriptions measure other levels against it.
        /// </summary>
        private BaseDiceAbility _currentDiceAbility;

        /// <summary>
        /// Handle of the latest cast, kept so OnBattleEnd can dispose a cast that is still running;
        /// each new Cast overwrites it.
        /// </summary>
        private ObservableYieldInstruction<Unit> _castDisposable;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);

            // Needs three values. parameters[0] is truncated to an int for the card count, e.g.
            // 2.9 becomes 2.
            CheckParameters(3);
            _destroyCard = (int)parameters[0];
            _hpPercent = parameters[1];
            _upgradeHpPercent = parameters[2];

            // Must come after the field assignments above, because the cached ability's parameter
            // is computed from _hpPercent and _upgradeHpPercent.
            RefreshCurrentDiceAbility();
        }

        private void RefreshCurrentDiceAbility()
        {
            _currentDiceAbility = CreateCacheDiceAbility(DiceAbilityId, GetCurrentDiceAbilityParams());
        }

        /// <summary>
        /// Looks up the dice ability data by id, has AbilityManager create the class selected by
        /// its ExecutionId, then parses the given parameters and effects. AbilityManager must
        /// already be initialised.
        /// </summary>
        private BaseDiceAbility CreateCacheDiceAbility(int id, float[] parameters)
        {
            var dataManager = GameManagerEntry.GetManager<Data.DataManager>();
            var data = dataManager.GetDiceAbilityData(id);
            var abilityManager = GameManagerEntry.GetManager<AbilityManager>();
            var instance = abilityManager.CreateDiceAbility((DiceAbilityType)data.ExecutionId, data.Id);
            instance.ParseParameters(parameters);
            instance.ParseEffects();
            return instance;
        }

        protected override void CheckCanActivate(bool forceCheck = false)
        {
            // When _destroyCard is 0 this is always true, which leaves CanUse as the only gate.
            var enough = Owner.ReadyHandDices.Count >= _destroyCard;
            _canActivate = CanUse && enough;

            NotifyCanActivateEvent();
        }

        protected override IEnumerator OnTurnStart()
        {
            CheckCanActivate();
            NotifyUsageEvent();

            yield break;
        }

        protected override void OnBattleStart()
        {
            // Both events call the same handler. They must be removed as a pair in OnBattleEnd;
            // otherwise the handler keeps firing after the battle and gets added a second time in
            // the next one.
            Owner.HandDicesChangeListener += HandleHandDicesChange;
            Owner.ReadyHandDiceListener += HandleHandDicesChange;
        }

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
            if (_castDisposable != null)
            {
                _castDisposable.Dispose();
            }

            Owner.HandDicesChangeListener -= HandleHandDicesChange;
            Owner.ReadyHandDiceListener -= HandleHandDicesChange;
        }

        public override void Cast(RoleEntity receiver)
        {
            // Subscribing locks the ability button through OnCastStart; errors from the coroutine
            // are only logged.
            _castDisposable = CastCoroutine().ToObservable()
                .DoOnSubscribe(OnCastStart)
                .DoOnError(Debug.Log)
                .ToYieldInstruction();

            Debug.Log("Active7 Add Task");
            var coroutineTask = GameManagerEntry.GetManager<CoroutineTaskManager>();
            coroutineTask.AddTask(_castDisposable);
        }

        private void OnCastStart()
        {
            Owner.UIForm.UIActiveAbilityButton.LockInteractable = true;

            // The button unlocks after a fixed 0.75 seconds, however long the coroutine takes.
            Observable.Timer(TimeSpan.FromSeconds(0.75))
                .Subscribe(_ =>
                {
                    OnCastEnd();
                });
        }

        private void OnCastEnd()
        {
            Owner.UIForm.UIActiveAbilityButton.LockInteractable = false;
        }

        protected override IEnumerator CastCoroutine()
        {
            _PoolManager.Spawn("ActiveAbility_7(8)_a", Owner.UIForm.EffectRoot);
            yield return new WaitForSeconds(0.05f);

            // Takes _destroyCard entries from the ready hand through
            // RandomUtility.RandomGetElements.
            var diceEntities = RandomUtility.RandomGetElements(Owner.ReadyHandDices, _destroyCard);
            var waitProjects = new List<YieldInstruction>();
            var cardPosList = new List<Vector3>();
            foreach (var diceEntity in diceEntities)
            {
                // Positions are recorded now because the cards are removed before the deck-flight
                // effects that start from these positions.
                cardPosList.Add(diceEntity.GetEffectRoot().position);
                var effect = _PoolManager.Spawn("ActiveAbility_7_b", Owner.UIForm.EffectRoot);
                // All projectile tweens start together and are then awaited one after another, so
                // the total wait is about one 0.3-second tween, not one per card.
                var waitProject = effect.DOMove(diceEntity.GetEffectRoot().position, 0.3f).WaitForCompletion();
                waitProjects.Add(waitProject);
            }

            foreach (var waitProject in waitProjects)
            {
                yield return waitProject;
            }

            foreach (var diceEntity in diceEntities)
            {
                _PoolManager.Spawn("ActiveAbility_7_c", diceEntity.GetEffectRoot());
            }

            // 给对方的TmpDice中添加该能力
            if (Enemy.RoleState.TmpDiceAbilities.All(dice => dice.Id != _currentDiceAbility.Id))
            {
                // Added only when the enemy has no temporary ability with this Id. A repeat cast,
                // even after an upgrade, therefore leaves the earlier entry and its parameters
                // unchanged.
                var ability = DiceAbility.Create(DiceAbility.AttachType.Tmp, _currentDiceAbility.Id, _currentDiceAbility.Parameters, 0);
                Enemy.RoleState.TmpDiceAbilities.Add(ability);
            }

            // 销毁手中的卡牌
            foreach (var diceEntity in diceEntities)
            {
                Owner.RemoveHandDice(diceEntity, DiceEntity.DiceConsumeType.Destroy);
            }
            // Waits for the hand UI to refresh before the deck flights begin.
            yield return Owner.UpdateHandDicesUI();

            waitProjects.Clear();
            foreach (var cardPos in cardPosList)
            {
                // Each flight starts at a recorded card position and tweens over 0.5 seconds to
                // the enemy deck's effect root; the flights are awaited together, as above.
                var cardDeckEffect = _PoolManager.Spawn("AddCardFromCardToDeck", Enemy.UIForm.UITipsCardDeck.EffectRoot);
                cardDeckEffect.position = cardPos;
                var waitProject = cardDeckEffect.DOMove(Enemy.UIForm.UITipsCardDeck.EffectRoot.position, 0.5f).WaitForCompletion();
                waitProjects.Add(waitProject);
            }
            foreach (var waitProject in waitProjects)
            {
                yield return waitProject;
            }

            // Adds TrapCount (one) trap card carrying the dice ability id at a random position in
            // the deck.
            Enemy.CardDeck.AddTrapCard(TrapCount, _currentDiceAbility.Id, CardDeck.AddCardPos.Random);

            // Rechecks now that the hand is smaller, so activation turns off if fewer than
            // _destroyCard ready cards remain.
            CheckCanActivate();
            NotifyUsageEvent();
        }

        protected override void OnUpgrade()
        {
            // Rebuilding on a level change keeps the cached ability's HP percent in step with
            // CurrentLevel.
            RefreshCurrentDiceAbility();
        }

        protected override void OnDegrade()
        {
            RefreshCurrentDiceAbility();
        }

        private float[] GetCurrentDiceAbilityParams()
        {
            return new [] { GetHpPercent(CurrentLevel) };
        }

        private float GetHpPercent(int level)
        {
            // Scales linearly with level: with _hpPercent 0.1 and _upgradeHpPercent 0.05, level 1
            // gives 0.1 and level 3 gives 0.1 + 2 × 0.05 = 0.2.
            return _hpPercent + ((level - 1) * _upgradeHpPercent);
        }

        public override string NextLevelCompareDesc
        {
            get
            {
                // Builds a throwaway ability at the next level's percent and compares it with the
                // cached current one.
                var hpPercentNextLevel = GetHpPercent(CurrentLevel + 1);
                var diceAbility = CreateCacheDiceAbility(DiceAbilityId, new []{ hpPercentNextLevel });
                return ConstructUpgradeDesc(
                    new[]
                    {
                        false
                    },
                    new object[]
                       {
                           diceAbility.CompareInfo(_currentDiceAbility, BaseAbility.CompareType.Normal)
                       });
            }
        }

        public override string CurrentLevelCompareDesc
        {
            get
            {
                // At level 1 this evaluates level 0, one step below the base, e.g. 0.1 − 0.05 =
                // 0.05.
                var hpPercentPreviousLevel = GetHpPercent(CurrentLevel - 1);
                var diceAbility = CreateCacheDiceAbility(DiceAbilityId, new[] { hpPercentPreviousLevel });
                return ConstructUpgradeDesc(new[] {
                    false
                }, new object[] {
                    _currentDiceAbility.CompareInfo(diceAbility, BaseAbility.CompareType.Normal)
                });
            }
        }

        public override string Description
        {
            get
            {
                // The card count is highlighted; the dice ability's own description is inserted
                // without highlight.
                return ConstructDescHighlight(new[]{true, false}, new object[] {_destroyCard, _currentDiceAbility.Desc});
            }
        }
    }
}
