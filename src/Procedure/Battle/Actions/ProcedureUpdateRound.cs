/*
 * Increments the battle's round count, shows the next-round tip, and after one second hides it and
 * ends the action.
 */
using System;
using NodeCanvas.Framework;
using UniRx;
using RensaNix.SyreTia.Battle;

namespace RensaNix.SyreTia.Procedure.Battle.Actions
{
    public class ProcedureUpdateRound : BaseBattleProcedure
    {
        protected override void OnExecute()
        {
            _battleManager.RoundCount++;
            _battleManager.UIFormBattle.ShowNextRoundTips();
            // The timer subscription is not stored, so the one-second delay always runs to
            // completion.
            Observable.Timer(TimeSpan.FromSeconds(1)).Subscribe(_ =>
            {
                _battleManager.UIFormBattle.HideNextRoundTips();
                EndAction();
            });
        }
    }
}
