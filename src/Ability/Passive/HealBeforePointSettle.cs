/*
 * Right after the point comparison, if the owner's compare point is positive, plays the cast
 * animation and passes a fixed value to the owner's TakeTrueEffect through the parsed effect. For
 * evaluation, it sets Evaluation.SelfHp to that value on a win and to 0 on a loss.
 */
using System;
using System.Collections;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace RensaNix.SyreTia.Ability.Passive
{
    /// <summary>
    /// 分配点数胜利后恢复指定量
    /// </summary>
    public class HealBeforePointSettle : BasePassiveAbility
    {
        public override PassiveAbilityType Type => _type;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly PassiveAbilityType _type = PassiveAbilityType.HealBeforePointSettle;

        private int _constValue;

        public HealBeforePointSettle()
        {
        }

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _constValue = (int)parameters[0];
        }

        protected override IEnumerator AfterComparePoint()
        {
            // A compare point of 0 does not trigger; only 1 or more does.
            if (Owner.GetComparePoint() > 0)
            {
                Coroutine castAnimation = PlayCastAnimation();
                yield return CastParseEffect(null, () => Owner.TakeTrueEffect(_constValue));
                
                yield return castAnimation;
            }
        }

        /// <summary>
        /// The evaluation mirrors the runtime check: the full constant on a win, nothing on a loss.
        /// </summary>
        protected override void OnEvaluateWin() => Evaluation.SelfHp = _constValue;

        protected override void OnEvaluateFail() => Evaluation.SelfHp = 0;

        public override string Description => ConstructDesc(ToAbsInt(_constValue));

        public override string CompareDesc(BasePassiveAbility other, BaseAbility.CompareType type)
        {
            var castedOther = (HealBeforePointSettle) other;
            return ConstructDesc(
                CompareAbsInt(type, _constValue, castedOther._constValue));
        }
    }
}
