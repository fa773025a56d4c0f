/*
 * Passive ability that, at turn end, draws dice for its owner when the owner's own hand is below a
 * threshold and a random roll succeeds. It is configured by three parameters read in
 * ParseParameters, which the turn-end check, the description and the comparison text all depend
 * on.
 */
using UniRx;
using System.Collections;
using UnityEngine;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Ability.Passive;

namespace RensaNix.SyreTia.Ability.Passive
{
    public class ReplenishSelfHandLess : BasePassiveAbility
    {
        private float _prob;
        private int _diceThreshold;
        private int _replenishDice;

        public override PassiveAbilityType Type { get; } = PassiveAbilityType.ReplenishSelfHandLess;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);

            CheckParameters(3);
            _diceThreshold = (int)parameters[0];
            _prob = parameters[1];
            _replenishDice = (int)parameters[2];
        }

        protected override IEnumerator OnTurnEnd()
        {
            // Strict comparison on the owner's own hand: with a threshold of 2, only 0 or 1 held
            // dice qualify. The roll passes when ZzRandom.Value is no greater than _prob.
            if (Owner.HandDices.Count < _diceThreshold && Utility.ZzRandom.Value <= _prob)
            {
                // The animation coroutine is started but never yielded, so this method ends once
                // the replenish and the parse effect finish, whether or not the animation has.
                PlayCastAnimation();

                var parseEffect = CastParseEffect().ToYieldInstruction();

                yield return Owner.ReplenishDices(_replenishDice, DrawCardType.Ability);

                yield return parseEffect;
            }
        }

        public override string Description => ConstructDesc(_diceThreshold, ToPercent(_prob), _replenishDice);

        public override string CompareDesc(BasePassiveAbility other, BaseAbility.CompareType type)
        {
            // The cast requires other to be a ReplenishSelfHandLess.
            ReplenishSelfHandLess otherDice = (ReplenishSelfHandLess)other;

            return ConstructDesc(CompareInt(type, _diceThreshold, otherDice._diceThreshold),
                ComparePercent(type, _prob, otherDice._prob),
                CompareInt(type, _replenishDice, otherDice._replenishDice));
        }
    }
}
