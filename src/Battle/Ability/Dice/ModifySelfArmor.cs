/*
 * A dice ability that rolls a chance when its die enters the hand. If the roll passed, at turn end
 * while on the site it gives the owner the parsed armor once, then plays an effect and the cast
 * animation. The roll is used up by that one grant.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    public class ModifySelfArmor : BaseDiceAbility
    {
        /// <summary>
        /// Chance compared against ZzRandom.Value when the die enters the hand.
        /// </summary>
        private float _prob;
        /// <summary>
        /// Armor passed to GainArmor, truncated toward zero from the float parameter.
        /// </summary>
        private int _armor;

        private DiceAbilityType _type = DiceAbilityType.ModifySelfArmor;

        public ModifySelfArmor()
        {
        }

        public override DiceAbilityType Type => _type;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);

            _prob = parameters[0];
            _armor = (int)parameters[1];
        }

        public override void OnAddHand()
        {
            IsCastable = ZzRandom.Value <= _prob;
        }

        public override IEnumerator OnTurnEndInSite()
        {
            if (!IsCastable)
            {
                yield break;
            }

            // Cleared first, so only one grant happens per passed roll, even if turn end fires
            // again.
            IsCastable = false;
            // Armor is granted before any animation starts, so the data change does not wait on
            // the visuals.
            Owner.GainArmor(_armor);

            var animateCast = AnimateCast();

            // No action is passed, since the armor has already been applied.
            yield return CastParseEffect(null, null);

            yield return animateCast;
        }

        public override string Desc => ConstructDesc(ToPercent(_prob), ToAbsInt(_armor));

        public override string CompareInfo<T>(T other, CompareType type)
        {
            var abilityOther = other as ModifySelfArmor;

            var comparePercent = ComparePercent(type, _prob, abilityOther._prob);
            var compareAbsInt = CompareAbsInt(type, _armor, abilityOther._armor);

            return ConstructDesc(comparePercent, compareAbsInt);
        }
    }
}
