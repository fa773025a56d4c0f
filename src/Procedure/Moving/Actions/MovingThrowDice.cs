/*
 * Throws the dice, and when the throw's callback fires, calls SetMoveOrStop before ending the
 * action, so the move-or-stop choice is made before the graph moves on.
 */
using NodeCanvas.Framework;
using RensaNix.SyreTia.Map;

namespace RensaNix.SyreTia.Procedure.Moving.Actions
{
    public class MovingThrowDice: ActionTask
    {
        private Player playerM;
        protected override string OnInit()
        {
            playerM = GameDef.Get.Player;
            return base.OnInit();
        }

        protected override void OnExecute()
        {
            playerM.ThrowDice(End);
        }

        private void End()
        {
            playerM.SetMoveOrStop();
            EndAction(true);
        }
    }
}
