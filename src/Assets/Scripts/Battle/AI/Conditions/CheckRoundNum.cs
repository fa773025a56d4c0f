/*
 * Condition that passes while the battle's round count is at most Round, inclusive, e.g. Round 3
 * passes at RoundCount 3 and fails at 4; it fetches BattleManager on each check.
 */
using RensaNix.SyreTia.Battle.AI.Conditions;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.GameFramework.Base;

namespace RensaNix.SyreTia.Assets.Scripts.Battle.AI.Conditions
{
	public class CheckRoundNum : BaseAICondition
	{
		public int Round;

		protected override bool OnCheck()
		{
			var battleManager = GameManagerEntry.GetManager<BattleManager>();
			return battleManager.RoundCount <= Round;
		}

		protected override string info
		{
			get
			{
				return string.Format("回合数<={0}", Round);
			}
		}
	}
}
