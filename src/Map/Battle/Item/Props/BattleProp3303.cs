/*
 * Destroys every dice in both hands. Each of the enemy's hand dice, then each of the owner's, gets
 * a projectile effect from the caster to the dice, and the dice is removed with the Destroy
 * consume type when that effect completes. The effects run together because all of them start
 * before the first wait. After every one finishes, both hands' dice UI are refreshed.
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
    public class BattleProp3303 : BaseProp
    {
        private int _id = 3303;
        public override int Id => _id;

        protected override IEnumerator UseCoroutine()
        {
            List<ObservableYieldInstruction<Unit>> tasks = new List<ObservableYieldInstruction<Unit>>();
            // Iterating from the end keeps the remaining indexes valid should a removal happen
            // while the loop is still running.
            for (int i = Enemy.HandDices.Count - 1; i >= 0; i--)
            {
                // A fresh variable on each pass gives each removal callback its own dice rather
                // than the last one.
                DiceEntity handDice = Enemy.HandDices[i];
                ObservableYieldInstruction<Unit> task = CastEffect(EffectMode.Projectile,
                    new EffectTarget[] {EffectTarget.Caster, EffectTarget.DynamicTarget},
                    new string[] {"DiceAbility_6_b", "DiceAbility_6_c"},
                    new float[] {0.4f, 0},
                    handDice.GetEffectRoot())
                    .ToObservable(false)
                    .DoOnCompleted(() => Enemy.RemoveHandDice(handDice, DiceEntity.DiceConsumeType.Destroy))
                    .ToYieldInstruction();
                tasks.Add(task);
            }

            for (int i = Owner.HandDices.Count - 1; i >= 0; i--)
            {
                DiceEntity handDice = Owner.HandDices[i];
                ObservableYieldInstruction<Unit> task = CastEffect(EffectMode.Projectile,
                    new EffectTarget[] {EffectTarget.Caster, EffectTarget.DynamicTarget},
                    new string[] {"DiceAbility_6_b", "DiceAbility_6_c"},
                    new float[] {0.4f, 0},
                    handDice.GetEffectRoot())
                    .ToObservable(false)
                    .DoOnCompleted(() => Owner.RemoveHandDice(handDice, DiceEntity.DiceConsumeType.Destroy))
                    .ToYieldInstruction();
                tasks.Add(task);
            }

            // Waiting in list order still ends only after the slowest effect, since all of them
            // were already running.
            foreach (var yieldInstruction in tasks)
                yield return yieldInstruction;
            
            Enemy.UpdateHandDicesUI(true, true);
            Owner.UpdateHandDicesUI(true, true);
        }
    }
}
