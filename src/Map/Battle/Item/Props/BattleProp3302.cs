/*
 * Destroys every dice on both sites. For each dice on the enemy's site and then on the owner's, it
 * launches a projectile effect from the caster to that dice, and removes the dice with the Destroy
 * consume type once that effect completes. Every effect is started before any is awaited, so they
 * all play together. The coroutine then waits on each one in turn and finally refreshes both site
 * panels.
 */
using System.Collections;
using System.Collections.Generic;
using UniRx;
using RensaNix.SyreTia.Ability.Effects;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Map.Battle.Item.Props;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Map.Battle.Item.Props
{
    public class BattleProp3302 : BaseProp
    {
        private int _id = 3302;
        public override int Id => _id;

        protected override IEnumerator UseCoroutine()
        {
            List<ObservableYieldInstruction<Unit>> tasks = new List<ObservableYieldInstruction<Unit>>();

            // Walking from the last index keeps the unread indexes valid if a dice is removed
            // before the loop ends.
            for (int i = Enemy.SiteDices.Count - 1; i >= 0; i--)
            {
                // Declared inside the loop so each completion callback captures its own dice.
                DiceEntity siteDice = Enemy.SiteDices[i];
                // UniRx's ToYieldInstruction subscribes when it is created, so the effect starts
                // here rather than at the later yield.
                ObservableYieldInstruction<Unit> task = CastEffect(EffectMode.Projectile,
                    new EffectTarget[] {EffectTarget.Caster, EffectTarget.DynamicTarget},
                    new string[] {"DiceAbility_6_b", "DiceAbility_6_c"},
                    new float[] {0.4f, 0},
                    siteDice.GetEffectRoot())
                    .ToObservable(false)
                    .DoOnCompleted(() => Enemy.RemoveSiteDice(siteDice, DiceEntity.DiceConsumeType.Destroy))
                    .ToYieldInstruction();
                tasks.Add(task);
            }

            for (int i = Owner.SiteDices.Count - 1; i >= 0; i--)
            {
                DiceEntity siteDice = Owner.SiteDices[i];
                ObservableYieldInstruction<Unit> task = CastEffect(EffectMode.Projectile,
                    new EffectTarget[] {EffectTarget.Caster, EffectTarget.DynamicTarget},
                    new string[] {"DiceAbility_6_b", "DiceAbility_6_c"},
                    new float[] {0.4f, 0},
                    siteDice.GetEffectRoot())
                    .ToObservable(false)
                    .DoOnCompleted(() => Owner.RemoveSiteDice(siteDice, DiceEntity.DiceConsumeType.Destroy))
                    .ToYieldInstruction();
                tasks.Add(task);
            }

            foreach (var yieldInstruction in tasks)
                yield return yieldInstruction;
            
            Enemy.UIForm.UpdateSiteUI();
            Owner.UIForm.UpdateSiteUI();
        }
    }
}
