/*
 * Startup action that clears the build-up resume flag, loads the save and then calls
 * GameDef.NativeAllUI. It never calls EndAction, so the task stays running after it executes.
 */
using NodeCanvas.Framework;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Map;

namespace RensaNix.SyreTia.Procedure.Main.Actions
{
    public class ProcedureInit : ActionTask
    {
        protected override void OnExecute()
        {
            SingletonBehaviour<LoadSave>.Instance.CleanLoadFromBuildUp();
            SingletonBehaviour<LoadSave>.Instance.Load();
            GameDef.NativeAllUI();
        }
    }
}
