/*
 * Passive ability that, while active, registers an extra battle action on the role state and
 * removes it again on deactivation. The action plays a defense animation. Inside it, the owner
 * takes a percent-based true effect and then gains armor equal to its current attack.
 */
using UniRx;
using System.Collections;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.UI;

namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    public class ToGainArmorAction : BasePassiveAbility
    {
        private float _hpPercent;

        public override PassiveAbilityType Type { get; } = PassiveAbilityType.ToGainArmorAction;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);

            CheckParameters(1);
            _hpPercent = parameters[0];
        }

        /// <summary>
        /// Registers the same method on the same instance that OnDeactivate removes. Calls to
        /// activate and deactivate must come in pairs for the action to be added once and then
        /// cleared.
        /// </summary>
        protected override void OnActivate()
        {
            _roleState.BattleAction.Add(GainArmorAction);
        }

        protected override void OnActivateInBattle()
        {
            // The in-battle hooks only switch between the persist and idle animations.
            // Registration itself happens in OnActivate and OnDeactivate.
            PlayPersistAnimation();
        }

        protected override void OnDeactivate()
        {
            _roleState.BattleAction.Remove(GainArmorAction);
        }

        protected override void OnDeactivateInBattle()
        {
            PlayIdleAnimation();
        }

        public IEnumerator GainArmorAction(RoleEntity self, RoleEntity enemy)
        {
            // Both changes run in the animation callback. The percent effect comes first and the
            // armor gain second. The armor added is Attack as read at that moment.
            yield return self.PlayAnimation("Defense", () =>
            {
                self.TakeTrueEffectPercent(_hpPercent, true, UIFormHud.HudEffectType.Normal);
                self.GainArmor(self.RoleState.Attack);
            });
        }

        public override string Description => ConstructDesc(ToAbsPercent(_hpPercent));

        public override string CompareDesc(BasePassiveAbility other, BaseAbility.CompareType type)
        {
            ToGainArmorAction otherDice = (ToGainArmorAction)other;

            return ConstructDesc(CompareAbsPercent(type, _hpPercent, otherDice._hpPercent));
        }
    }
}
