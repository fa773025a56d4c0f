/*
 * Gathers energy after each point comparison: one point for every site dice on either side whose
 * point is above _point. The running total is shown in the tips counter. When the total reaches
 * _energyThreshold, it discards random cards from the chosen side's deck, _cardCount for each full
 * threshold reached, and the leftover energy carries forward.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Role;
using UniRx;


namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    public class Passive65 : BasePassiveAbility
    {
        private AbilityTarget _abilityTarget;
        private int _point;
        private int _energyThreshold;
        private int _cardCount;

        private int _energyCounter;

        /// <summary>
        /// The setter copies every change into the tips counter, so all writes should go through
        /// this property.
        /// </summary>
        private int EnergyCounter
        {
            set
            {
                _energyCounter = value;
                UITipsPassiveAbility.SetNumTips(_energyCounter);
            }
            get { return _energyCounter; }
        }
        
        public override PassiveAbilityType Type => PassiveAbilityType.Passive65;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(4);
            // Parameter order is target, point, energy threshold, then card count.
            _abilityTarget = (AbilityTarget) (int) parameters[0];
            _point = (int) parameters[1];
            _energyThreshold = (int) parameters[2];
            _cardCount = (int) parameters[3];
        }

        protected override void OnBattleStart()
        {
            EnergyCounter = 0;
            UITipsPassiveAbility.ShowNumTips(true);
        }

        protected override IEnumerator AfterComparePoint()
        {
            // The comparison is strict, so a dice equal to _point gives no energy.
            int count = Owner.SiteDices.Count(dice => dice.Point > _point);
            
            
            count += Owner.Enemy.SiteDices.Count(dice => dice.Point > _point);
            EnergyCounter += count;
             
            if (EnergyCounter >= _energyThreshold)
            {
                var castAnimation = PlayCastAnimation();
                var yieldInstruction = CastParseEffect().ToYieldInstruction();
                // With a threshold of 3 and 7 energy, multiple is 2, so 2 × _cardCount cards are
                // discarded and 1 energy carries over.
                var multiple = EnergyCounter / _energyThreshold;
                EnergyCounter %= _energyThreshold;

                // AbilityTarget.Own picks the owner and any other value picks the enemy.
                var target = _abilityTarget == AbilityTarget.Own ? Owner : Owner.Enemy;
                target.CardDeck.RandomDiscard(_cardCount * multiple);

                // Waits half a second, then waits for the effect and the animation.
                yield return new WaitForSeconds(0.5f);
                yield return yieldInstruction;
                yield return castAnimation;
            }
        }

        public override string Description => ConstructDesc(_point, _energyThreshold, ToAbsInt(_cardCount));
    }
}
