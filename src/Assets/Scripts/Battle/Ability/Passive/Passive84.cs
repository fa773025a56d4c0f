/*
 * At the end of every round, with no condition, gives the owner a fixed amount of armor and plays
 * the cast effect and animation.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    public class Passive84 : BasePassiveAbility
    {
        private int _armor;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive84;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _armor = (int) parameters[0];
        }

        protected override IEnumerator OnRoundEnd()
        {
            var castAnimation = PlayCastAnimation();
            // Armor is granted right after the animation starts and before the effect is awaited.
            Owner.GainArmor(_armor);
            yield return CastParseEffect();
            yield return castAnimation;
        }

        public override string Description => ConstructDesc(ToAbsInt(_armor));
    }
}
