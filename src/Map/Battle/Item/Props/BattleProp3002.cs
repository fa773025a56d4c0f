/*
 * Fires a projectile from the item's UI to the enemy and, after it lands, applies a physical
 * effect to the enemy based on the owner's Attack.
 */
using System.Collections;
using RensaNix.SyreTia.Ability.Effects;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.UI;
using UnityEngine;

namespace RensaNix.SyreTia.Map.Battle.Item.Props
{
    /// <summary>
    /// 攻防转化
    /// </summary>
    public class BattleProp3002 : BaseProp
    {
        public override int Id => 3002;

        protected override IEnumerator UseCoroutine()
        {
            yield return CastEffect(EffectMode.Projectile, new[] { EffectTarget.Caster, EffectTarget.Enemy },
                new[] { "DiceAbility_1_b", "DiceAbility_1_c" },
                new[] { 0.4f, 0f }, null);
            // Attack is read only after the 0.4 s flight, so changes made during the flight are
            // included. The value is passed negated.
            Owner.CastPhysicalEffect(Enemy, -Owner.RoleState.Attack);
        }
    }
}
