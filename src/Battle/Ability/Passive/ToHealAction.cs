/*
 * Passive ability that adds a battle action while active. The action raises the max point of every
 * die in the owner's hand, then plays a defense animation during which the owner takes a true
 * effect equal to its attack. The action is registered on activation and removed on deactivation.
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
    public class ToHealAction : BasePassiveAbility
    {
        private int _point;

        public override PassiveAbilityType Type { get; } = PassiveAbilityType.ToHealAction;
        
        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);

            CheckParameters(1);
            _point = (int)parameters[0];
        }

        protected override void OnActivate()
        {
            _roleState.BattleAction.Add(HealAction);
        }

        protected override void OnActivateInBattle()
        {
            PlayPersistAnimation();
        }

        protected override void OnDeactivate()
        {
            _roleState.BattleAction.Remove(HealAction);
        }

        protected override void OnDeactivateInBattle()
        {
            PlayIdleAnimation();
        }

        public IEnumerator HealAction(RoleEntity self, RoleEntity enemy)
        {
            // Only the last die's effect is kept. With an empty hand it stays default, and
            // yielding that value lets the coroutine continue.
            ObservableYieldInstruction<UniRx.Unit> parseEffect = default;
            foreach (DiceEntity handDice in self.HandDices)
            {
                // Each loop pass captures its own handDice, so each callback raises the max of the
                // die it was created for. Each effect plays at that die's effect root.
                parseEffect = CastParseEffect(handDice.GetEffectRoot(), () =>
                {
                    handDice.MaxPoint += _point;
                }).ToYieldInstruction();
            }

            // Only the effect started last is awaited. Earlier dice may still be animating when
            // the defense animation begins.
            yield return parseEffect;

            yield return self.PlayAnimation("Defense", () =>
            {
                // The amount is Attack as read when the animation callback fires, not the value of
                // _point.
                self.TakeTrueEffect(self.RoleState.Attack);
            });
        }

        public override string Description => ConstructDesc(ToAbsInt(_point));

        public override string CompareDesc(BasePassiveAbility other, BaseAbility.CompareType type)
        {
            ToHealAction otherDice = other as ToHealAction;

            return ConstructDesc(CompareAbsInt(type, _point, otherDice._point));
        }
    }
}
