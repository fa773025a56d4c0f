/*
 * Gives the owner _armor armor each time this card is recycled. The amount is the truncated single
 * parameter and is shown as an absolute value in Desc.
 */
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    /// <summary>
    /// 门票5
    /// 回收时获得x护甲
    /// </summary>
    public class DiceAbility219 : BaseDiceAbility
    {
        public override DiceAbilityType Type => DiceAbilityType.DiceAbility219;

        private int _armor;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);

            // Truncated toward zero, so 4.9 grants 4 armor.
            _armor = (int)parameters[0];
        }

        public override void OnRecycle()
        {
            Owner.GainArmor(_armor);
        }

        public override string Desc => ConstructDesc(ToAbsInt(_armor));

        public override string CompareInfo<T>(T other, BaseAbility.CompareType type)
        {
            var d = other as DiceAbility219;
            return ConstructDesc(
                CompareAbsInt(type, _armor, d._armor));
        }
    }
}
