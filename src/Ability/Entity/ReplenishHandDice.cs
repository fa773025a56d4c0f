/*
 * Draws extra dice into the caster's hand. ParseParameters reads a trigger probability and a dice
 * count, and OnAddHand rolls that probability once into IsCastable. CastCoroutine plays the effect
 * first, then waits for ReplenishDices with the Ability draw type, then finishes the cast
 * animation.
 */
using System.Collections;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Ability.Entity
{
    /// <summary>
    /// 28-补充手牌
    /// </summary>
    public class ReplenishHandDice : BaseDiceAbility
    {
        /// <summary>
        /// 补充手牌的生效几率
        /// </summary>
        private float _probability;
        
        /// <summary>
        /// 补充的骰子个数
        /// </summary>
        private int _diceAmount;
        
        public override DiceAbilityType Type { get; } = DiceAbilityType.ReplenishHandDice;
        
        /// <summary>
        /// 读取能力参数
        /// </summary>
        /// <param name="parameters">参数数据</param>
        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _probability = parameters[0];
            // The int cast truncates toward zero, so 1.5 becomes 1.
            _diceAmount = (int)parameters[1];
        }
        
        public override void OnAddHand()
        {
            IsCastable = ZzRandom.Value <= _probability;
        }
        
        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            var animateCast = AnimateCast();
            yield return CastParseEffect();
            // The draw starts only after the effect finishes, because each yield waits for the
            // step before it.
            yield return caster.ReplenishDices(_diceAmount, DrawCardType.Ability);
            yield return animateCast;
        }
        
        public override string Desc => ConstructDesc(ToPercent(_probability), _diceAmount);

        public override string CompareInfo<T>(T other, CompareType type)
        {
            var target = other as ReplenishHandDice;
            // Each parameter is paired with the other ability's matching value: the probability as
            // a percentage and the amount as an integer.
            var prob = ComparePercent(type, _probability, target!._probability);
            var amount = CompareInt(type, _diceAmount, target._diceAmount);

            return ConstructDesc(prob, amount);
        }
    }
}
