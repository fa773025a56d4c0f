/*
 * Passive ability that fires at turn end: when the enemy's hand holds fewer dice than a threshold
 * and a random roll passes, the owner draws extra dice. ParseParameters fills the three fields,
 * and OnTurnEnd, Description and CompareDesc all read them, so it has to run first.
 */
using UniRx;
using System.Collections;
using UnityEngine;
using RensaNix.SyreTia.Battle;

namespace RensaNix.SyreTia.Ability.Passive
{
    public class ReplenishEnemyHandLess : BasePassiveAbility
    {
        private int _diceThreshold;
        private float _prob;
        private int _replenishAmount;

        public override PassiveAbilityType Type { get; } = PassiveAbilityType.ReplenishEnemyHandLess;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);

            // The parameters are threshold, probability and amount, in that order; the first and
            // last are cast to int, so a value such as 2.9 becomes 2.
            CheckParameters(3);
            _diceThreshold = (int)parameters[0];
            _prob = parameters[1];
            _replenishAmount = (int)parameters[2];
        }

        protected override IEnumerator OnTurnEnd()
        {
            // The threshold check is strict: with a threshold of 3, it passes only when the enemy
            // holds 0, 1 or 2 dice. It is the enemy's hand that is counted, but the owner receives
            // the dice.
            if (Owner.Enemy.HandDices.Count < _diceThreshold && Utility.ZzRandom.Value <= _prob)
            {
                Coroutine castAnimation = PlayCastAnimation();

                // The cast animation and the parse effect are both started before the replenish
                // and awaited after it. The three overlap, and the turn end waits for all of them.
                var parseEffect = CastParseEffect().ToYieldInstruction();

                yield return Owner.ReplenishDices(_replenishAmount, DrawCardType.Ability);

                yield return castAnimation;

                yield return parseEffect;
            }
        }

        public override string Description => ConstructDesc(_diceThreshold, ToPercent(_prob), _replenishAmount);

        public override string CompareDesc(BasePassiveAbility other, BaseAbility.CompareType type)
        {
            // other must be a ReplenishEnemyHandLess, or this cast throws.
            ReplenishEnemyHandLess otherDice = (ReplenishEnemyHandLess)other;

            return ConstructDesc(CompareInt(type, _diceThreshold, otherDice._diceThreshold), 
                ComparePercent(type, _prob, otherDice._prob), 
                CompareInt(type, _replenishAmount, otherDice._replenishAmount));
        }
    }
}
