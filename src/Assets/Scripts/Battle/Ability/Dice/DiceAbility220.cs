/*
 * Raises the owner's crit rate through RoleState.CritCalc each time this card is recycled, by the
 * single parameter. Every recycle calls AddCrit again.
 */
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    /// <summary>
    /// 火柴人系列
    /// 回收时增加x%暴击率
    /// </summary>
    public class DiceAbility220 : BaseDiceAbility
    {
        public override DiceAbilityType Type => DiceAbilityType.DiceAbility220;

        private float _crit;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);

            // Kept as a float fraction, and Desc renders it through ToAbsPercent.
            _crit = parameters[0];
        }

        public override void OnRecycle()
        {
            Owner.RoleState.CritCalc.AddCrit(_crit);
        }

        public override string Desc => ConstructDesc(ToAbsPercent(_crit));

        public override string CompareInfo<T>(T other, BaseAbility.CompareType type)
        {
            var d = other as DiceAbility220;
            return ConstructDesc(
                CompareAbsPercent(type, _crit, d._crit));
        }
    }
}
