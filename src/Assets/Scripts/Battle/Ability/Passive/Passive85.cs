/*
 * At the end of each round, reads the owner's armor and picks at most one of two bands, checking
 * the second threshold first. Above the second threshold, armor is cut to 1 and the enemy takes a
 * physical effect of _secondHp. Otherwise, above the first threshold, the owner takes a true
 * effect of _firstHp.
 */
using System;
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Effects;
using RensaNix.SyreTia.Ability.Passive;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    public class Passive85 : BasePassiveAbility
    {
        /// <summary>
        /// Set by ParseParameters from four config values; the int cast truncates any fraction
        /// toward zero.
        /// </summary>
        private int _firstThreshold;
        private int _firstHp;
        private int _secondThreshold;
        private int _secondHp;

        private PassiveAbilityType _type = PassiveAbilityType.Passive85;
        public override PassiveAbilityType Type => _type;


        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(4);

            _firstThreshold = (int) parameters[0];
            _firstHp = (int) parameters[1];
            _secondThreshold = (int) parameters[2];
            _secondHp = (int) parameters[3];
        }

        protected override IEnumerator OnRoundEnd()
        {
            int armor = Owner.RoleState.Armor;
            // Comparisons are strict: with thresholds 5 and 10, armor 12 takes this branch, 7
            // takes the next one, and 5 does nothing.
            if (armor > _secondThreshold)
            {
                var castAnimation = PlayCastAnimation();
                // Adding 1 - armor leaves exactly 1 armor; for example, 12 armor gains -11.
                Owner.GainArmor(-armor + 1);
                yield return CastParseEffect(GetEffectTarget(EffectTarget.Enemy, null),
                    () => { Owner.CastPhysicalEffect(Owner.Enemy, _secondHp); });
                yield return castAnimation;
            }
            else if (armor > _firstThreshold)
            {
                var castAnimation = PlayCastAnimation();
                yield return CastParseEffect(GetEffectTarget(EffectTarget.Owner, null),
                    () => { Owner.TakeTrueEffect(_firstHp); });
                yield return castAnimation;
            }
        }

        public override string Description => ConstructDesc(
            _firstThreshold, ToAbsInt(_firstHp),
            _secondThreshold, ToAbsInt(_secondHp));
    }
}
