/*
 * A chance-based ability that adds cards of a given loader type to the owner's deck. Whether it
 * can cast is rolled each time it is added to the hand. The cast inserts the cards at random
 * positions, then runs the parse effect and the cast animation.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    public class DiceAbility211 : BaseDiceAbility
    {
        public override DiceAbilityType Type => DiceAbilityType.DiceAbility211;

        private float _prob;
        private int _count;
        private DiceLoaderType _loaderType;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(3);
            _prob = parameters[0];
            _count = (int)parameters[1];
            _loaderType = (DiceLoaderType)parameters[2];
        }

        public override void OnAddHand()
        {
            // A roll at or below _prob allows the cast; e.g. _prob 0.3 passes on a roll of 0.25
            // and fails on 0.31.
            IsCastable = ZzRandom.Value <= _prob;
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            Owner.CardDeck.AddCard(_count, _loaderType, true, CardDeck.AddCardPos.Random);
            // The animation is fetched before the parse effect is waited on and is only yielded
            // afterwards.
            var animateCast = AnimateCast();
            yield return CastParseEffect();
            yield return animateCast;
        }
        public override string Desc => ConstructDesc(ToAbsPercent(_prob), ToAbsInt(_count), GetLoaderTypeDesc(_loaderType));

        public override string CompareInfo<T>(T other, CompareType type)
        {
            var diceAbility211 = other as DiceAbility211;
            return ConstructDesc(CompareAbsPercent(type, _prob, diceAbility211._prob),
                                 CompareAbsInt(type, _count, diceAbility211._count),
                                 CompareLoaderType(type, _loaderType, diceAbility211._loaderType));
        }
    }
}
