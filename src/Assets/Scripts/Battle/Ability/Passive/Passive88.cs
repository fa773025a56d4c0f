/*
 * At the end of every turn, adds a percentage attack modifier to the owner that lasts for the
 * current round, using the odd-round or even-round percentage from the config.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    public class Passive88 : BasePassiveAbility
    {
        private float _oddAttackPercent;
        private float _evenAttackPercent;
        private PassiveAbilityType _type = PassiveAbilityType.Passive88;
        public override PassiveAbilityType Type => _type;
        
        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);

            _oddAttackPercent = parameters[0];
            _evenAttackPercent = parameters[1];
        }

        protected override IEnumerator OnTurnEnd()
        {
            float attackPercent = 0;
            // The first parameter applies on odd rounds and the second on even rounds; the initial
            // zero is always overwritten.
            attackPercent = IsOddRound() ? _oddAttackPercent : _evenAttackPercent;
            
            var attackAttr = Owner.RoleState.GetAttribute(AttributeName.Attack);
            // The flat part is zero, so only the percentage changes attack.
            var modifier = new AttributeModifier(0, attackPercent, Modifier.CurrentRound);
            attackAttr.AddModifier(ModifierType.Round, modifier);
            yield return PlayCastAnimation();
        }

        /// <summary>
        /// Both descriptions show the percentages as absolute values through ToAbsPercent.
        /// </summary>
        protected override string RuntimeDesc => ConstructSpecialDesc(GetOddEventDesc(),ToAbsPercent(_oddAttackPercent), ToAbsPercent(_evenAttackPercent));
        public override string Description => ConstructDesc(ToAbsPercent(_oddAttackPercent), ToAbsPercent(_evenAttackPercent));
    }
}
