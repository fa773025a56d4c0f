/*
 * Sets the owner's LockHpDown flag and registers a one-count countdown task on the owner, and both
 * delegates of that task clear the flag.
 */
using System.Collections;
using RensaNix.SyreTia.Ability.Effects;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Map.Battle.Item.Props
{
    public class BattleProp3101 : BaseProp
    {
        public override int Id => 3101;

        protected override IEnumerator UseCoroutine()
        {
            // The flag is set before the task is added, so it is already in place when the task
            // manager first sees the task.
            Owner.RoleState.LockHpDown = true;
            RoundTaskManager taskManager = Owner.RoundTaskManager;
            RoundTask task = new RoundTask(1, UnlockHp,
                () => Owner.RoleState.LockHpDown = false, RoundTaskType.CountDown, RoundTaskExecuteTime.Tick);
            taskManager.AddTask(task);
            yield return CastEffect(EffectMode.CastEffect, new[] { EffectTarget.Owner },
                new[] { "PassiveAbility_9_c" }, new[] { 0f }, null);
        }

        /// <summary>
        /// Waits one frame, then clears the lock. The lambda passed alongside it clears the lock
        /// directly, without the wait.
        /// </summary>
        private IEnumerator UnlockHp()
        {
            yield return null;
            Owner.RoleState.LockHpDown = false;
        }
    }
}
