/*
 * Sends the player along its current path and ends the action with success only when
 * StartToMoveByPath invokes its completion callback.
 */
using NodeCanvas.Framework;
using RensaNix.SyreTia.Map;

namespace RensaNix.SyreTia.Procedure.Moving.Actions
{
    public class MovingStartMoving:ActionTask
    {
        private Player playerM;
        protected override string OnInit()
        {
            playerM = GameDef.Get.Player;
            return base.OnInit();
        }

        protected override void OnExecute()
        {
            playerM.StartToMoveByPath(End);
        }
        

        private void End()
        {
            EndAction(true);
        }
    }
}
