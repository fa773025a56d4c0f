/*
 * Raises the owner's Attack by a fixed amount for each Fourth-type preset card in the enemy deck.
 * OnActivateInBattle registers DeckChangeListener on the enemy deck. On each deck change, the
 * listener makes sure one Round modifier on Attack exists, then sets that modifier to card count ×
 * amount. OnDeactivateInBattle unregisters the listener and removes the modifier.
 */
using System;
using UniRx;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    /// <summary>
    /// 被動能力１０３：　場上有 X（秘法） 時　ｘ個数字加攻
    /// </summary>
    public class Passive103 : BasePassiveAbility
    {
        /// <summary>
        /// Attack added for each counted card. The first parameter is truncated to an int.
        /// </summary>
        private int _attack;

        /// <summary>
        /// One modifier object is reused across deck changes, and only its value is updated.
        /// </summary>
        private AttributeModifier _atkModifier;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive103;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);

            CheckParameters(1);

            _attack = (int) parameters[0];
        }

        protected override void OnActivateInBattle()
        {
            Enemy.CardDeck.AddDeckChangeHandler(DeckChangeListener, true);
        }

        private void DeckChangeListener(int last, int current)
        {
            var roleAttribute = Owner.RoleState.GetAttribute(AttributeName.Attack);
            var cardCount     = Enemy.CardDeck.CardLoaderStats[DiceLoaderType.Fourth].PresetCards.Count;
            // A new zero-valued modifier is created when none exists yet or when the attribute no
            // longer holds the old one, so there is always one in place before its value is set.
            if (!(_atkModifier != null && roleAttribute.ContainModifier(ModifierType.Round, _atkModifier)))
            {
                _atkModifier = new AttributeModifier(0, 0, Modifier.Persistent);
                roleAttribute.AddModifier(ModifierType.Round, _atkModifier);
            }

            // The value is recomputed from the full current count, not from the last-to-current
            // difference. For 3 cards and an amount of 5 the target is 15. The animation plays
            // only when the value actually changes.
            if (_atkModifier.Value != cardCount * _attack)
            {
                _atkModifier.SetValue(cardCount * _attack);

                PlayCastAnimation();
                CastParseEffect().ToYieldInstruction();
            }
        }

        protected override void OnDeactivateInBattle()
        {
            Owner.Enemy.CardDeck.RemoveDeckChangeHandler(DeckChangeListener);

            var roleAttribute = Owner.RoleState.GetAttribute(AttributeName.Attack);
            // The modifier is removed only if the attribute still holds it. The field is cleared
            // so the next activation starts fresh.
            if (_atkModifier != null && roleAttribute.ContainModifier(ModifierType.Round, _atkModifier))
            {
                roleAttribute.RemoveModifier(ModifierType.Round, _atkModifier);
                _atkModifier = null;
            }
        }

        public override string Description => ConstructDesc(ToAbsInt(_attack));

        public override string CompareDesc(BasePassiveAbility other, BaseAbility.CompareType type)
        {
            var ability = other as Passive103;

            return ConstructDesc(CompareAbsInt(type, _attack, ability._attack));
        }
    }
}
