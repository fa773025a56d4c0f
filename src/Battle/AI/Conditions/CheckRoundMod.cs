/*
 * Condition that passes on rounds whose count is a multiple of ModNum, e.g. ModNum 3 passes at
 * round 6; ModNum must be non-zero, or the modulo throws.
 */
using RensaNix.SyreTia.GameFramework.Base;

namespace RensaNix.SyreTia.Battle.AI.Conditions
{
    public class CheckRoundMod : BaseAICondition
    {
        public int ModNum;

        protected override bool OnCheck()
        {
            var battleManager = GameManagerEntry.GetManager<BattleManager>();
            return battleManager.RoundCount % ModNum == 0;
        }

        protected override string info
        {
            get { return string.Format("回合是{0}的倍数", ModNum); }
        }
    }
}
