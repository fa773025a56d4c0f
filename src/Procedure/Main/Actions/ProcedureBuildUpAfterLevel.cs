/*
 * Does the same as ProcedureBuildUp but opens the build-up window with false as its flag. The
 * loading UI is set native first, and the action ends only through End.
 */
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using UnityEngine;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.UI;

namespace RensaNix.SyreTia.Procedure.Main.Actions
{
    public class ProcedureBuildUpAfterLevel : ActionTask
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
            // The false argument is the only difference from ProcedureBuildUp; completion still
            // waits on the window calling End.
            buildUIM.SetWindowActive(End, false);
        }
        
        private void End()
        {
            EndAction(true);
        }
    }
}
