/*
 * When drawn, applies a physical effect of minus the owner's current attack to the owner itself,
 * then waits for its parse effect.
 */
using System.Collections;
using RensaNix.SyreTia.Ability;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    public class DiceAbility206 : BaseDiceAbility
    {
        public override DiceAbilityType Type => DiceAbilityType.DiceAbility206;

        public override IEnumerator OnCardDraw()
        {
            Owner.TakePhysicalEffect(-Owner.RoleState.Attack);
            yield return CastParseEffect();
        }
    }
}
