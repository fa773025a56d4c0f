/*
 * Ties two physical effects on the enemy to the owner's attack. At round end one fires only when
 * the owner's attack is exactly zero, and on death another is scaled by the attack the owner has
 * at that moment.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    public class Passive80 : BasePassiveAbility
    {
        private int _hp;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive80;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _hp = (int) parameters[0];
        }

        protected override IEnumerator OnRoundEnd()
        {
            // Any non-zero attack, positive or negative, skips the effect entirely.
            if (Owner.RoleState.Attack != 0) yield break;
            var castAnimation = PlayCastAnimation();
            // The physical effect on the enemy is applied from the CastParseEffect callback, using
            // the fixed _hp amount.
            yield return CastParseEffect(null, () => { Owner.CastPhysicalEffect(Owner.Enemy, _hp); });
            yield return castAnimation;
        }

        protected override IEnumerator OnDead()
        {
            var castAnimation = PlayCastAnimation();
            // The attack is negated: an owner attack of 5 passes -5 to the effect.
            yield return CastParseEffect(null, () => { Owner.CastPhysicalEffect(Owner.Enemy, -Owner.RoleState.Attack); });
            yield return castAnimation;
        }

        public override string Description => ConstructDesc(ToAbsInt(_hp));
    }
}
