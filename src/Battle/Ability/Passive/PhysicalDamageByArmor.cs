/*
 * Round-end passive that, while the owner has any armor, casts a physical effect on the enemy
 * sized by that armor.
 */
using UniRx;
using System.Collections;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;

namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    public class PhysicalDamageByArmor : BasePassiveAbility
    {
        public override PassiveAbilityType Type { get; } = PassiveAbilityType.PhysicalDamageByArmor;

        protected override IEnumerator OnRoundEnd()
        {
            if (Owner.RoleState.Armor > 0)
            {
                Coroutine castAnimation = PlayCastAnimation();

                yield return CastParseEffect(null, () =>
                {
                    // The armor is read inside the callback, so the value used is the one at the
                    // moment the effect lands. It is negated, so 7 armor passes -7.
                    Owner.CastPhysicalEffect(Owner.Enemy, -Owner.RoleState.Armor);
                }).ToYieldInstruction();

                yield return castAnimation;
            }
        }
    }
}
