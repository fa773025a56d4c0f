/*
 * Records whether the player died in battle, then runs the player's death sequence and ends the
 * action only when that sequence calls back.
 */
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using UnityEngine;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Map;

namespace RensaNix.SyreTia.Procedure.GameOver
{
    public class GameOver : ActionTask<FSMOwner>
    {
        protected override void OnExecute()
        {
            Debug.Log("#GameOver# " + agent.previousRootStateName);
            // Compares the exact state name "Battle"; any other previous root state counts as not
            // killed by a monster.
            if (agent.previousRootStateName == "Battle")
            {
                SingletonBehaviour<LoadSave>.Instance.KilledByMonster = true;
            }
            else
            {
                SingletonBehaviour<LoadSave>.Instance.KilledByMonster = false;
            }

            // End is passed as the callback, so the action stays running until Dead invokes it.
            GameDef.Get.Player.Dead(End);
        }

        private void End()
        {
            EndAction(true);
        }
    }
}
