/*
 * Round-end passive: if the owner's armor is above a threshold, a percentage-based true effect is
 * applied to the owner itself. The percent is read as given, and the description shows it as an
 * absolute value.
 */
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.UI;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    public class Passive97 : BasePassiveAbility
    {
        private int _armorThreshold;

        private float _hpPercent;

        public override PassiveAbilityType Type { get; } = PassiveAbilityType.Passive97;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);

            CheckParameters(2);
            _armorThreshold = (int)parameters[0];
            _hpPercent = parameters[1];
        }

        protected override System.Collections.IEnumerator OnRoundEnd()
        {
            // Strict check: armor equal to the threshold does not trigger it.
            if (Owner.RoleState.Armor > _armorThreshold)
            {
                var castAnimation = PlayCastAnimation();
                // The effect is applied right away, before the parse effect is awaited. The visual
                // follows a change that has already happened.
                Owner.TakeTrueEffectPercent(_hpPercent, true, UIFormHud.HudEffectType.Normal);
                
                yield return CastParseEffect();

                yield return castAnimation;
            }
        }

        public override string Description => ConstructDesc(_armorThreshold, ToAbsPercent(_hpPercent));
    }
}
