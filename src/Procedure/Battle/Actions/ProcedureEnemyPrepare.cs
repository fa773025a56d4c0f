/*
 * Prepares the enemy's turn. It marks the stage as the monster turn, may apply a fury attack
 * modifier to a boss or elite enemy, then either spends one skipped round or replenishes the
 * enemy's dice. The work runs as a coroutine whose completion ends the action and whose
 * subscription OnStop disposes.
 */
using System;
using System.Collections;
using NodeCanvas.Framework;
using UniRx;
using UnityEngine;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.Map;
using RensaNix.SyreTia.Map.GameFramework.Pool;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Procedure.Battle.Actions
{
    public class ProcedureEnemyPrepare : ActionTask
    {
        private BattleManager _battleManager;
        private EnemyEntity _enemyEntity;
        private IDisposable _disposable;
        private PoolManager _poolManager;

        protected override string OnInit()
        {
            _poolManager = GameManagerEntry.GetManager<PoolManager>();
            _battleManager = GameManagerEntry.GetManager<BattleManager>();
            _enemyEntity = _battleManager.EnemyEntity;
            return base.OnInit();
        }

        protected override void OnExecute()
        {
            Debug.Log("ProcedureEnemyPrepare");
            _battleManager.SetStage(BattleStage.MonsterTurn);
            _disposable = ExecuteCoroutine().ToObservable().DoOnCompleted(EndAction).DoOnError(Debug.Log).Subscribe();
        }

        protected override void OnStop()
        {
            Debug.Log("ProcedureEnemyPrepare Stop");
            if (_disposable == null)
                return;
            _disposable.Dispose();
        }

        private IEnumerator ExecuteCoroutine()
        {
            var mode = (Mode) LoadSave.Instance.Unlock.Cmode;
            var battleConfig = GameManagerEntry.GetManager<BattleConfig>();
            // Fury applies only outside Normal mode and only on the round whose RoundCount equals
            // FuryRound exactly. With FuryRound 3 it fires in round 3 and not in round 4;
            // RoundCount starts at 1 when a battle starts.
            if (battleConfig.FuryRound == _battleManager.RoundCount && mode != Mode.Normal)
            {
                if (_enemyEntity.MonsterState.IsBoss() || _enemyEntity.MonsterState.IsElite())
                {
                    _poolManager.Spawn("ViolentTips", _enemyEntity.UIForm.EffectRoot);
                    yield return new WaitForSeconds(1f);
                    var attackAttr = _enemyEntity.RoleState.GetAttribute(AttributeName.Attack);
                    // The modifier is built from the enemy's Attack value at this moment and added
                    // as a Round-type modifier. It sits between two one-second pauses that follow
                    // the spawned tip effect.
                    var modifier = new AttributeModifier(_enemyEntity.RoleState.Attack, 0, Modifier.Persistent);
                    attackAttr.AddModifier(ModifierType.Round, modifier);
                    yield return new WaitForSeconds(1f);
                }
            }

            // A pending skip replaces the draw. With SkipRound at 2, replenishing is skipped in
            // this and the next prepare step, and dice are replenished again in the one after.
            if (_enemyEntity.SkipRound > 0)
            {
                _enemyEntity.SkipRound -= 1;
            }
            else
            {
                yield return _enemyEntity.ReplenishDices(_enemyEntity.DiceSupplier.ReplenishAmount,
                    DrawCardType.Normal);
            }
        }
    }
}
