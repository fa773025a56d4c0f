/*
 * A dice ability that rolls its chance at the start of each turn. If the roll passed and the die
 * is still in the hand at turn end, it applies a true effect of the parsed amount to the die's
 * owner. There is no separate cast animation here.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    public class HealTurnEnd : BaseDiceAbility
    {
        /// <summary>
        /// Chance rolled anew each turn start, so a failed roll is retried on the next turn.
        /// </summary>
        private float _prob;
        /// <summary>
        /// Amount passed to TakeTrueEffect, truncated toward zero from the float parameter.
        /// </summary>
        private int _heal;

        private DiceAbilityType _type = DiceAbilityType.HealRoundEnd;

        public override DiceAbilityType Type => _type;

        public HealTurnEnd()
        {
        }

        /// <summary>
        /// Auto-property with no initializer that this class never assigns, so it starts as false.
        /// </summary>
        public override bool HasAnimation { get; protected set; }

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);

            _prob = parameters[0];
            _heal = (int)parameters[1];
        }

        public override void OnTurnStart()
        {
            // A roll of 0.25 with _prob 0.3 passes; the result holds only until the effect fires
            // or the next turn start.
            IsCastable = ZzRandom.Value <= _prob;
        }

        public override IEnumerator OnTurnEndInHand()
        {
            if (!IsCastable)
            {
                yield break;
            }

            // Cleared before the effect so a repeated turn-end call in the same turn does nothing.
            IsCastable = false;

            yield return CastParseEffect(null, () =>
            {
                _diceEntity.Owner.TakeTrueEffect(_heal);
            });
        }

        public override string Desc => ConstructDesc(ToPercent(_prob), ToAbsInt(_heal));

        public override string CompareInfo<T>(T other, CompareType type)
        {
            // Expects other to be a HealTurnEnd; any other type gives null here and the field
            // reads throw.
            var abilityOther = other as HealTurnEnd;

            var comparePercent = ComparePercent(type, _prob, abilityOther._prob);
            var compareAbsInt = CompareAbsInt(type, _heal, abilityOther._heal);

            return ConstructDesc(comparePercent, compareAbsInt);
        }

        private void Evaluate()
        {
            // Both evaluations report the full amount, ignoring the roll.
            Evaluation.SelfHp = _heal;
        }

        public override void DeterminacyEvaluate()
        {
            Evaluate();
        }

        public override void NondeterminacyEvaluate()
        {
            Evaluate();
        }
    }
}
