/*
 * Action that ends on the next frame; errors go to Debug.LogError, and OnStop disposes the pending
 * subscription.
 */
using System;
using UnityEngine;
using UniRx;
using RensaNix.SyreTia.AI.Actions;

namespace RensaNix.SyreTia.Battle.AI.Actions
{
	public class WaitNextFrame : BaseAIAction
	{
		private IDisposable _disposable;

		protected override void OnExecute()
		{
			base.OnExecute();
			_disposable = Observable.NextFrame().Subscribe(_ =>
			{
				EndAction();
			}, Debug.LogError);
		}

		protected override void OnStop()
		{
			if (_disposable != null)
			{
				_disposable.Dispose();
			}
		}
	}
}
