/*
 * Registers a task on the player, tagged for the TakeDamage timing, that each time it runs adds a
 * persistent flat reduction to the enemy's Attack attribute, sized as a fraction of the enemy's
 * current Attack.
 */
using System.Collections;
using RensaNix.SyreTia.Ability.Effects;
using RensaNix.SyreTia.Ability.Passive;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Map.Battle.Item.Props
{
    /// <summary>
    /// 挤压
    /// </summary>
    public class BattleProp3102 : BaseProp
    {
        private float _damageTaken;
        public override int Id => 3102;

        public override void ParseParameters()
        {
            CheckParameters(1);
            _damageTaken = Parameters[0];
        }

        protected override IEnumerator UseCoroutine()
        {
            // The first argument is 1000, the type is EveryRound and the execution time is
            // TakeDamage. The task is added to the owner's manager, not the enemy's.
            RoundTask task = new RoundTask(1000, HandleTakeDamage, RoundTaskType.EveryRound,
                RoundTaskExecuteTime.TakeDamage);
            Owner.RoundTaskManager.AddTask(task);
            
            yield return CastEffect(EffectMode.CastEffect, new[] { EffectTarget.Owner },
                new[] { "Rune_3101_c" }, new[] { 0f }, null);
        }

        /// <summary>
        /// Waits one frame and then builds the modifier from the enemy's Attack at that moment. The
        /// enemy is reached through Owner.Enemy rather than the Enemy property.
        /// </summary>
        IEnumerator HandleTakeDamage()
        {
            yield return null;
            RoleAttribute damageAttr = Owner.Enemy.RoleState.GetAttribute(AttributeName.Attack);
            // The product is truncated toward zero and then negated. For example, with Attack 15
            // and _damageTaken 0.1, 15 × 0.1 = 1.5, which truncates to 1, giving a flat modifier
            // of -1. A product below 1 gives 0.
            AttributeModifier modifier = new AttributeModifier(-(int)(Owner.Enemy.RoleState.Attack * _damageTaken), 0, Modifier.Persistent);
            damageAttr.AddModifier(ModifierType.Round, modifier);
        }
    }
}
