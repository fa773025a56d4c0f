/*
 * Gives the owner an attack modifier at the end of each turn. It uses one amount while a countdown
 * of rounds is still running and another once the countdown has reached zero. The countdown starts
 * at the configured round count in OnBattleStart, drops by one in OnRoundEnd and stops at zero.
 * The RoundCounter property shows the countdown on the number tip.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    public class Passive76 : BasePassiveAbility
    {
        private int _attackBefore;
        private int _attackAfter;
        private int _round;
        private int _roundCounter;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive76;

        private int RoundCounter
        {
            get => _roundCounter;
            set
            {
                _roundCounter = value;
                UITipsPassiveAbility.SetNumTips(_roundCounter);
            }
        }

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(3);
            _attackBefore = (int) parameters[0];
            _round = (int) parameters[1];
            _attackAfter = (int) parameters[2];
        }

        protected override void OnBattleStart()
        {
            UITipsPassiveAbility.ShowNumTips();
            RoundCounter = _round;
        }

        protected override IEnumerator OnTurnEnd()
        {
            var attackAttr = Owner.RoleState.GetAttribute(AttributeName.Attack);
            // With _round 2, turn ends during the first two rounds use _attackBefore. Once two
            // round ends have passed, the counter is 0 and _attackAfter applies from then on.
            if (RoundCounter > 0)
            {
                var modifier = new AttributeModifier(_attackBefore, 0,
                    Modifier.Persistent);
                attackAttr.AddModifier(ModifierType.Round, modifier);
            }
            else
            {
                var modifier = new AttributeModifier(_attackAfter, 0,
                    Modifier.Persistent);
                attackAttr.AddModifier(ModifierType.Round, modifier);
            }

            // The modifier is applied first, then the effect is awaited in full, and only then the
            // cast animation.
            var castAnimation = PlayCastAnimation();
            yield return CastParseEffect();
            yield return castAnimation;
        }

        protected override IEnumerator OnRoundEnd()
        {
            if (RoundCounter > 0)
            {
                // The guard keeps the counter from going below zero, which keeps the else branch
                // in OnTurnEnd active for the rest of the battle.
                RoundCounter -= 1;
            }

            yield break;
        }

        public override string Description => ConstructDesc(ToAbsInt(_attackBefore), _round, ToAbsInt(_attackAfter));
    }
}
