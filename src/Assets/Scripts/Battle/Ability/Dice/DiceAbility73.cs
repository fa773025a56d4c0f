/*
 * After each toss of this die, forces its base point to its minimum on odd rounds and its maximum
 * on even rounds. It has no parameters and no cast step.
 */
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.Ability.Dice
{
    public class DiceAbility73 : BaseDiceAbility
    {

        public override DiceAbilityType Type { get { return DiceAbilityType.DiceAbility73; } }

        public override void AfterDiceToss(Role.RoleEntity role, DiceEntity diceEntity)
        {
            if (IsOddRound())
                diceEntity.SetBasePoint(diceEntity.MinPoint, false);
            else
                diceEntity.SetBasePoint(diceEntity.MaxPoint, false);
        }

        /// <summary>
        /// RuntimeDesc shows the odd/even rule through GetOddEventDesc instead of parameter values.
        /// </summary>
        public override string RuntimeDesc => ConstructSpecialDesc(GetOddEventDesc());
    }

}
