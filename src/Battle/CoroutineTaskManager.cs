/*
 * Tracks UniRx yield instructions started elsewhere so that a battle coroutine can wait until all
 * of them finish. Callers register each instruction with AddTask, then yield on WaitForAllTasks,
 * which polls every frame and drops finished entries. CleanTasks empties the list without waiting.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using RensaNix.SyreTia.Battle.Utility;
using RensaNix.SyreTia.GameFramework.Base;
using UnityEngine;

namespace RensaNix.SyreTia.Battle {
    public class CoroutineTaskManager : GameManagerComponent {
        /// <summary>
        /// The counter is static, so ids keep rising across all instances. Ids appear only in log
        /// output.
        /// </summary>
        private static int IdSeed = 0;
        private List<CoroutineTask> _tasks;

        public CoroutineTaskManager() {
        }

        protected override void Awake() {
            base.Awake();
            // The list is created in Awake, so AddTask called before Awake has run finds it null.
            _tasks = new List<CoroutineTask>();
        }

        public IEnumerator WaitForAllTasks() {
            Debug.Log("Current Tasks:" + _tasks.Select(task => task.Id).ToList().PrintInt());
            
            while (_tasks.Count != 0) {
                // The loop runs backward so that RemoveAt does not shift entries still to be
                // checked. The outer loop yields one frame between passes until the list is empty.
                for (int i = _tasks.Count - 1; i >= 0; i--) {
                    if (_tasks[i].YieldInstruction.IsDone) {
                        _tasks.RemoveAt(i);
                    }
                }

                yield return null;
            }
        }


        public void AddTask(ObservableYieldInstruction<Unit> task) {
            int taskId = IdSeed++;
            Debug.Log("Add Task:" + taskId);
            
            CoroutineTask coroutineTask = new CoroutineTask(taskId, task);
            _tasks.Add(coroutineTask);
        }
        
        public bool HasTasks() {
            return _tasks.Count > 0;
        }
        
        public string GetTaskInfos() {
            return _tasks.Select(task => task.Id).ToList().PrintInt();
        }
        
        public void CleanTasks() {
            _tasks.Clear();
        }

        public class CoroutineTask {
            public int Id;
            public ObservableYieldInstruction<Unit> YieldInstruction;

            public CoroutineTask(int id, ObservableYieldInstruction<Unit> yieldInstruction) {
                Id = id;
                YieldInstruction = yieldInstruction;
            }
        }
    }
}
