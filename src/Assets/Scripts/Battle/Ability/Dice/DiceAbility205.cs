/*
 * When drawn, plays its parse effect and makes the enemy replenish as many dice as the first
 * parameter, which the description shows as an absolute value.
 */
using System.Collections;
using UniRx;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    public class DiceAbility205 : BaseDiceAbility
    {
        public override DiceAbilityType Type => DiceAbilityType.DiceAbility205;

        private int _drawCard;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _drawCard = (int)parameters[0];
        }

        public override IEnumerator OnCardDraw()
        {
            // This effect is not waited on; the coroutine waits only for the enemy's replenish.
            CastParseEffect().ToYieldInstruction();
            yield return Enemy.ReplenishDices(_drawCard, DrawCardType.Ability).ToYieldInstruction();
        }
        public override string Desc => ConstructDesc(ToAbsInt(_drawCard));

        public override string CompareInfo<T>(T other, CompareType type)
        {
            var diceAbility205 = other as DiceAbility205;
            return ConstructDesc(CompareAbsInt(type, _drawCard, diceAbility205._drawCard));
        }
    }
}
