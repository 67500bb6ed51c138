using System;
using System.Timers;
using System.Windows.Threading;

namespace Talretec.Controls.Manager
{
	/// <summary>
	/// Display preview image to site.
	/// </summary>
	public sealed class LivePreviewManager : IDisposable
	{
		/// <summary>
		/// Dispose sets this to null; OnPreview creates a new timer if Init is called again
		/// afterwards.
		/// </summary>
		Timer previewTimer;        // Execute time period timer.
		ILivePreviewSite previewSite;
		/// <summary>
		/// The thread that called Init (the UI thread): the timer fires on a pool thread, and the
		/// site draws the preview on the UI.
		/// </summary>
		Dispatcher dispatcher;
		bool disposed = false;

		public LivePreviewManager()
		{
			this.previewTimer = CreateTimer();
		}

		/// <summary>
		/// One-shot delay timer: when the delay given by the site has passed, the pending
		/// PreviewData is drawn (StartPreview) on the UI thread.
		/// </summary>
		private Timer CreateTimer()
		{
			Timer timer = new Timer();
			timer.AutoReset = false;
			timer.Elapsed += previewTimer_Elapsed;
			return timer;
		}

		private void previewTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			Dispatcher target = this.dispatcher;
			if (target == null || target.HasShutdownStarted)
				return;

			target.BeginInvoke(new Action(() =>
			{
				LivePreviewData data = PreviewData;
				if (!this.disposed && data != null)
					StartPreview(data);
			}));
		}

		public LivePreviewData PreviewData { private get; set; }

		public void Dispose()
		{
			Dispose(true);
		}

		private void Dispose(bool disposing)
		{
			if (this.disposed) return;

			if (disposing)
			{
				// Dispose common resources.
				this.previewSite = null;

				// Dispose timer.
				if (this.previewTimer != null)
				{
					this.previewTimer.Elapsed -= previewTimer_Elapsed;
					this.previewTimer.Dispose();
					this.previewTimer = null;
				}
			}

			this.disposed = true;
		}

		public void Init(ILivePreviewSite site)
		{
			this.previewSite = site;
			this.dispatcher = Dispatcher.CurrentDispatcher;
		}

		public bool OnPreview(LivePreviewData data)
		{
			if (data == null || this.previewSite == null) return false;

			this.previewSite.IsPreviewEnabled = true;

			if (this.previewTimer == null)
				this.previewTimer = CreateTimer();

			// Data equal to the pending or last preview returns true without restarting the delay,
			// so repeated events for the same item do nothing.
			if (PreviewData != null && PreviewData.Equals(data))
				return true;

			// An idle timer means a new preview: store the data and start the delay. A running
			// timer means a delay is pending, so this call ends the preview instead.
			if (this.previewTimer.Enabled == false)
			{
				PreviewData = data;

				double time = this.previewSite.GetPreviewDelayTime(data);
				// A zero delay draws and ends the preview in this call. True only if both steps
				// succeed.
				if (time == 0)
					return StartPreview(data) && EndPreview();

				// Stop before changing Interval so the delay counts from this call.
				this.previewTimer.Stop();
				this.previewTimer.Interval = time;
				this.previewTimer.Start();
			}
			else
			{
				return EndPreview();
			}

			return true;
		}

		public bool StartPreview(LivePreviewData data)
		{
			if (this.previewSite == null || data == null) return false;

			if (this.previewSite.TestPreview(data) && this.previewSite.StartPreview(data))
			{
				// Drawing preview image.
				return this.previewSite.DrawPreview(data);
			}
			else
			{
				if (this.previewTimer.Enabled)
					this.previewTimer.Stop();
			}

			return false;
		}

		public bool EndPreview()
		{
			if (this.previewSite == null) return false;

			bool ret = this.previewSite.EndPreview(PreviewData);

			if (this.previewTimer.Enabled)
				this.previewTimer.Stop();

			return ret;
		}

		private bool IsExitMessage(LivePreviewData data)
		{
			if (data == null) return false;

			// Every state ordered at or before PreviewExit counts as an exit, so this depends on
			// the enum order.
			if (data.EventState <= LivePreviewData.State.PreviewExit)
				return true;

			return false;
		}

		private bool DisablePreview()
		{
			if (this.previewSite.IsPreviewEnabled == false)
				return true;

			this.previewSite.IsPreviewEnabled = false;

			PreviewData = null;

			return EndPreview();
		}
	}
}
