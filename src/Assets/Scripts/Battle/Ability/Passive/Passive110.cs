/*
 * Scales incoming fatigue damage through the OnTakeFatigue hook, which receives the value by
 * reference so the changed number replaces the original.
 */
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    // 14.疲劳伤害减少X%。（玩家专属）
    // 参数1 -> 伤害减少多少%
    // 例子：0.05
    public class Passive110 : BasePassiveAbility
    {
        private float _percent;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive110;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _percent = parameters[0];
        }

        protected override void OnTakeFatigue(ref int fatigueDamage)
        {
            // Keeps 1 - _percent of the value, truncated: 10 at 0.05 gives 9.5, which becomes 9,
            // and the sign is kept, so -10 becomes -9.
            var value = (int)(fatigueDamage * (1f - _percent));
            // A truncated result of 0 becomes -1; for example 1 at 0.05 gives 0.95, which
            // truncates to 0 and is replaced.
            if (value == 0)
            {
                value = -1;
            }
            fatigueDamage = value;
        }

        #region 文本模板

        public override string Description => ConstructDesc(
                                                            ToAbsPercent(_percent));

        public override string CompareDesc(BasePassiveAbility other, CompareType type)
        {
            var o = (Passive110)other;
            return ConstructDesc(
                                 CompareAbsPercent(type, _percent, o._percent));
        }

        #endregion
    }

}
