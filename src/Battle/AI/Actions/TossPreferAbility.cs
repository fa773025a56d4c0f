/*
 * Enemy AI action that tosses up to MaxDiceCount hand dice whose ability type is not Normal, in
 * hand order, using the same observable-coroutine pattern as the other toss actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using RensaNix.SyreTia.AI.Actions;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;
using System.Collections;

namespace RensaNix.SyreTia.Battle.AI.Actions
{
	public class TossPreferAbility : BaseAIAction
	{
		public int MaxDiceCount;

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
			int count = 0;
			// The candidate list is taken once before the loop and consumed from the front. Unlike
			// the total-point actions, count starts at zero, so dice already on site are not
			// counted.
			List<DiceEntity> dices = _monsterEntity.UsableHandDices.Where((DiceEntity dice) => dice.DiceAbility.Type != DiceAbilityType.Normal).ToList();
			while (CanTossDice() && count < MaxDiceCount && dices.Count > 0)
			{
				count++;
				yield return _monsterEntity.SelectDiceByAI(dices[0]);
				dices.RemoveAt(0);
			}
		}
	}
}
