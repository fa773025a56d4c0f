/*
 * Level-clear action. It records the pass and hard-level achievements in unlock data, sets player
 * level to 0 and writes the post-death save. It then opens the faith next-round window in Endless
 * mode or the pass-info window otherwise. Either window's callback starts a brightness lerp whose
 * completion ends the action, so the action stays running until the player closes the window.
 */
using I2.Loc;
using NodeCanvas.Framework;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Map;

namespace RensaNix.SyreTia.Procedure.Main.Actions
{
    public class ProcedurePassInfo : ActionTask
    {
        private Player playerM;
        private PassInfoUIManager passUIM;
        private FaithUIManager faithUIM;
        private SteamUtils steamU;
        
        private ControlUI3DCamera controlM;

        protected override string OnInit()
        {
            playerM = GameDef.Get.Player;
            passUIM = GameManagerEntry.GetManager<PassInfoUIManager>();
            faithUIM = GameManagerEntry.GetManager<FaithUIManager>();
            controlM = GameManagerEntry.GetManager<ControlUI3DCamera>();
            return base.OnInit();
        }

        protected override void OnExecute()
        {
            ShowPassInfoUI();
        }

        private void ShowPassInfoUI()
        {
            SingletonBehaviour<LoadSave>.Instance.Unlock.AddPassInfo();
            SingletonBehaviour<LoadSave>.Instance.Unlock.HardLevelAchieveUnlock();
            // Level is reset before SaveAfterDead, so the written save holds level 0.
            playerM.Level = 0;
            SingletonBehaviour<LoadSave>.Instance.SaveAfterDead();
            
            if (SingletonBehaviour<LoadSave>.Instance.IfEndlessMode())
            {
                // The faith window is reset with SetWindowNative before opening, as in
                // ProcedureDeadScreen's Endless branch.
                faithUIM.SetWindowNative();
                faithUIM.OpenNextRound(Bright);
            }
            else
            {
                passUIM.SetWindowActive(Bright);
            }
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
