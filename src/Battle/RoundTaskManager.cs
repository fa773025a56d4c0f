/*
 * Holds round-scoped tasks and runs them at three points. RaiseRoundEnd and TickRound yield on
 * matching actions one after another, while RaiseTakeDamage starts its matching actions without
 * waiting. TickRound also counts Round down and removes tasks that reach zero. Clear runs each
 * optional force-finish callback and empties the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;

namespace RensaNix.SyreTia.Battle {
    public class RoundTaskManager {
        private List<RoundTask> _tasks;

        public RoundTaskManager() {
            _tasks = new List<RoundTask>();
        }

        public void AddTask(RoundTask task) {
            _tasks.Add(task);
        }

        public IEnumerator RaiseRoundEnd() {
            foreach (RoundTask task in _tasks) {
                // Only the Action type is handled here. A CountDown task registered for RoundEnd
                // throws ArgumentOutOfRangeException.
                if (task.TaskExecuteTime != RoundTaskExecuteTime.RoundEnd) continue;
                switch (task.Type) {
                    case RoundTaskType.Action:
                        yield return task.Action();
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        public void RaiseTakeDamage(int damage) {
            foreach (RoundTask task in _tasks) {
                if (task.TaskExecuteTime != RoundTaskExecuteTime.TakeDamage) continue;
                switch (task.Type) {
                    case RoundTaskType.Action:
                        // The returned instruction is not yielded on, so this method returns
                        // before the actions finish.
                        task.Action().ToYieldInstruction();
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        public IEnumerator TickRound() {
            for (int i = 0; i < _tasks.Count; i++) {
                RoundTask task = _tasks[i];
                // Round is decremented for every task before the Tick filter, whatever its execute
                // time. A task with Round 0 or below is not decremented.
                if (task.Round > 0) {
                    task.Round--;
                }

                if (task.TaskExecuteTime != RoundTaskExecuteTime.Tick) continue;
                switch (task.Type) {
                    case RoundTaskType.Action:
                        yield return task.Action();
                        break;
                    case RoundTaskType.CountDown:
                        // A CountDown task with Round 2 goes to 1 on the first tick, then to 0 and
                        // runs on the second tick.
                        if (task.Round == 0) {
                            yield return task.Action();
                        }

                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            // Removal runs after all actions and drops every task of any type whose Round is 0. A
            // task with Round 1 is therefore removed on the first tick, while a negative Round
            // keeps a task until Clear.
            for (int i = _tasks.Count - 1; i >= 0; i--) {
                RoundTask task = _tasks[i];
                if (task.Round == 0) {
                    _tasks.Remove(task);
                }
            }
        }

        public void Clear() {
            foreach (RoundTask task in _tasks) {
                // Force-finish callbacks run before the list is emptied. Tasks without one are
                // dropped without a call.
                task.ForceFinishAction?.Invoke();
            }

            _tasks.Clear();
        }
    }

    public class RoundTask {
        /// <summary>
        /// The counter is static and incremented before use, so the first id is 1 and ids are
        /// shared across all tasks.
        /// </summary>
        private static int IdSeed = 0;

        public int Id { get; }

        public int Round;
        public Func<IEnumerator> Action;
        public Action ForceFinishAction;
        public RoundTaskType Type;
        public RoundTaskExecuteTime TaskExecuteTime;

        public RoundTask(int round, Func<IEnumerator> action, RoundTaskType type, RoundTaskExecuteTime executeTime) {
            IdSeed++;
            Id = IdSeed;
            Round = round;
            Action = action;
            Type = type;
            TaskExecuteTime = executeTime;
        }
        public RoundTask(int round, Func<IEnumerator> action, Action forceFinishAction, RoundTaskType type, RoundTaskExecuteTime executeTime) {
            IdSeed++;
            Id = IdSeed;
            Round = round;
            Action = action;
            ForceFinishAction = forceFinishAction;
            Type = type;
            TaskExecuteTime = executeTime;
        }
    }
}
