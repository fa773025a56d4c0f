/*
 * When its owner dies, queues copies of a configured monster at the front of the battle's monster
 * list, one copy for every _cardCount cards left in the owner's deck. The tips counter tracks that
 * number live, through a deck change handler registered at battle start and removed at battle end.
 * OnDead stores the count, and OnSwitchMonster later reads it to show a division tips popup while
 * the cast animation plays.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map.GameFramework.Pool;
using RensaNix.SyreTia.UI;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    public class Passive72 : BasePassiveAbility
    {
        private int _cardCount;
        private int _monsterId;
        /// <summary>
        /// Set in OnDead and read by OnSwitchMonster, so the popup shows the count fixed at the
        /// moment of death rather than a live value.
        /// </summary>
        private int _divisionCount;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive72;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _cardCount = (int) parameters[0];
            _monsterId = (int) parameters[1];
        }

        protected override void OnBattleStart()
        {
            UITipsPassiveAbility.ShowNumTips(true);
            Owner.CardDeck.AddDeckChangeHandler(HandleDeckChange);
            RefreshTips();
        }

        private void HandleDeckChange(int last, int current)
        {
            RefreshTips();
        }

        protected override void OnBattleEnd()
        {
            Owner.CardDeck.RemoveDeckChangeHandler(HandleDeckChange);
        }

        private void RefreshTips()
        {
            var res = GetDivisionTimes();
            UITipsPassiveAbility.SetNumTips(res);
        }

        protected override IEnumerator OnDead()
        {
            _divisionCount = GetDivisionTimes();
            // A deck with fewer than _cardCount cards yields zero, and then no monsters are
            // queued.
            if (_divisionCount == 0) yield break;
            var battleManager = GameManagerEntry.GetManager<BattleManager>();
            // InsertRange at index 0 puts the copies ahead of any monsters already waiting. A
            // count of 2 inserts _monsterId twice.
            battleManager.BattleMonsters.InsertRange(0, Enumerable.Repeat(_monsterId, _divisionCount));
        }

        public override IEnumerator OnSwitchMonster()
        {
            var castAnimation = PlayCastAnimation();
            var poolManager = GameManagerEntry.GetManager<PoolManager>();
            var uiDivision = poolManager.Spawn("DivisionTips", Owner.UIHud.transform);
            uiDivision.GetComponentInChildren<UIDivisionTips>().SetDivisionNum(_divisionCount);

            // The popup is held for one second before the cast animation is awaited.
            yield return new WaitForSeconds(1);
            yield return castAnimation;
        }

        private int GetDivisionTimes()
        {
            // Uses integer division. For example, 11 cards with _cardCount 4 gives 2.
            return Owner.CardDeck.Count() / _cardCount;
        }

        public override string Description => ConstructDesc(_cardCount, GetDivisionTimes());
    }
}
