/*
 * Enemy AI action that tosses the usable hand die at DiceIndex and then ends with the configured
 * Result. When no toss is possible, it ends at once with that same Result.
 */
using System;
using NodeCanvas.Framework;
using UniRx;

namespace RensaNix.SyreTia.AI.Actions
{
	public class TossSpecificDice : BaseAIAction
	{
		public enum TossDiceResult
		{
			Success,
			Fail
		}

		public BBParameter<int> DiceIndex;

		public TossDiceResult Result;

		private IDisposable _disposable;

		protected override void OnExecute()
		{
			base.OnExecute();
			// An index at or past the end skips the toss. Either branch ends with Result, so
			// success never depends on whether a toss actually happened.
			if (CanTossDice() && _monsterEntity.UsableHandDices.Count > DiceIndex.value)
			{
				_disposable = Observable.ToObservable(_monsterEntity.SelectDiceByAI(_monsterEntity.UsableHandDices[DiceIndex.value])).Subscribe(delegate (UniRx.Unit _)
				{
                    EndAction(Result == TossDiceResult.Success);
				});
			}
			else
			{
				EndAction(Result == TossDiceResult.Success);
			}
		}

		protected override void OnStop()
		{
			if (_disposable != null)
			{
				_disposable.Dispose();
			}
			_disposable = null;
		}
	}
}
