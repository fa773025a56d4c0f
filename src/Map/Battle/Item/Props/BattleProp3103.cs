/*
 * Adds a play-card limit to the enemy and schedules a countdown task on the enemy. Both delegates
 * of that task remove the same limit, despawn the rune shown on the enemy's hand bar and clear the
 * effect list.
 */
using System.Collections;
using RensaNix.SyreTia.Ability.Effects;
using RensaNix.SyreTia.Battle;

namespace RensaNix.SyreTia.Map.Battle.Item.Props
{
    /// <summary>
    /// 束缚
    /// </summary>
    public class BattleProp3103 : BaseProp
    {
        /// <summary>
        /// Passed to both AddMaxPlayCardLimit and RemoveMaxPlayCardLimit, so the removal matches
        /// the limit that was added.
        /// </summary>
        private const int MaxPlayCard = 0;
        private int _count;
        public override int Id => 3103;

        public override void ParseParameters()
        {
            CheckParameters(1);
            // The float is truncated, so 2.9 becomes 2.
            _count = (int)Parameters[0];
        }

        protected override IEnumerator UseCoroutine()
        {
            Enemy.DiceSupplier.AddMaxPlayCardLimit(MaxPlayCard);
            // The countdown is given _count + 1; a parameter of 2 gives 3. The task is added
            // before the rune is spawned below.
            RoundTask roundTask = new RoundTask(_count + 1, ResetMaxTossCoroutine, ResetMaxToss,
                RoundTaskType.CountDown, RoundTaskExecuteTime.Tick);
            Enemy.RoundTaskManager.AddTask(roundTask);
            yield  return CastEffect(EffectMode.CastEffect, new[] { EffectTarget.EnemyHandBar },
                new[] { "Rune_3103_c" }, new[] { 0f }, null);
        }

        IEnumerator ResetMaxTossCoroutine()
        {
            yield return null;
            ResetMaxToss();
        }

        /// <summary>
        /// Despawns index 0, which is expected to be the hand-bar rune spawned by UseCoroutine. The
        /// list is then cleared, so the next spawn starts again at index 0.
        /// </summary>
        void ResetMaxToss()
        {
            Enemy.DiceSupplier.RemoveMaxPlayCardLimit(MaxPlayCard);
            PoolManager.Despawn(EffectInstances[0]);
            EffectInstances.Clear();
        }
    }
}
