/*
 * Enemy AI action that tosses dice until the site holds DiceCount dice or reaches TotalPoint. It
 * refuses any die that would overshoot TotalPoint by more than EvaluateOver.
 */
using System;
using System.Collections;
using UniRx;
using RensaNix.SyreTia.AI.Actions;

namespace RensaNix.SyreTia.Battle.AI.Actions
{
	public class TossReachPoint : BaseAIAction
	{
		public int DiceCount;

		public int TotalPoint;

		public int EvaluateOver;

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
			_monsterEntity.EvaluateWin();
			int count = 1;
			while (CanTossDice())
			{
				if (_monsterEntity.SiteDices.Count >= DiceCount || _monsterEntity.GetEvaluateSiteTotalPoint() >= TotalPoint)
				{
					break;
				}
				// The first toss picks FromMaxToMin and later ones FromMinToMax; count rises only
				// after a toss is made.
				AIConstant.TossDiceOrder order = ((count != 1) ? AIConstant.TossDiceOrder.FromMinToMax : AIConstant.TossDiceOrder.FromMaxToMin);
				var dice = GetCardAccordingToOrder(order);
				// E.g. TotalPoint 15, EvaluateOver 2 and site 10: a die worth 8 gives 18 > 17 and
				// stops the loop, while one worth 6 is tossed.
				if (dice.GetEvaluatePoint() + _monsterEntity.GetEvaluateSiteTotalPoint() > TotalPoint + EvaluateOver)
				{
					break;
				}
				yield return _monsterEntity.SelectDiceByAI(dice);
				count++;
			}
		}
	}
}
