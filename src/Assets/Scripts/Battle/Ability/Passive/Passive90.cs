/*
 * While the ability is active in battle, listens to the owner's card deck. On every draw whose
 * type is Ability, it plays the cast animation and effect and adds a persistent flat attack bonus
 * of _attack. The listener is added on activation and removed on deactivation, so the two hooks
 * must stay paired or each draw would be handled more than once.
 */
using UniRx;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using static RensaNix.SyreTia.Battle.CardDeck;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    public class Passive90 : BasePassiveAbility
    {
        private int _attack;
        private PassiveAbilityType _type = PassiveAbilityType.Passive90;
        public override PassiveAbilityType Type => _type;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);

            _attack = (int) parameters[0];
        }

        protected override void OnActivateInBattle()
        {
            Owner.CardDeck.DrawCardListener += DrawCardListener;
        }

        /// <summary>
        /// Other draw types are ignored. Because the modifier is persistent, bonuses stack: three
        /// Ability draws with _attack 2 add 6 attack.
        /// </summary>
        private void DrawCardListener(PresetCardInfo cardInfo, DrawCardType drawCardType)
        {
            if (drawCardType == DrawCardType.Ability)
            {
                PlayCastAnimation();
                CastParseEffect().ToYieldInstruction();
                var attackAttr = Owner.RoleState.GetAttribute(AttributeName.Attack);
                var modifier = new AttributeModifier(_attack, 0, Modifier.Persistent);
                attackAttr.AddModifier(ModifierType.Round, modifier);
            }
        }

        protected override void OnDeactivateInBattle()
        {
            Owner.CardDeck.DrawCardListener -= DrawCardListener;
        }
        public override string Description => ConstructDesc(_attack);
        public override string CompareDesc(BasePassiveAbility other, CompareType type)
        {
            // Expects the other ability to be a Passive90 as well.
            Passive90 otherAbility = (Passive90) other;
            return ConstructDesc(CompareAbsInt(type, _attack, otherAbility._attack));
        }
    }
}
