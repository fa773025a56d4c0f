/*
 * AI condition that is true when at least one monster hand dice has an ability whose Id equals
 * AbilityId.
 */
using System.Linq;

namespace RensaNix.SyreTia.Battle.AI.Conditions
{
    public class HasSpecificDice : BaseAICondition
    {
        public int AbilityId;

        protected override bool OnCheck()
        {
            return _monsterEntity.HandDices.Any(dice => dice.DiceAbility.Id == AbilityId);
        }

        protected override string info => $"有{AbilityId}技能骰子";
    }
}
