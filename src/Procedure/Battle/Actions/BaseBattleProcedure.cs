/*
 * Shared base for battle state-machine actions. OnInit caches the battle manager and its player
 * and enemy entities for subclasses, which can override ExecuteCoroutine and finish with
 * CheckAndEndAction.
 */
using System.Collections;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Procedure.Battle.Actions
{
    public class BaseBattleProcedure : ActionTask<FSMOwner>
    {
        protected BattleManager _battleManager;
        protected PlayerEntity _player;
        protected EnemyEntity _monster;
        
        protected override string OnInit()
        {
            _battleManager = GameManagerEntry.GetManager<BattleManager>();
            _player = _battleManager.PlayerEntity;
            _monster = _battleManager.EnemyEntity;
            
            // Returning null tells NodeCanvas that initialisation succeeded.
            return null;
        }
        
        protected virtual IEnumerator ExecuteCoroutine()
        {
            yield break;
        }

        protected void CheckAndEndAction()
        {
            // Ending only while running means repeated calls after the action has finished do
            // nothing.
            if (isRunning)
            {
                EndAction();
            }
        }
    }
}
