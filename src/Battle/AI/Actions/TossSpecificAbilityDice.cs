/*
 * Enemy AI action that tosses up to DiceCount.value hand dice whose ability id equals
 * DiceAbilityId, choosing among the matches by Order, and ends when the coroutine completes.
 */
using System;
using System.Linq;
using NodeCanvas.Framework;
using UniRx;
using RensaNix.SyreTia.AI.Actions;
using RensaNix.SyreTia.Dice;
using System.Collections;

namespace RensaNix.SyreTia.Battle.AI.Actions
{
	public class TossSpecificAbilityDice : BaseAIAction
	{
		/// <summary>
		/// A NodeCanvas BBParameter, so the count can come from a graph variable.
		/// </summary>
		public BBParameter<int> DiceCount;

		public int DiceAbilityId;

		public AIConstant.TossDiceOrder Order;

		private IDisposable _disposable;

		protected override void OnExecute()
		{
			base.OnExecute();
			_disposable = ObservableExtensions.Subscribe(Observable.DoOnCompleted(Observable.ToObservable(ActionCoroutine()), EndAction));
		}

		protected override IEnumerator ActionCoroutine()
		{
			int counter = 0;
			while (CanTossDice() && counter < DiceCount.value)
			{
				// Matches are recomputed from UsableHandDices on every pass. An empty match list
				// breaks out, because counter would otherwise never advance and the loop would not
				// end.
				var entities = _monsterEntity.UsableHandDices.Where((DiceEntity diceEntity) => diceEntity.DiceAbility.Id == DiceAbilityId).ToList();
				if (entities.Count > 0)
				{
					counter++;
					yield return _monsterEntity.SelectDiceByAI(GetDiceByOrder(entities, Order));
				} else
                {
					break;
                }
			}
		}

		protected override void OnStop()
		{
			if (_disposable != null)
			{
				_disposable.Dispose();
			}
		}

		protected override string info
		{
			get
			{
				return string.Format("抛{0}个{1}", DiceCount, DiceAbilityId);
			}
		}
	}
}
