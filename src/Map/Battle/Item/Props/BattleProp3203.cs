/*
 * Registers an EveryRound task on the enemy, run at RoundEnd, that plays an effect and applies a
 * percentage-based true effect to the enemy while it is alive.
 */
using System.Collections;
using UniRx;
using RensaNix.SyreTia.Ability.Effects;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.UI;

namespace RensaNix.SyreTia.Map.Battle.Item.Props
{
    public class BattleProp3203 : BaseProp
    {
        private float _hpPercent;
        public override int Id => 3203;

        public override void ParseParameters()
        {
            CheckParameters(1);
            _hpPercent = Parameters[0];
        }

        protected override IEnumerator UseCoroutine()
        {
            // The task is given -1 as its first argument. Using the item does nothing visible; the
            // effect appears only when the task runs.
            RoundTask task = new RoundTask(-1, TakeDamage, RoundTaskType.EveryRound, RoundTaskExecuteTime.RoundEnd);
            Enemy.RoundTaskManager.AddTask(task);
            yield break;
        }

        IEnumerator TakeDamage()
        {
            // A dead enemy is skipped before the effect plays. The check is not repeated after the
            // 0.2 s wait.
            if (Enemy.IsDead())
                yield break;
            yield return CastEffect(EffectMode.CastEffect, new[] { EffectTarget.Enemy },
                new[] { "ActiveAbility_1_a" }, new[] { 0.2f }, null).ToYieldInstruction();
            Enemy.TakeTrueEffectPercent(_hpPercent, true, UIFormHud.HudEffectType.Normal);
        }
    }
}
