/*
 * Fires a projectile from the item's UI to the enemy and, after impact, applies a physical effect
 * to the enemy based on the owner's Armor.
 */
using System.Collections;
using RensaNix.SyreTia.Ability.Effects;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.UI;

namespace RensaNix.SyreTia.Map.Battle.Item.Props
{
    /// <summary>
    /// 护盾反击
    /// </summary>
    public class BattleProp3003 : BaseProp
    {
        public override int Id => 3003;

        protected override IEnumerator UseCoroutine()
        {
            yield return CastEffect(EffectMode.Projectile, new[] { EffectTarget.Caster, EffectTarget.Enemy },
                new[] { "DiceAbility_42_b", "DiceAbility_42_c" },
                new[] { 0.4f, 0f }, null);
            // Armor is read after the projectile lands, and its negated value is passed, in the
            // same way as the Attack-based prop.
            Owner.CastPhysicalEffect(Enemy, -Owner.RoleState.Armor);
        }
    }
}
