/*
 * At each round end, if the owner's armor is above a threshold, this deals physical damage to the
 * enemy scaled by that armor. It then applies a true effect to the owner equal to minus the
 * owner's current Hp.
 */
using System.Collections;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.UI;

namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    public class Passive59 : BasePassiveAbility
    {
        private int _armorThreshold;
        private float _damagePercent;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive59;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _armorThreshold = (int)parameters[0];
            _damagePercent = parameters[1];
        }

        protected override IEnumerator OnRoundEnd()
        {
            yield return CheckAndCast();
        }

        private IEnumerator CheckAndCast()
        {
            // Armor is read once here and captured by the damage callback below, so the damage
            // uses the armor as it was at this point.
            var armor = Owner.RoleState.Armor;

            if (armor > _armorThreshold)
            {
                var castAnimation = PlayCastAnimation();

                yield return CastParseEffect(null, () =>
                {
                    // The negative value is the damage amount. Armor 20 with _damagePercent 0.5
                    // gives -10, and the int cast drops any fraction toward zero.
                    var damage = -(int)(armor * _damagePercent);
                    Owner.CastPhysicalEffect(Owner.Enemy, damage);
                });
                Owner.TakeTrueEffect(-Owner.RoleState.Hp, true, UIFormHud.HudEffectType.Normal);

                yield return castAnimation;
            }
        }

        public override string Description => ConstructDesc(_armorThreshold, ToPercent(_damagePercent));
    }
}
