/*
 * Once per battle, at round end, refills all of the owner's dice when the owner's hp is above 0
 * and the ratio of current to maximum hp is below a parsed fraction. InitOnBattleStart resets the
 * remaining uses to one and marks the ability usable. After that one use, the ability is marked
 * unusable until the next battle start.
 */
using System.Collections;
using System.Diagnostics;
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Role;
using Debug = UnityEngine.Debug;

namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    /// <summary>
    /// 当血量小于一定量时，补满所有骰子
    /// </summary>
    public class FullDicesHpLess : BasePassiveAbility
    {
        public override PassiveAbilityType Type => PassiveAbilityType.FullDicesHpLess;

        /// <summary>
        /// The number of uses allowed per battle; InitOnBattleStart copies it into _counter.
        /// </summary>
        private const int _UsageCount = 1;

        private float _percent;
        private int _counter;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            // This is compared against Hp / MaxHp, so it is a fraction: 0.3 triggers at 29 of 100
            // hp but not at 30.
            _percent = parameters[0];
        }

        protected override void InitOnBattleStart()
        {
            _counter = _UsageCount;
            SetUsable(true);
        }

        protected override IEnumerator OnRoundEnd()
        {
            RoleState roleState = Owner.RoleState;

            // The Hp above 0 test keeps the refill from firing at zero hp. The float casts avoid
            // integer division, which would give 0 for any hp below max.
            if (_counter > 0
                && roleState.Hp > 0
                && ((float)roleState.Hp / (float)roleState.MaxHp) < _percent)
            {
                _counter--;
                Coroutine castAnimation = PlayCastAnimation();
                var yieldInstruction = CastParseEffect().ToYieldInstruction();
                yield return Owner.FullFillDices(DrawCardType.Ability);
                yield return castAnimation;
                
                yield return yieldInstruction;
            
                // The ability is switched off only after the refill and animations finish.
                if (_counter <= 0)
                {
                    SetUsable(false);
                }
            }
        }

        public override string Description => ConstructDesc(ToPercent(_percent));

        public override string CompareDesc(BasePassiveAbility other, BaseAbility.CompareType type)
        {
            var castedOther = (FullDicesHpLess) other;
            return ConstructDesc(
                ComparePercent(type, _percent, castedOther._percent));
        }
    }
}
