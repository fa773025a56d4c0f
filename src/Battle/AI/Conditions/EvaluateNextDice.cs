/*
 * AI condition that only runs when the monster may toss a dice. It picks a hand dice by Order and
 * writes that dice's index into the DiceIndex blackboard parameter. It then compares the monster's
 * site total plus that dice's evaluated point against the player's site total scaled by
 * ComparePercent.
 */
using NodeCanvas.Framework;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.AI.Conditions
{
    public class EvaluateNextDice : BaseAICondition
    {
        public AIConstant.TossDiceOrder Order;
        public AIConstant.Comparison Comparison;
        public BBParameter<int> DiceIndex;
        public float ComparePercent;

        protected override bool OnCheck()
        {
            if (CanTossDice())
            {
                var index = GetDiceIndexAccordingToOrder(Order);
                // The index is written before the comparison, so it is kept even when the check
                // returns false.
                DiceIndex.value = index;
                var diceEntity = _monsterEntity.UsableHandDices[index];
                var monsterPoint =
                    _monsterEntity.GetEvaluateSiteTotalPoint() + diceEntity.GetEvaluatePoint();
                var playerPoint = _playerEntity.GetEvaluateSiteTotalPoint();
                switch (Comparison)
                {
                    case AIConstant.Comparison.Less:
                        // The scaled player total is truncated toward zero. For example, 10 * 0.75
                        // = 7.5 becomes 7, so a monster total of 7 is not Less but Equal.
                        return monsterPoint < (int)(playerPoint * ComparePercent);
                    case AIConstant.Comparison.Greater:
                        return monsterPoint > (int)(playerPoint * ComparePercent);
                    case AIConstant.Comparison.Equal:
                        return monsterPoint == (int)(playerPoint * ComparePercent);
                }
            }

            // This is reached when tossing is not allowed or when Comparison holds a value no case
            // handles.
            return false;
        }

        protected override string info =>
            $"评估{RoleType.Monster} {Comparison} {RoleType.Player}";
    }
}
