/*
 * After each point comparison, if no site dice on either side has the configured loader type,
 * discards _cardCount random cards from the enemy's deck, then waits half a second and for the
 * cast animation.
 */
using System;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;
using System.Collections;
using System.Linq;
using RensaNix.SyreTia.Role;
using UnityEngine;

namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    public class Passive68 : BasePassiveAbility
    {
        private DiceLoaderType _loaderType;
        private int _cardCount;


        public override PassiveAbilityType Type => PassiveAbilityType.Passive68;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            // Parameter order is loader type, then card count, each truncated to int.
            _loaderType = (DiceLoaderType)(int)parameters[0];
            _cardCount = (int)parameters[1];
        }

        protected override IEnumerator AfterComparePoint()
        {
            // Concat joins both sides' site dice so one count covers them all.
            int count = Owner.SiteDices.Concat(Owner.Enemy.SiteDices).Count(dice => dice.LoaderType == _loaderType);

            if (count == 0)
            {
                var castAnimation = PlayCastAnimation();
                Enemy.CardDeck.RandomDiscard(_cardCount);
                
                yield return new WaitForSeconds(0.5f);
                yield return castAnimation;
            }
        }

        public override string Description => ConstructDesc(GetLoaderTypeDesc(_loaderType), _cardCount);
    }
}
