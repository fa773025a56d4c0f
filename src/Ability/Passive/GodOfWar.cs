/*
 * Right after the point comparison, if the owner's compare point is strictly greater than a preset
 * difference, draws one die for the owner while the cast animation and parsed effect play. The
 * threshold comes from ParseParameters as a truncated integer. With a threshold of 3, a compare
 * point of 4 triggers and 3 does not.
 */
using System;
using System.Collections;
using System.Diagnostics;
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Role;
using Debug=UnityEngine.Debug;

namespace RensaNix.SyreTia.Ability.Passive
{
    public class GodOfWar : BasePassiveAbility
    {
        public override PassiveAbilityType Type => _type;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly PassiveAbilityType _type = PassiveAbilityType.GodOfWar;

        protected override AttributeName[] FocusedAttributes => _focusedAttributes;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly AttributeName[] _focusedAttributes = Array.Empty<AttributeName>();


        private int _presetDiff;

        public GodOfWar()
        {
        }

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _presetDiff = (int)parameters[0];
        }

        protected override IEnumerator AfterComparePoint()
        {
            if (Owner.GetComparePoint() > _presetDiff)
            {
                // The animation and the effect both start before the draw, and all three are then
                // awaited in turn, so they overlap on screen.
                Coroutine castAnimation = PlayCastAnimation();
                var yieldInstruction = CastParseEffect().ToYieldInstruction();
                yield return Owner.ReplenishDices(1, DrawCardType.Ability);
                yield return castAnimation;
                yield return yieldInstruction;
            }
        }

        public override string Description => ConstructDesc(_presetDiff);

        public override string CompareDesc(BasePassiveAbility other, BaseAbility.CompareType type)
        {
            var castedOther = (GodOfWar) other;
            return ConstructDesc(
                CompareInt(type, _presetDiff, castedOther._presetDiff));
        }
    }
}
