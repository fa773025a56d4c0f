/*
 * Applies a percentage-based true effect to the player and then plays an effect on the player.
 */
using System.Collections;
using RensaNix.SyreTia.Ability.Effects;
using RensaNix.SyreTia.UI;

namespace RensaNix.SyreTia.Map.Battle.Item.Props
{
    public class BattleProp3201 : BaseProp
    {
        private float _hpPercent;
        public override int Id => 3201;

        public override void ParseParameters()
        {
            CheckParameters(1);
            _hpPercent = Parameters[0];
        }

        protected override IEnumerator UseCoroutine()
        {
            // The effect is applied before the visual effect starts.
            Owner.TakeTrueEffectPercent(_hpPercent, true, UIFormHud.HudEffectType.Normal);
            yield return CastEffect(EffectMode.CastEffect, new[] { EffectTarget.Owner },
                new[] { "DiceAbility_2_c" }, new[] { 0f }, null);
        }
    }
}
