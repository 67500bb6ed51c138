/*
 * Checks the translator login state as a progress-dialog task for a frame. Run asks a new
 * translator session proxy whether the user is logged in and keeps the answer in IsLogin. Complete
 * passes that answer to the frame's translate state, logs out when it was true, and refreshes the
 * framework. Cancel signals the progress dialog for Id, logs out and clears the translate state.
 */
using Talretec.Controls;
using HslAppModule;
using TalretecOfficeModule;
using System;
using System.Diagnostics;
using System.Windows;
using static Talretec.Controls.ProgressDlg;

namespace Hsl
{
	public class HslTranslateCheckSession : IProgressEngineSite, IDisposable
	{
		private HslFrame frame;
		public int Id { get; set; }
		public bool IsLogin { get; set; }

		public HslTranslateCheckSession(HslFrame frame)
		{
			this.frame = frame;
		}
		public bool IsSupportCancel()
		{
			return true;
		}
		public void Cancel()
		{
			// Id must be set before Cancel so the right progress dialog is addressed.
			HslApp.Framework.ProgressDlg(Id, "", "", -2);

			frame.LogoutTranslate();
			frame.SetTranslateState(false);

			HslApp.Framework.Update(4096);
			Trace.WriteLine("HslTranslateCheckSession::Cancel");
		}
		public IntPtr Run()
		{
			Trace.WriteLine("HslTranslateCheckSession::Run - Start");

			TalretecTranslatorSessionUIProxy proxy = new TalretecTranslatorSessionUIProxy();

			if (proxy == null)
			{
				return IntPtr.Zero;
			}

			// IsLogin is written here and read in Complete, so Complete must run after Run; Run
			// itself always returns IntPtr.Zero.
			IsLogin = proxy.IsLogined();

			Trace.WriteLine("HslTranslateCheckSession::Run - End");
			return IntPtr.Zero;
		}
		public void Complete(IntPtr param)
		{
			Trace.WriteLine(string.Format("HslTranslateCheckSession::Complete - {0}", IsLogin.ToString()));

			frame.SetTranslateState(IsLogin);

			if (IsLogin)
			{
				frame.LogoutTranslate();
			}

			HslApp.Framework.Update(4096);
		}

		#region IDisposable 멤버
		private bool disposed;

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}

			if (disposing)
			{
				frame = null;
			}

			disposed = true;
		}
		#endregion
	}
}
