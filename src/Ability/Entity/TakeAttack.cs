/*
 * Damages its own owner at turn end while the die sits on the site. ParseParameters reads a
 * probability and a damage value, and OnAddHand rolls the probability once into IsCastable. If
 * castable, OnTurnEndInSite clears the flag, plays the effect and applies the physical effect in
 * its callback, then finishes the cast animation.
 */
using System.Collections;
using UniRx;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Ability.Entity
{
    /// <summary>
    /// 37-回合结束时，自己受到一定伤害
    /// </summary>
    public class TakeAttack : BaseDiceAbility
    {
        public override DiceAbilityType Type { get; } = DiceAbilityType.TakeAttack;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _prob = parameters[0];
            // The damage value is truncated by the int cast, so 2.7 becomes 2.
            _value = (int)parameters[1];
        }
        
        public override void OnAddHand()
        {
            IsCastable = ZzRandom.Value <= _prob;
        }

        public override IEnumerator OnTurnEndInSite()
        {
            if (IsCastable)
            {
                // Clearing the flag first limits the damage to one turn end per successful roll.
                IsCastable = false;
                var animateCast = AnimateCast();
                yield return CastParseEffect(null, () =>
                {
                    // The damage is cast by Owner against Owner itself with _value. The description
                    // shows the absolute value of _value.
                    Owner.CastPhysicalEffect(Owner, _value);
                }).ToYieldInstruction();
                yield return animateCast;
            }
        }

        /// <summary>
        /// 自己受到的伤害
        /// </summary>
        private int _value;

        /// <summary>
        /// 触发的几率
        /// </summary>
        private float _prob;

        public override string   Desc => ConstructDesc(ToPercent(_prob), ToAbsInt(_value));

        public override string CompareInfo<T>(T other, CompareType type)
        {
            var target = other as TakeAttack;
            var prob = ComparePercent(type, _prob, target!._prob);
            // CompareAbsInt contrasts the two damages by magnitude, matching the absolute value
            // shown in Desc.
            var damage = CompareAbsInt(type, _value, target._value);
            
            return ConstructDesc(prob, damage);
        }
    }
}
