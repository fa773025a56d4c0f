/*
 * Adds a modifier for the current round to the player's PhysicalDamage attribute and plays a rune
 * effect on the player.
 */
using System.Collections;
using RensaNix.SyreTia.Ability.Effects;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Role;
using UnityEngine;

namespace RensaNix.SyreTia.Map.Battle.Item.Props
{
    /// <summary>
    /// 提高物理伤害倍率
    /// </summary>
    public class BattleProp3001 : BaseProp
    {
        private float _attackPercent;

        public override int Id => 3001;

        public override void ParseParameters()
        {
            CheckParameters(1);
            // This value goes in as the modifier's second constructor argument; the first argument
            // is 0.
            _attackPercent = Parameters[0];
        }

        protected override IEnumerator UseCoroutine()
        {
            RoleAttribute damageAttr = BattleManager.PlayerEntity.RoleState.GetAttribute(AttributeName.PhysicalDamage);
            AttributeModifier modifier = new AttributeModifier(0, _attackPercent, Modifier.CurrentRound);
            // The modifier is tagged CurrentRound and filed under ModifierType.Round. The effect
            // is then played at the owner with a zero-second wait.
            damageAttr.AddModifier(ModifierType.Round, modifier);
            yield return CastEffect(EffectMode.CastEffect, new[] { EffectTarget.Owner }, new[] { "Rune_3001_c" },
                new[] { 0f }, null);
        }
    }
}
