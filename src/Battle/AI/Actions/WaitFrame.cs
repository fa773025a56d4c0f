/*
 * Action that ends after FrameCount frames via a one-shot frame timer and logs any stream error;
 * OnStop disposes the timer so a stopped action does not end itself later.
 */
using System;
using UnityEngine;
using UniRx;
using RensaNix.SyreTia.AI.Actions;

namespace RensaNix.SyreTia.Battle.AI.Actions
{
	public class WaitFrame : BaseAIAction
	{
		public int FrameCount;

		private IDisposable _disposable;

		protected override void OnExecute()
		{
			base.OnExecute();
			_disposable = Observable.TimerFrame(FrameCount).Subscribe(delegate (long _)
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
