/*
 * Makes both the owner and its enemy draw extra dice under the ability draw type, after a parse
 * effect with no target or callback has played.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;
using UniRx;

namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    // 双方多抽N张牌
    public class DiceAbility46 : BaseDiceAbility
    {
        public override DiceAbilityType Type { get; } = DiceAbilityType.DiceAbility46;
        
        private int _cardCount;
        
        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            
            // This is the count drawn for each side; a fractional parameter truncates.
            _cardCount = (int) parameters[0];
        }

        public override void CheckProbabilityAfterToss()
        {
            IsCastable = true;
        }

        protected override IEnumerator CastCoroutine(RoleEntity caster, RoleEntity receiver)
        {
            var animateCast = AnimateCast();
            
            yield return CastParseEffect(null, null);
            
            // Both replenish calls become yield instructions before either is awaited, so the two
            // draws run together, and the coroutine then waits for each and for the cast
            // animation. It uses Owner and Owner.Enemy, not the caster and receiver arguments.
            var ownerUpdateUI = Owner
                .ReplenishDices(_cardCount, DrawCardType.Ability, true)
                .ToYieldInstruction();
            var enemyUpdateUI = Owner.Enemy
                .ReplenishDices(_cardCount, DrawCardType.Ability, true)
                .ToYieldInstruction();

            yield return ownerUpdateUI;
            yield return enemyUpdateUI;
            yield return animateCast;
        }

        public override string Desc => ConstructDesc(_cardCount);
    }
}
