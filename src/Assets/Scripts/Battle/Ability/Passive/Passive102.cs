/*
 * Deals extra physical damage to the enemy each time the enemy draws a card of loader type Fourth.
 * OnActivateInBattle subscribes HandleDrawCard to the enemy deck's DrawCardListener, and
 * OnDeactivateInBattle unsubscribes it. Every matching draw plays the cast animation and queues a
 * parse effect with CoroutineTaskManager. The callback of that effect applies damage based on the
 * owner's attack.
 */
using System;
using UniRx;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using static RensaNix.SyreTia.Battle.CardDeck;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    /// <summary>
    /// 被動能力102：　抽到　X（秘法）　時　下次攻擊用（ X.２）攻
    /// </summary>
    public class Passive102 : BasePassiveAbility
    {
        /// <summary>
        /// Multiplier on the owner's Attack used to size the damage.
        /// </summary>
        private float _atkPercent;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive102;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);

            CheckParameters(1);

            _atkPercent = parameters[0];
        }

        protected override void OnActivateInBattle()
        {
            Enemy.CardDeck.DrawCardListener += HandleDrawCard;
        }

        private void HandleDrawCard(PresetCardInfo cardInfo, DrawCardType drawCardType)
        {
            // Only the loader type of the drawn card is checked. The draw type is not used.
            if (cardInfo.CardType.LoaderType == DiceLoaderType.Fourth)
            {
                PlayCastAnimation();

                var task = CastParseEffect(null,
                        () => { Owner.CastPhysicalEffect(Owner.Enemy, (int) (-Owner.RoleState.Attack * _atkPercent)); })
                    .ToYieldInstruction();
                var manager = GameManagerEntry.GetManager<CoroutineTaskManager>();
                // The effect is queued with the manager instead of being yielded here, because the
                // event handler cannot wait on it.
                manager.AddTask(task);
            }
        }

        protected override void OnDeactivateInBattle()
        {
            // This must remove the same handler that was added, or it stays attached after the
            // ability is deactivated.
            Enemy.CardDeck.DrawCardListener -= HandleDrawCard;
        }

        public override string Description => ConstructDesc(ToAbsPercent(_atkPercent));

        public override string CompareDesc(BasePassiveAbility other, BaseAbility.CompareType type)
        {
            var ability = other as Passive102;

            return ConstructDesc(CompareAbsPercent(type, _atkPercent, ability._atkPercent));
        }
    }
}
