/*
 * Gives a target a one-round attack modifier, but only while the enemy has at least one die of the
 * configured loader type on its site. ParseParameters reads the settings once, and every toss
 * makes the die castable. CastCoroutine then checks the enemy site, adds the modifier and plays
 * the effect alongside the cast animation.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    public class DiceAbility59 : BaseDiceAbility
    {
        private int _attack;

        private AbilityTarget _target;

        private DiceLoaderType _loaderType;

        public override DiceAbilityType Type => DiceAbilityType.DiceAbility59;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            // Reads three values in order: target, loader type and attack amount. The attack float
            // is truncated toward zero, so 2.9 gives 2.
            CheckParameters(3);
            _target = (AbilityTarget)parameters[0];
            _loaderType = (DiceLoaderType)parameters[1];
            _attack = (int)parameters[2];
        }

        public override void CheckProbabilityAfterToss()
        {
            IsCastable = true;
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            // Only whether any matching die exists matters; the count is used for nothing beyond
            // the zero test.
            var count = Owner.Enemy.SiteDices.Count(dice => dice.LoaderType == _loaderType);
            if (count == 0)
            {
                yield return AnimateUnhighlight();
                yield break;
            }

            RoleEntity targetEntity = GetAbilityTarget(_target);
            RoleAttribute attackAttr = targetEntity.RoleState.GetAttribute(AttributeName.Attack);
            // The value is added as a modifier under ModifierType.Round rather than written into
            // the attribute's base value.
            var modifier = new AttributeModifier(_attack, 0, Modifier.CurrentRound);
            attackAttr.AddModifier(ModifierType.Round, modifier);

            // The animation is started first and awaited last, so it plays while the parsed effect
            // runs.
            Coroutine animateCast = AnimateCast();

            yield return CastParseEffect();

            yield return animateCast;
        }

        public override string Desc => ConstructDesc(GetLoaderTypeDesc(_loaderType), ToAbsInt(_attack));
    }
}
