/*
 * After points are compared, if the owner's compare point is positive, changes the chosen target's
 * attack directly through ModifyAttack instead of adding a round modifier. It then plays the cast
 * effect and animation.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    public class Passive79 : BasePassiveAbility
    {
        private int _attack;
        private AbilityTarget _target;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive79;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _target = (AbilityTarget) parameters[0];
            _attack = (int) parameters[1];
        }

        protected override IEnumerator AfterComparePoint()
        {
            // A zero or negative compare point skips the whole step, including the animation.
            if (Owner.GetComparePoint() > 0)
            {
                var targetEntity = GetAbilityTarget(_target);
                // _attack is passed with its sign, while the description shows only its absolute
                // value.
                targetEntity.ModifyAttack(_attack);
                var castAnimation = PlayCastAnimation();
                yield return CastParseEffect();
                yield return castAnimation;
            }
        }

        public override string Description => ConstructDesc(ToAbsInt(_attack));
    }
}
