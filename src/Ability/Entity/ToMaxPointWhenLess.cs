/*
 * When the caster's total point is below a threshold, this dice ability forces this die's base
 * point to its maximum. It is always marked castable after a toss, so the threshold check happens
 * inside the cast coroutine. Below the threshold, the cast animation runs alongside the parsed
 * effect, whose callback sets the point and refreshes the site UI. At or above it, the die is only
 * unhighlighted.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;
using RensaNix.SyreTia.Ability.Passive;

namespace RensaNix.SyreTia.Ability.Entity
{
    /// <summary>
    /// 当点数过小时
    /// 打出点数强制为最大
    /// </summary>
    public class ToMaxPointWhenLess : BaseDiceAbility
    {
        /// <summary>
        /// Compared against caster.TotalPoint. It is parsed by truncation, so 9.7 becomes 9.
        /// </summary>
        private int _totalPointThreshold;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DiceAbilityType _type = DiceAbilityType.ToMaxPointWhenLess;

        public override DiceAbilityType Type { get { return _type; } }
        
        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _totalPointThreshold = (int)parameters[0];
        }

        public override void CheckProbabilityAfterToss()
        {
            IsCastable = true;
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            // 若大于等于阈值，不发动
            if (caster.TotalPoint >= _totalPointThreshold)
            {
                // With a threshold of 10, a total of 10 or more ends here, while a total of 7 goes
                // on to the cast.
                yield return AnimateUnhighlight();
                yield break;
            }

            // Started before the effect so the animation and the point change overlap. It is
            // awaited only after the effect completes.
            Coroutine animateCast = AnimateCast();
            yield return CastParseEffect(null, () =>
            {
                _diceEntity.SetBasePoint(_diceEntity.MaxPoint, true);
                caster.UIForm.UpdateSiteUI();
            }).ToYieldInstruction();
            yield return animateCast;
        }

        public override string Desc
        {
            get { return ConstructDesc(_totalPointThreshold); }
        }

        public override string CompareInfo<T>(T other, CompareType type)
        {
            var target = other as ToMaxPointWhenLess;
            return ConstructDesc(CompareInt(type, _totalPointThreshold, target._totalPointThreshold));
        }
    }
}
