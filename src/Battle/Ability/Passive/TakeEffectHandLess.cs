/*
 * Turn-end passive that applies a fixed true effect to the owner whenever its hand holds fewer
 * dice than a threshold.
 */
using UniRx;
using System.Collections;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;

namespace RensaNix.SyreTia.Battle.Ability.Passive
{
    public class TakeEffectHandLess : BasePassiveAbility
    {
        private int _diceThreshold;
        private int _effect;

        public override PassiveAbilityType Type { get; } = PassiveAbilityType.TakeEffectAfterSettle;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _diceThreshold = (int)parameters[0];
            _effect = (int)parameters[1];
        }

        protected override IEnumerator OnTurnEnd()
        {
            // Strict check: with a threshold of 2, only 0 or 1 dice in hand trigger it, and it
            // fires again on every such turn.
            if (Owner.HandDices.Count < _diceThreshold)
            {
                var castAnimation = PlayCastAnimation();

                // The effect is applied in the parse effect's callback, so it lands at the moment
                // the visual reaches that point.
                yield return CastParseEffect(null, () =>
                {
                    Owner.TakeTrueEffect(_effect);
                });
                
                yield return castAnimation;
            }
        }

        public override string Description => ConstructDesc(_diceThreshold, ToAbsInt(_effect));

        public override string CompareDesc(BasePassiveAbility other, BaseAbility.CompareType type)
        {
            TakeEffectHandLess otherDice = (TakeEffectHandLess)other;

            // The threshold is compared as a plain int. The effect is compared by absolute value,
            // which matches how Description shows it.
            return ConstructDesc(CompareInt(type, _diceThreshold, otherDice._diceThreshold),
                CompareAbsInt(type, _effect, otherDice._effect));
        }
    }
}
