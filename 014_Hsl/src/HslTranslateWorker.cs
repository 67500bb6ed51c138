/*
 * A background worker whose StopWorker halts a running translation. It reaches the translate
 * manager through the current frame. It returns without action when there is no frame, no manager,
 * or a state other than 3. Otherwise it tells the manager to stop, and cancels the worker if it is
 * busy and supports cancellation.
 */
using Hsl;
using HslAppModule;
using System;
using System.ComponentModel;

namespace Hsl
{
	public class HslTranslateWorker : BackgroundWorker
	{
		#region IDisposable 멤버
		private bool disposed;

		protected override void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}

			disposed = true;
		}
		#endregion

		public void StopWorker()
		{
			var frame = HslApp.Instance.Current;
			if (frame == null)
			{
				return;
			}

			var translateMgr = frame.FrameProxy.GetTranslateManager();
			if (translateMgr == null)
			{
				return;
			}

			if (translateMgr.GetTranslateState() == 3)
			{
				translateMgr.OnTranslateStop();

				// CancelAsync throws when cancellation is not supported, hence the check. It only
				// sets CancellationPending, which the DoWork handler must read for the work to
				// end.
				if (IsBusy && this.WorkerSupportsCancellation)
				{
					// Thead에게 Cancel하라고 명령한다.
					CancelAsync();
				}
			}
		}
	}
}
