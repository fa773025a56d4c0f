/*
 * Enemy AI action that tosses dice picked by Order while its evaluated site total is at most
 * Percent of the player's hand total with replenish and fewer than MaxCount dice are counted. The
 * coroutine runs through an observable that ends the action on completion, and OnStop disposes it.
 */
using System;
using System.Collections;
using UniRx;
using RensaNix.SyreTia.AI.Actions;

namespace RensaNix.SyreTia.Battle.AI.Actions
{
	public class TossOverHandTotalPoint : BaseAIAction
	{
		public float Percent;

		public int MaxCount;

		public AIConstant.TossDiceOrder Order;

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
			int count = _monsterEntity.SiteDices.Count;
			// With Percent 0.8 and a player total of 20, tossing continues while the site total is
			// 16 or less.
			while (CanTossDice() && (count < MaxCount && _monsterEntity.GetEvaluateSiteTotalPoint() <= _playerEntity.EvaluateHandTotalPointWithReplenish() * Percent))
			{
				count++;
				var card = GetCardAccordingToOrder(Order);
				yield return _monsterEntity.SelectDiceByAI(card);
			}
		}

		protected override string info
		{
			get
			{
				return string.Format(">对手总数{0}%，最多{1}张，{2}", Percent * 100f, MaxCount, Order);
			}
		}
	}
}
