/*
 * Runs on leaving a board event. If ContinueMonsters is null or empty, or battle is being avoided,
 * the board's event seed is cleared and saved. Otherwise the seed is kept while queued monsters
 * remain for MovingBeforeIdle, which checks the inverse condition. The action always ends with
 * success.
 */
using NodeCanvas.Framework;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map;

namespace RensaNix.SyreTia.Procedure.Main.Actions
{
    public class ProcedureLeaveEvent : ActionTask
    {
        private BoardManager boardM;

        
        protected override string OnInit()
        {
            boardM = GameManagerEntry.GetManager<BoardManager>();
            return base.OnInit();
        }

        protected override void OnExecute()
        {
            var monsterIds = GameDef.Get.ContinueMonsters;
            if (monsterIds == null || monsterIds.Count == 0 || GameDef.Get.IsAvoidBattle)
            {
                boardM.CleanEvtSeedAndSave();
            }
            
            EndAction(true);
        }
    }
}
