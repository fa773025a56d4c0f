/*
 * At round end, if the owner's compare point is negative, plays the cast animation and a parsed
 * effect. The effect's callback passes a fixed value from ParseParameters to the owner's
 * TakeTrueEffect. The value is truncated to an integer, so 5.7 passes 5.
 */
using System;
using System.Collections;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace RensaNix.SyreTia.Ability.Passive
{
    /// <summary>
    /// 遭受非重伤攻击时恢复指定量
    /// </summary>
    public class HealAfterBeenAttack : BasePassiveAbility
    {
        public override PassiveAbilityType Type => _type;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly PassiveAbilityType _type = PassiveAbilityType.HealAfterBeenAttack;

        private int _constValue;

        public HealAfterBeenAttack()
        {
        }

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _constValue = (int)parameters[0];
        }

        protected override IEnumerator OnRoundEnd()
        {
            if (Owner.GetComparePoint() < 0)
            {
                Coroutine castAnimation = PlayCastAnimation();
                // CastParseEffect runs the callback. The null first argument sits where
                // DestroyHandBeenAttack passes a die's effect root.
                yield return CastParseEffect(null, () => Owner.TakeTrueEffect(_constValue));
                
                yield return castAnimation;
            }
        }

        /// <summary>
        /// The description shows the absolute value, so a negative setting reads the same as its
        /// positive counterpart.
        /// </summary>
        public override string Description => ConstructDesc(ToAbsInt(_constValue));

        public override string CompareDesc(BasePassiveAbility other, BaseAbility.CompareType type)
        {
            var castedOther = (HealAfterBeenAttack) other;
            return ConstructDesc(
                CompareAbsInt(type, _constValue, castedOther._constValue));
        }
    }
}
