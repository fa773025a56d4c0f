/*
 * When the owner lands a critical hit, rolls once against the configured chance. On success it
 * plays the cast effect and applies a max-HP-percent true effect to the enemy.
 */
using UniRx;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.UI;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    // 20.每当你打出暴击时，有X%的概率对手失去Y最大生命（玩家专属）
    // 参数1 -> 概率
    // 参数2 -> 失去生命百分比
    // 例子：0.25 -0.05
    public class Passive115 : BasePassiveAbility
    {
        private float _prob;
        /// <summary>
        /// Fraction of the enemy's max HP, passed on unchanged; the example value -0.05 is
        /// negative.
        /// </summary>
        private float _hpPercent;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive115;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _prob = parameters[0];
            _hpPercent = parameters[1];
        }

        protected override void OnDealCrit()
        {
            // Compared with <=, so a roll exactly equal to _prob still succeeds.
            if (ZzRandom.Value <= _prob)
            {
                PlayCastAnimation();
                CastParseEffect().ToYieldInstruction();
                // The effect is started without waiting, and the HP change is applied in this same
                // call whether or not it has finished.
                Enemy.TakeTrueEffectPercent(_hpPercent, true, UIFormHud.HudEffectType.Normal);
            }
        }

        #region 文本模板

        public override string Description => ConstructDesc(
                                                            ToAbsPercent(_prob), ToAbsPercent(_hpPercent));

        public override string CompareDesc(BasePassiveAbility other, CompareType type)
        {
            var o = (Passive115)other;
            return ConstructDesc(
                                 CompareAbsPercent(type, _prob, o._prob),
                                 CompareAbsPercent(type, _hpPercent, o._hpPercent));
        }

        #endregion
    }

}
