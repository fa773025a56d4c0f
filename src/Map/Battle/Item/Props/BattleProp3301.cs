/*
 * Replaces the ability of every die in the enemy's hand with the enemy's first Normal dice ability
 * and refreshes the hand UI.
 */
using System.Collections;
using System.Linq;
using RensaNix.SyreTia.Ability;
using UnityEngine;

namespace RensaNix.SyreTia.Map.Battle.Item.Props
{
    public class BattleProp3301 : BaseProp
    {
        public override int Id => 3301;

        protected override IEnumerator UseCoroutine()
        {
            // First throws if the enemy has no ability of type Normal.
            var ability = Enemy.RoleState.DiceAbilities.First(dice => dice.Type == DiceAbilityType.Normal);
            // ToList takes a snapshot, so the loop does not walk the live hand while the dice
            // change.
            foreach (var dice in Enemy.HandDices.ToList()) dice.ChangeAbility(ability);
            Enemy.UpdateHandDicesUI(true, true);
            yield break;
        }
    }
}
