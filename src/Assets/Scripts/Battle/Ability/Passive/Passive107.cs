/*
 * At round end, if the owner lost the settlement, applies two max-HP-percent true effects to the
 * owner, the loss value first and the heal value second. It then plays the cast animation
 * alongside the parse effect.
 */
using System.Collections;
using UnityEngine;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.UI;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Passive
{
    // 9.回合结束时，受到1/5最大生命的伤害，恢复1%最大生命（玩家专属）
    // 参数1 -> 0.2 伤害倍率
    // 参数2 -> 0.01 恢复倍率
    public class Passive107 : BasePassiveAbility
    {
        /// <summary>
        /// Both are fractions of max HP, such as 0.2 and 0.01, read in that order from the
        /// parameters.
        /// </summary>
        private float _hpLose;
        private float _hpHeal;

        public override PassiveAbilityType Type => PassiveAbilityType.Passive107;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(2);
            _hpLose = parameters[0];
            _hpHeal = parameters[1];
        }

        protected override IEnumerator OnRoundEnd()
        {
            if (Owner.IsSettleLose())
            {
                // Both values go through the same percent call unchanged, and the loss value is
                // applied before the heal value.
                Owner.TakeTrueEffectPercent(_hpLose, true, UIFormHud.HudEffectType.Normal);
                Owner.TakeTrueEffectPercent(_hpHeal, true, UIFormHud.HudEffectType.Normal);
                // The animation is started before awaiting the effect so both play at once, and
                // the coroutine finishes only after both end.
                var castAnimation = PlayCastAnimation();
                yield return CastParseEffect();
                yield return castAnimation;
            }
        }

        #region 文本模板

        public override string Description => ConstructDesc(
                                                            ToAbsPercent(_hpLose),
                                                            ToAbsPercent(_hpHeal));

        public override string CompareDesc(BasePassiveAbility other, CompareType type)
        {
            var o = (Passive107)other;
            return ConstructDesc(
                                 CompareAbsPercent(type, _hpLose, o._hpLose),
                                 CompareAbsPercent(type, _hpHeal, o._hpHeal));
        }

        #endregion
    }
}
