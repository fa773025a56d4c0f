/*
 * Applies a true effect of a fixed amount to a target only when the enemy has no site dice of the
 * configured loader type. This is the opposite condition to DiceAbility59. Settings are read once,
 * every toss makes the die castable, and the check, effect and animation all run in CastCoroutine.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    public class DiceAbility60 : BaseDiceAbility
    {
        private int _hp;

        private AbilityTarget _target;

        private DiceLoaderType _loaderType;

        public override DiceAbilityType Type => DiceAbilityType.DiceAbility60;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(3);
            _target = (AbilityTarget)parameters[0];
            _loaderType = (DiceLoaderType)parameters[1];
            _hp = (int)parameters[2];
        }

        public override void CheckProbabilityAfterToss()
        {
            IsCastable = true;
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            var count = Owner.Enemy.SiteDices.Count(dice => dice.LoaderType == _loaderType);
            // Any matching enemy site die cancels the cast and only removes the highlight.
            if (count != 0)
            {
                yield return AnimateUnhighlight();
                yield break;
            }

            RoleEntity targetEntity = GetAbilityTarget(_target);
            // The effect is applied before the animation starts. The amount is passed with its
            // sign, while Desc shows only its absolute value.
            targetEntity.TakeTrueEffect(_hp);

            Coroutine animateCast = AnimateCast();

            yield return CastParseEffect();

            yield return animateCast;
        }

        public override string Desc => ConstructDesc(GetLoaderTypeDesc(_loaderType), ToAbsInt(_hp));
    }
}
