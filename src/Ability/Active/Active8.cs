/*
 * Active ability that applies a level-scaled HP percent to its owner, then makes both sides draw
 * cards and place them on their sites. It can activate only while the owner's HP is not full and
 * neither side has a full hand or a full site. This is rechecked at turn start, on owner HP
 * changes, and on hand or site changes for both roles. Casting locks the ability button and the
 * owner's hand for the whole coroutine. The coroutine plays two effects half a second apart, calls
 * TakeTrueEffectPercent, draws _drawCards for each side, places drawn cards until each site is
 * full, refreshes both UIs and rechecks activation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using DG.Tweening;

using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.UI;

namespace RensaNix.SyreTia.Ability.Active
{
    public class Active8 : BaseActiveAbility
    {
        public override ActiveAbilityType Type
        {
            get { return ActiveAbilityType.Active8; }
        }

        private float _hpPercent;
        private int _drawCards;
        private float _upgradeHpPercent;
        
        private ObservableYieldInstruction<Unit> _castDisposable;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);

            // The parameter order differs from Active7: base percent, draw count (truncated to
            // int), then per-level percent.
            CheckParameters(3);
            _hpPercent = parameters[0];
            _drawCards = (int) parameters[1];
            _upgradeHpPercent = parameters[2];
        }

        protected override void CheckCanActivate(bool forceCheck = false)
        {
            var isMaxHp = Owner.RoleState.IsFullHp();
            // A full hand or site on either side blocks the cast, because the coroutine draws and
            // places cards for both roles.
            _canActivate = CanUse && !isMaxHp && !Enemy.IsFullHandDice() && !Owner.IsFullHandDice() && !Enemy.IsFullSiteCard() && !Owner.IsFullSiteCard();

            NotifyCanActivateEvent();
        }

        protected override void OnBattleStart()
        {
            var hpAttribute = Owner.RoleState.GetAttribute(Role.AttributeName.Hp);
            // Each listener added here has a matching removal in OnBattleEnd. A listener left
            // unmatched would keep rechecking after the battle.
            hpAttribute.AddListener(HandleHpChange, true);
            Owner.HandDicesChangeListener += HandleCardChange;
            Owner.SiteDicesChangeListener += HandleCardChange;
            Enemy.HandDicesChangeListener += HandleCardChange;
            Enemy.SiteDicesChangeListener += HandleCardChange;
        }

        private void HandleHpChange(object sender, Role.AttributeChangeEventArgs e)
        {
            CheckCanActivate();
            NotifyUsageEvent();
        }

        private void HandleCardChange(object sender, int e)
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

            var hpAttribute = Owner.RoleState.GetAttribute(Role.AttributeName.Hp);
            hpAttribute.RemoveListener(HandleHpChange);
            Owner.HandDicesChangeListener -= HandleCardChange;
            Owner.SiteDicesChangeListener -= HandleCardChange;
            Enemy.HandDicesChangeListener -= HandleCardChange;
            Enemy.SiteDicesChangeListener -= HandleCardChange;
        }

        public override void Cast(Role.RoleEntity receiver)
        {
            // Unlike Active7, unlocking runs on completion, so the button and hand stay locked for
            // the full length of the coroutine.
            _castDisposable = CastCoroutine().ToObservable()
                .DoOnSubscribe(OnCastStart)
                .DoOnCompleted(OnCastEnd)
                .DoOnError(Debug.Log)
                .ToYieldInstruction();

            Debug.Log("Active8 Add Task");
            var coroutineTask = GameManagerEntry.GetManager<CoroutineTaskManager>();
            coroutineTask.AddTask(_castDisposable);
        }

        private void OnCastStart()
        {
            Owner.UIForm.UIActiveAbilityButton.LockInteractable = true;
            // Only cards already in hand when the subscription starts are disabled here; cards
            // drawn later are disabled by the draw callbacks in the coroutine.
            foreach (var dice in Owner.HandDices)
            {
                dice.UIHandDice.Interactable = false;
            }
        }

        private void OnCastEnd()
        {
            Owner.UIForm.UIActiveAbilityButton.LockInteractable = false;
            // Re-enables every card in hand at completion, including drawn cards that stayed in
            // hand because the site was full.
            foreach (var dice in Owner.HandDices)
            {
                dice.UIHandDice.Interactable = true;
            }
        }

        protected override IEnumerator CastCoroutine()
        {
            _PoolManager.Spawn("ActiveAbility_7(8)_a", Owner.UIForm.EffectRoot);
            yield return new WaitForSeconds(0.5f);
            _PoolManager.Spawn("ActiveAbility_8_b", Owner.UIForm.EffectRoot);
            yield return new WaitForSeconds(0.5f);
            // The percent comes from the current level, e.g. base 0.1 with 0.05 per level gives
            // 0.15 at level 2.
            Owner.TakeTrueEffectPercent(GetCurrentHpPercent(), true, UIFormHud.HudEffectType.Normal);

            var enemyDrawCards = new List<DiceEntity>();
            var drawCards = new List<DiceEntity>();

            // The owner's draw starts without waiting. The enemy's draw is awaited, then the
            // owner's, so both draws run at the same time. Each drawn card is made
            // non-interactable as it arrives.
            ObservableYieldInstruction<Unit> myDrawDisposable = Owner.ReplenishDices(_drawCards, DrawCardType.Ability, false, drawCards, card =>
            {
                card.UIHandDice.Interactable = false;
            }).ToYieldInstruction();

            yield return Enemy.ReplenishDices(_drawCards, DrawCardType.Ability, false, enemyDrawCards, card =>
            {
                card.UIHandDice.Interactable = false;
            }).ToYieldInstruction();

            yield return myDrawDisposable;

            // The enemy's cards are placed first. Each side stops at the first card that finds its
            // site full, and the remaining cards stay in hand.
            foreach (var card in enemyDrawCards)
            {
                if (Enemy.IsFullSiteCard()) break;

                Enemy.SelectDiceByProgram(card);
            }

            foreach (var card in drawCards)
            {
                if (Owner.IsFullSiteCard()) break;

                Owner.SelectDiceByProgram(card);
            }

            // Same overlap as the draws: both UI updates start before either one is awaited.
            var selfWaitUpdate = Owner.UpdateUIAfterSelectDice();
            yield return Enemy.UpdateUIAfterSelectDice();
            yield return selfWaitUpdate;

            CheckCanActivate();
            NotifyUsageEvent();
        }

        protected override IEnumerator OnTurnStart()
        {
            CheckCanActivate();
            NotifyUsageEvent();

            yield break;
        }

        private float GetCurrentHpPercent()
        {
            return GetHpPercent(CurrentLevel);
        }

        private float GetHpPercent(int level)
        {
            // Same linear scaling as Active7: the base plus (level − 1) steps.
            return _hpPercent + ((level - 1) * _upgradeHpPercent);
        }

        public override string NextLevelCompareDesc
        {
            get
            {
                var hpPercentNextLevel = GetHpPercent(CurrentLevel + 1);
                // Shows the next level's percent against the current one, both passed through
                // ToAbsPercent, with the value highlighted.
                return ConstructUpgradeDesc(new[]
                                            {
                                                true
                                            },
                                            new object[]
                                            {
                                                GetCompareValue(ToAbsPercent(hpPercentNextLevel), ToAbsPercent(GetHpPercent(CurrentLevel)))
                                            });
            }
        }

        public override string CurrentLevelCompareDesc
        {
            get
            {
                var hpPercentPreviousLevel = GetHpPercent(CurrentLevel - 1);
                // At level 1 the "previous" value compared here is one step below the base.
                return ConstructUpgradeDesc(new[]
                                            {
                                                true
                                            },
                                            new object[]
                                            {
                                                GetCompareValue(ToAbsPercent(GetHpPercent(CurrentLevel)), ToAbsPercent(hpPercentPreviousLevel))
                                            });
            }
        }

        public override string Description
        {
            get
            {
                // The description takes the current percent and then the draw count, in that
                // order.
                return ConstructDescription(new object[] {ToAbsPercent(GetHpPercent(CurrentLevel)), _drawCards});
            }
        }
    }
}
