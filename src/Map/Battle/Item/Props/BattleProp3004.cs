/*
 * Picks either the player or the enemy at random, orients a coin effect toward the choice, waits
 * 0.85 s and then applies a true effect equal to the negated current Hp of the chosen role.
 */
using System.Collections;
using UniRx;
using RensaNix.SyreTia.Ability.Effects;
using RensaNix.SyreTia.Utility;
using UnityEngine;

namespace RensaNix.SyreTia.Map.Battle.Item.Props
{
    public class BattleProp3004 : BaseProp
    {
        public override int Id => 3004;

        protected override IEnumerator UseCoroutine()
        {
            // An index of 0 selects Owner; any other value selects Enemy.
            int targetIndex = ZzRandom.Range(0, 2);
            var target = targetIndex == 0 ? Owner : Enemy;
            // The effect is started here as a yield instruction but not yet awaited, so the sprite
            // can be adjusted while it plays.
            var instruction = CastEffect(EffectMode.CastEffect, new[] { EffectTarget.Center },
                    new[] { "Rune_3004_c" }, new[] { 0.85f }, null)
                .ToYieldInstruction();

            // This reads the newest spawn as index 0, so it relies on the spawn having happened
            // before the instruction is first waited on, and on the list holding no older entries.
            Transform jinbi = EffectInstances[0].transform.RecursiveFind("jinbi");
            Vector3 localScale = jinbi.localScale;
            // Mathf.Abs makes the result independent of the instance's previous sign. A reused
            // pooled instance therefore ends up positive for Owner and negative for Enemy,
            // whatever its earlier scale.
            localScale.y = targetIndex == 0 ? Mathf.Abs(localScale.y) : -Mathf.Abs(localScale.y);
            jinbi.localScale = localScale;

            yield return instruction;
            // Hp is read after the full 0.85 s wait.
            target.TakeTrueEffect(-target.RoleState.Hp);
        }
    }
}
