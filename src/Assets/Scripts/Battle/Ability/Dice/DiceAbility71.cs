/*
 * Trades hp for armor. Only when the owner's hp exceeds the absolute value of _hp does it apply
 * the true effect of _hp and grant _armor, then play the cast. Otherwise it just removes the
 * highlight.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    public class DiceAbility71 : BaseDiceAbility
    {
        private int _hp;

        private int _armor;

        public override DiceAbilityType Type { get { return DiceAbilityType.DiceAbility71; } }

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            // parameters[0] is the hp amount and parameters[1] the armor; fractions are dropped.
            _hp = (int)parameters[0];
            _armor = (int)parameters[1];
        }

        public override void CheckProbabilityAfterToss()
        {
            IsCastable = true;
        }

        protected override IEnumerator CastCoroutine(Role.RoleEntity caster, Role.RoleEntity receiver)
        {
            // The comparison is strict and uses the absolute value. With _hp of -3, hp 3 fails the
            // check and hp 4 passes.
            if (Owner.RoleState.Hp > ToAbsInt(_hp))
            {
                // Both state changes happen before the animation, so they apply even if the
                // animation is cut short.
                Owner.TakeTrueEffect(_hp);
                Owner.GainArmor(_armor);

                var anim = AnimateCast();
                yield return CastParseEffect();
                yield return anim;
            }
            else
                yield return AnimateUnhighlight();
        }

        public override string Desc
        {
            get
            {
                return ConstructDesc(ToAbsInt(_hp), ToAbsInt(_armor));
            }
        }
    }

}
