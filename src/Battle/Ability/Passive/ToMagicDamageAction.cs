/*
 * Passive ability that switches the owner's dice battle attacks to magic damage while active. Its
 * in-battle hooks toggle between the persist and idle animations.
 */
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;

namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    public class ToMagicDamageAction : BasePassiveAbility
    {
        public override PassiveAbilityType Type { get; } = PassiveAbilityType.ToMagicDamageAction;

        protected override void OnActivate()
        {
            _roleState.DiceBattleAttackType = DamageType.Magic;
        }

        protected override void OnDeactivate()
        {
            // Deactivation always sets Physical. It does not restore whatever type was set before
            // activation.
            _roleState.DiceBattleAttackType = DamageType.Physical;
        }

        protected override void OnActivateInBattle()
        {
            PlayPersistAnimation();
        }

        protected override void OnDeactivateInBattle()
        {
            PlayIdleAnimation();
        }
    }
}
