/*
 * Enemy AI action that keeps tossing hand dice, skipping any whose ability id equals
 * ExceptAbilityId, while its site total stays at or under Percent of the player's hand total with
 * replenish. The work runs as a coroutine wrapped in an observable: completion ends the action,
 * and OnStop disposes the subscription to cut it short.
 */
using System;
using System.Collections;
using System.Linq;
using UniRx;
using RensaNix.SyreTia.AI.Actions;

namespace RensaNix.SyreTia.Battle.AI.Actions
{
	public class TossOverHandExceptAbility : BaseAIAction
	{
		public float Percent;

		public int MaxCount;

		public AIConstant.TossDiceOrder Order;

		public int ExceptAbilityId;

		private IDisposable _disposable;

		protected override void OnExecute()
		{
			base.OnExecute();
			_disposable = ObservableExtensions.Subscribe(Observable.DoOnCompleted(Observable.ToObservable(ActionCoroutine()), EndAction));
		}

		protected override void OnStop()
		{
			if (_disposable != null)
			{
				_disposable.Dispose();
			}
		}

		protected override IEnumerator ActionCoroutine()
		{
			// Counting starts from the dice already on site, so MaxCount caps the site total, e.g.
			// 2 on site and MaxCount 4 allow at most 2 tosses.
			int count = _monsterEntity.SiteDices.Count;
			while (CanTossDice() && (count < MaxCount && _monsterEntity.GetEvaluateSiteTotalPoint() <= _playerEntity.EvaluateHandTotalPointWithReplenish() * Percent))
			{
				count++;
				// The filtered list is rebuilt from the current UsableHandDices on every pass.
				var diceEntities = (from dice in _monsterEntity.UsableHandDices
					where dice.DiceAbility.Id != ExceptAbilityId
					select dice).ToList();
				if (diceEntities.Count == 0)
				{
					break;
				}
				var selectDice = GetDiceByOrder(diceEntities, Order);
				yield return _monsterEntity.SelectDiceByAI(selectDice);
			}
		}

		protected override string info
		{
			get
			{
				return string.Format(">对手总数{0}%\n最多{1}张，{2}, 排除{3}技能",
					Percent * 100f,
					MaxCount,
					Order,
					ExceptAbilityId
				);
			}
		}
	}
}
