/*
 * A dice ability that, when its die is added to the hand, rolls once against a parsed probability.
 * If the roll passed, then at turn end while the die is on the site it applies a true effect of
 * the parsed amount to the owner, with a cast animation. ParseParameters must run first; until
 * then both fields are 0.
 */
using System.Collections;
using UniRx;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Ability.Entity
{
    public class Heal : BaseDiceAbility
    {
        /// <summary>
        /// Cast chance, compared against ZzRandom.Value when the die enters the hand.
        /// </summary>
        private float _prob;
        /// <summary>
        /// Truncated toward zero from the float parameter, so 2.9 becomes 2 and -2.9 becomes -2.
        /// </summary>
        private int _heal;

        private DiceAbilityType _type = DiceAbilityType.Heal;

        public override DiceAbilityType Type => _type;

        public Heal() : base()
        {
        }

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);

            _prob = parameters[0];
            _heal = (int)parameters[1];
        }

        public override void OnAddHand()
        {
            // Compares one roll against the chance: a roll of 0.25 with _prob 0.3 makes the die
            // castable.
            IsCastable = ZzRandom.Value <= _prob;
        }

        public override IEnumerator OnTurnEndInSite()
        {
            if (!IsCastable)
            {
                yield break;
            }

            // Cleared so one passed roll gives at most one effect; later turn ends yield nothing
            // until OnAddHand rolls again.
            IsCastable = false;

            // Started before the effect so the animation plays alongside it, and is awaited only
            // after the effect finishes.
            var animateCast = AnimateCast();

            yield return CastParseEffect(null, () =>
            {
                Owner.TakeTrueEffect(_heal);
            }).ToYieldInstruction();

            yield return animateCast;
        }

        public override string Desc => ConstructDesc(ToPercent(_prob), ToAbsInt(_heal));

        public override string CompareInfo<T>(T other, CompareType type)
        {
            // Expects other to be a Heal; for any other type the cast gives null and reading its
            // fields throws.
            var abilityOther = other as Heal;

            var comparePercent = ComparePercent(type, _prob, abilityOther._prob);
            var compareAbsInt = CompareAbsInt(type, _heal, abilityOther._heal);

            return ConstructDesc(comparePercent, compareAbsInt);
        }

        private void Evaluate()
        {
            // Both evaluations report the full heal amount, whether or not the roll passed.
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
