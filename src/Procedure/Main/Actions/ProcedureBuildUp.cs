/*
 * Switches the loading UI window to its native setting and opens the build-up window with true as
 * its flag. The action ends successfully only when that window invokes the End callback.
 */
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Procedure.Main.Actions
{
    public class ProcedureBuildUp : ActionTask
    {
        private LoadingUIManager loadUIM;
        private BuildUpUIManager buildUIM;

        protected override string OnInit()
        {
            loadUIM = GameManagerEntry.GetManager<LoadingUIManager>();
            buildUIM = GameManagerEntry.GetManager<BuildUpUIManager>();
            return base.OnInit();
        }

        protected override void OnExecute()
        {
            loadUIM.SetWindowNative();
            // Passing End keeps this action running until the build-up window reports it is done.
            buildUIM.SetWindowActive(End, true);
        }

        private void End()
        {
            EndAction(true);
        }
    }
}
