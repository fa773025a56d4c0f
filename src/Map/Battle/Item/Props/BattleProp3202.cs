/*
 * Applies a percentage-based true effect to the enemy and then plays an effect on the enemy.
 */
using System.Collections;
using RensaNix.SyreTia.Ability.Effects;
using RensaNix.SyreTia.UI;

namespace RensaNix.SyreTia.Map.Battle.Item.Props
{
    public class BattleProp3202 : BaseProp
    {
        private float _hpPercent;
        public override int Id => 3202;

        public override void ParseParameters()
        {
            CheckParameters(1);
            _hpPercent = Parameters[0];
        }

        protected override IEnumerator UseCoroutine()
        {
            // The Hp change happens first; the spawned effect that follows has no wait.
            Enemy.TakeTrueEffectPercent(_hpPercent, true, UIFormHud.HudEffectType.Normal);
            yield return CastEffect(EffectMode.CastEffect, new[] { EffectTarget.Enemy },
                new[] { "ActiveAbility_1_a" }, new[] { 0f }, null);
        }
    }
}
