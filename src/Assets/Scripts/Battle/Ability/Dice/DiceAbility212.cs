/*
 * Always castable after a toss. On cast it plays its parse effect and cast animation, then the
 * owner and the enemy each replenish the same number of dice.
 */
using System.Collections;
using UniRx;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Battle;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    public class DiceAbility212 : BaseDiceAbility
    {
        public override DiceAbilityType Type => DiceAbilityType.DiceAbility212;

        private int _drawCards;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _drawCards = (int)parameters[0];
        }

        public override void CheckProbabilityAfterToss()
        {
            IsCastable = true;
        }
        
        protected override IEnumerator CastCoroutine(Role.RoleEntity caster, Role.RoleEntity receiver)
        {
            // The animation is fetched before the parse effect and is only waited on after it.
            var animateCast = AnimateCast();
            yield return CastParseEffect();
            yield return animateCast;
            // Both replenish instructions are created before either is awaited, so the two sides
            // draw at the same time and the coroutine ends once both have finished.
            var ownerInstruction = Owner.ReplenishDices(_drawCards, DrawCardType.Ability).ToYieldInstruction();
            var enemyInstruction = Enemy.ReplenishDices(_drawCards, DrawCardType.Ability).ToYieldInstruction();
            yield return ownerInstruction;
            yield return enemyInstruction;
        }
        
        public override string Desc => ConstructDesc(ToAbsInt(_drawCards));

        public override string CompareInfo<T>(T other, CompareType type)
        {
            var diceAbility212 = other as DiceAbility212;
            return ConstructDesc(CompareAbsInt(type, _drawCards, diceAbility212._drawCards));
        }
    }
}
