/*
 * Base part of the battle graph actions: OnInit caches the BattleManager and its player and enemy
 * entities in protected fields, which subclasses then use in their execute and stop steps.
 */
using NodeCanvas.Framework;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Procedure.Battle.Actions
{
    public abstract partial class BaseBattleProcedure : ActionTask
    {
        protected BattleManager _battleManager;
        protected PlayerEntity _player;
        protected EnemyEntity _monster;

        protected override string OnInit()
        {
            _battleManager = GameManagerEntry.GetManager<BattleManager>();
            _player = _battleManager.PlayerEntity;
            _monster = _battleManager.EnemyEntity;
            return base.OnInit();
        }
    }
}
