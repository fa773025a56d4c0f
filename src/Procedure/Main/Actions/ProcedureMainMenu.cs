/*
 * Main-menu entry action. It loads game data, records both start times, then writes GotoBuild to
 * the owner blackboard for the graph to branch on. When the save is flagged as resuming from
 * build-up, it also calls NativeAllUI, stores LoadBuildUpType as GotoBuildDead and loads the
 * build-up state. Otherwise only GotoBuild is written, as false.
 */
using NodeCanvas.Framework;
using UnityEngine;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Map;

namespace RensaNix.SyreTia.Procedure.Main.Actions
{
    public class ProcedureMainMenu : ActionTask
    {
        protected override void OnExecute()
        {
            GameManagerEntry.GetManager<DataManager>().LoadData();
            SingletonBehaviour<LoadSave>.Instance.SetStartTimeAll();
            SingletonBehaviour<LoadSave>.Instance.SetStartTimeLive();
            if (SingletonBehaviour<LoadSave>.Instance.IfLoadFromBuildUp())
            {
                GameDef.NativeAllUI();
                ownerBlackboard.SetValue("GotoBuild", true);
                ownerBlackboard.SetValue("GotoBuildDead", SingletonBehaviour<LoadSave>.Instance.LoadBuildUpType());
                SingletonBehaviour<LoadSave>.Instance.LoadBuildUp();
            }
            else
            {
                ownerBlackboard.SetValue("GotoBuild", false);
            }

            EndAction(true);
        }
    }
}
