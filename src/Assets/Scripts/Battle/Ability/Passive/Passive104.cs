/*
 * Makes the enemy replenish dice each time it draws a card of loader type Fourth. HandleDrawCard
 * is attached to the enemy deck's DrawCardListener while the ability is active in battle and
 * detached on deactivation. Each matching draw plays the cast animation, starts the parse effect,
 * and calls Enemy.ReplenishDices with the configured count under DrawCardType.Ability.
 */
using UniRx;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using static RensaNix.SyreTia.Battle.CardDeck;
using RensaNix.SyreTia.Dice;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    /// <summary>
    /// 被動能力１０４：　自２P第４次抽到秘法的　時　補１個骰子
    /// </summary>
    public class Passive104 : BasePassiveAbility
    {
        /// <summary>
        /// Number of dice passed to ReplenishDices each time. The first parameter is truncated to
        /// an int.
        /// </summary>
        private int _cardCount;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive104;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);

            CheckParameters(1);

            _cardCount = (int) parameters[0];
        }

        protected override void OnActivateInBattle()
        {
            Enemy.CardDeck.DrawCardListener += HandleDrawCard;
        }

        private void HandleDrawCard(PresetCardInfo cardInfo, DrawCardType drawCardType)
        {
            if (cardInfo.CardType.LoaderType == DiceLoaderType.Fourth)
            {
                PlayCastAnimation();
                CastParseEffect().ToYieldInstruction();

                // Each qualifying draw replenishes dice again, so three Fourth draws with a count
                // of 1 request three dice in total.
                Enemy.ReplenishDices(_cardCount, DrawCardType.Ability).ToYieldInstruction();
            }
        }

        protected override void OnDeactivateInBattle()
        {
            Enemy.CardDeck.DrawCardListener -= HandleDrawCard;
        }

        public override string Description => ConstructDesc(ToAbsInt(_cardCount));

        public override string CompareDesc(BasePassiveAbility other, BaseAbility.CompareType type)
        {
            var ability = other as Passive104;

            return ConstructDesc(CompareAbsInt(type, _cardCount, ability._cardCount));
        }
    }
}
