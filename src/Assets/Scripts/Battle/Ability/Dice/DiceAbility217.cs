/*
 * Draws _drawCards cards for the owner each time this card is recycled. The count comes from the
 * single parameter.
 */
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;
using UniRx;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    /// <summary>
    /// 门票4
    /// 回收时抽取n张牌
    /// </summary>
    public class DiceAbility217 : BaseDiceAbility
    {
        public override DiceAbilityType Type => DiceAbilityType.DiceAbility217;

        private int _drawCards;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);

            // Truncated toward zero: a parameter of 2.7 draws 2 cards.
            _drawCards = (int)parameters[0];
        }

        /// <summary>
        /// OnRecycle returns void, so it has no way to yield on the draw.
        /// </summary>
        public override void OnRecycle()
        {
            // The instruction is built but never awaited, so recycling does not wait for the draw.
            Owner.ReplenishDices(_drawCards, DrawCardType.Ability).ToYieldInstruction();
        }

        public override string Desc => ConstructDesc(ToAbsInt(_drawCards));

        public override string CompareInfo<T>(T other, BaseAbility.CompareType type)
        {
            var d = other as DiceAbility217;
            return ConstructDesc(
                CompareAbsInt(type, _drawCards, d._drawCards));
        }
    }
}
