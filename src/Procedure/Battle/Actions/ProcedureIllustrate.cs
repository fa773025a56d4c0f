/*
 * In the learning level, shows one of two illustration panels for two specific enemy ids and ends
 * when the panel is closed. For any other enemy, or outside the learning level, it ends at once.
 */
using NodeCanvas.Framework;
using UnityEngine;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Map.GameFramework.Pool;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.UI;

namespace RensaNix.SyreTia.Procedure.Battle.Actions
{
    public class ProcedureIllustrate : BaseBattleProcedure
    {
        protected override void OnExecute()
        {
            if (!_battleManager.IsLearnLevel || ((_monster.TrueId != 999) && (_monster.TrueId != 1000)))
            {
                EndAction();
                return;
            }

            if (_monster.TrueId == 999)
            {
                var tips = _battleManager.UIFormBattle.UIBattleIllustration;
                tips.CloseAction = EndAction;
                tips.Show();
            }
            else
            {
                var ui = _battleManager.UIFormBattle.UIBattleIllustration2;
                ui.CloseAction = EndAction;
                ui.Show(0);
            }
        }

        protected override void OnStop()
        {
            // Both close callbacks are cleared on stop, so closing a panel later does not call
            // EndAction on this finished action.
            var ui1 = _battleManager.UIFormBattle.UIBattleIllustration;
            ui1.CloseAction = null;
            var ui2 = _battleManager.UIFormBattle.UIBattleIllustration2;
            ui2.CloseAction = null;
        }
    }
}
