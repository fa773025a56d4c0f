using NodeCanvas.Framework;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Map;

namespace RensaNix.SyreTia.Procedure.Main.Actions
{
    /// <summary>
    /// After the level's boss the player goes up a level and the endless count goes on. From the
    /// last level (MaxLevel, or MaxLevelInEndless in endless mode) the level wraps to 0 and
    /// PassAll leads to the pass summary; otherwise the next level is saved for the build-up after
    /// a level, so the tutorial (level -1) goes on to level 0.
    /// </summary>
    public class ProcedureNextLevel : ActionTask
    {
        protected override void OnExecute()
        {
            var playerM = GameDef.Get.Player;
            var loadSave = SingletonBehaviour<LoadSave>.Instance;
            int maxLevel = loadSave.IfEndlessMode() ? GameDef.Get.MaxLevelInEndless : GameDef.Get.MaxLevel;
            bool passAll = playerM.Level == maxLevel - 1;

            loadSave.Unlock.PlusLevelCount();
            // The class's clear of this level counts towards its second active ability.
            loadSave.Unlock.PlayerPassCountPlus();
            playerM.Level++;
            if (!passAll)
            {
                // As after a death, a run quit before its build-up goes there when continued.
                loadSave.SetLoadFromBuildUp();
                loadSave.SaveNextLevel();
            }
            ownerBlackboard.SetValue("PassAll", passAll);
            EndAction(true);
        }
    }
}
