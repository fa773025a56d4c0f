/*
 * Runs when the player dies. It marks the save as resuming from build-up, freezes camera movement,
 * and starts a saturation lerp whose completion callback picks the next window. In Endless mode it
 * opens the faith window, resets heritage, sets player level to 0 and writes a post-death save;
 * closing that window resets the endless level count and saves unlock data. Otherwise it opens the
 * dead-info window. Both branches lerp brightness before EndAction, so the action stays running
 * until the player closes the window.
 */
using I2.Loc;
using NodeCanvas.Framework;
using UnityEngine;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Map;

namespace RensaNix.SyreTia.Procedure.Main.Actions
{
    public class ProcedureDeadScreen : ActionTask
    {
        private MovingCamera cameraM;
        private ControlUI3DCamera controlM;
        private DeadInfoUIManager deadUIM;
        private FaithUIManager faithUIM;
        private Player playerM;
        private BuildUpUIManager buildUIM;


        protected override string OnInit()
        {
            cameraM = GameDef.Get.Camera;
            controlM = GameManagerEntry.GetManager<ControlUI3DCamera>();
            deadUIM = GameManagerEntry.GetManager<DeadInfoUIManager>();
            faithUIM = GameManagerEntry.GetManager<FaithUIManager>();
            playerM = GameDef.Get.Player;
            buildUIM = GameManagerEntry.GetManager<BuildUpUIManager>();
            return base.OnInit();
        }

        protected override void OnExecute()
        {
            // This flag is set before any UI opens. It pairs with CleanLoadFromBuildUp in
            // ProcedureInit and IfLoadFromBuildUp in ProcedureMainMenu.
            SingletonBehaviour<LoadSave>.Instance.SetLoadFromBuildUp();
            cameraM.DisableMove();
            controlM.StartLerpSaturation(ShowDeadInfoUI);
        }

        private void ShowDeadInfoUI()
        {
            // This is the saturation lerp's callback, so the screen has finished desaturating
            // before either window opens.
            if (SingletonBehaviour<LoadSave>.Instance.Unlock.Cmode == (int)Mode.Endless)
            {
                faithUIM.SetWindowNative();
                faithUIM.SetWindowActive(BrightFaith, pass: false, bEnter: true);
                GameDef.Get.InitHeritageIns(false);
                playerM.Level = 0;
                buildUIM.SetAfterDead(true);
                SingletonBehaviour<LoadSave>.Instance.SaveAfterDead();
            }
            else
                deadUIM.SetWindowActive(Bright);
        }

        private void BrightFaith()
        {
            // 复活无限模式的第一关
            SingletonBehaviour<LoadSave>.Instance.Unlock.EndlessUpNewIns.LevelCount = 0;
            Debug.Log("#EndlessMode#LevelCount: " + SingletonBehaviour<LoadSave>.Instance.Unlock.EndlessUpNewIns.LevelCount);
            // Only unlock data is saved here, because the fuller SaveAfterDead already ran before
            // the faith window opened.
            SingletonBehaviour<LoadSave>.Instance.SaveUnlockOnly();
            controlM.StartLerpBrightNess(End);
        }

        private void Bright()
        {
            controlM.StartLerpBrightNess(End);
        }

        private void End()
        {
            EndAction(true);
        }
    }
}
