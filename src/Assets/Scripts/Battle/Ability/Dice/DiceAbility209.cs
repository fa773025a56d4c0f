/*
 * When drawn, gives the owner a round-type flat attack bonus equal to a percentage of its current
 * attack.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    public class DiceAbility209 : BaseDiceAbility
    {
        public override DiceAbilityType Type => DiceAbilityType.DiceAbility209;

        private float _atkPercent;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _atkPercent = parameters[0];
        }

        public override IEnumerator OnCardDraw()
        {
            RoleAttribute roleAttribute = Owner.RoleState.GetAttribute(AttributeName.Attack);
            // Truncated toward zero: attack 45 at 0.25 gives 11.25, so the bonus is 11.
            int percentAtk = (int)(Owner.RoleState.Attack * _atkPercent);
            AttributeModifier modifier = new AttributeModifier(percentAtk, 0);
            // Each draw adds its own modifier, so repeated draws in one round stack their bonuses.
            roleAttribute.AddModifier(ModifierType.Round, modifier);
            yield break;
        }
        public override string Desc => ConstructDesc(ToAbsPercent(_atkPercent));

        public override string CompareInfo<T>(T other, CompareType type)
        {
            var diceAbility209 = other as DiceAbility209;
            return ConstructDesc(CompareAbsPercent(type, _atkPercent, diceAbility209._atkPercent));
        }
    }
}
