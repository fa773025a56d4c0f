/*
 * At every round end, this applies a persistent attack modifier to the owner or the enemy. Its
 * sign alternates over a cycle of _round rounds: positive in the first half and negative in the
 * second. Over a full cycle the changes cancel out, which is why the cycle length is expected to
 * be even.
 */
using System;
using System.Collections;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    public class Passive60 : BasePassiveAbility
    {
        private AbilityTarget _target;
        private int _round;
        private int _attackChange;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive60;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(3);
            _target = (AbilityTarget)(int)parameters[0];
            _round = (int)parameters[1];
            _attackChange = (int)parameters[2];

            // An odd cycle would give halves of unequal length. The error is only logged, and
            // parsing still completes.
            if (_round % 2 != 0)
                Debug.LogError($"Passive {Id} parse Effect, Round({_round}) %2 != 0");
        }

        protected override IEnumerator OnRoundEnd()
        {
            var castAnimation = PlayCastAnimation();
            switch (_target)
            {
                case AbilityTarget.Owner:
                    ChangeAttack(Owner);
                    break;
                case AbilityTarget.Enemy:
                    ChangeAttack(Owner.Enemy);
                    break;
                default:
                    // Any target other than Owner or Enemy throws here, after the cast animation
                    // has already started.
                    throw new ArgumentOutOfRangeException();
            }

            yield return CastParseEffect();

            yield return castAnimation;
        }

        private void ChangeAttack(RoleEntity role)
        {
            var battleManager = GameManagerEntry.GetManager<BattleManager>();
            // With _round 4, a RoundCountUseful % 4 of 0 or 1 falls in the first half and adds
            // _attackChange. A value of 2 or 3 adds -_attackChange instead.
            var forepart = battleManager.RoundCountUseful % _round < _round / 2;
            var attribute = role.RoleState.GetAttribute(AttributeName.Attack);
            var modifier = new AttributeModifier(forepart ? _attackChange : -_attackChange, 0, Modifier.Persistent);
            attribute.AddModifier(ModifierType.Round, modifier);
        }

        public override string Description => ConstructDesc(_round / 2, ToAbsInt(_attackChange));
    }
}
