/*
 * Pairs a ProgressDlgImpl window with a BackgroundWorker that runs an engine site's Run while the
 * window is shown modally. Callers drive it through Value: the first in-range value or -1 starts
 * the worker and shows the dialog, values below -1 close it, and values above 100 close it and set
 * Result. The Cancel and Ok buttons request worker cancellation and notify the site. When the
 * worker ends, the completion handler passes Run's result to Complete only on success and sets the
 * window's DialogResult. Close and Dispose both dispose the site, after which Show does nothing.
 */
using Talretec.Controls.Native;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;

namespace Talretec.Controls
{
	public sealed class ProgressDlg : IDisposable
	{
		/// <summary>
		/// The queued property updates read this field again when they run, because Dispose may
		/// have cleared it after they were queued.
		/// </summary>
		private ProgressDlgImpl impl;
		private IProgressEngineSite progressEngineSite;
		private Engine Engine { get; set; }
		private BackgroundWorker worker;
		private bool disposed = false;

		public Window Impl {
			get { return impl; }
		}

		/// <summary>
		/// Holds -1 while the constructor applies the initial Value, which keeps that first value
		/// from calling Show; the real id is stored afterwards.
		/// </summary>
		public int Id { get; private set; }

		public string Message {
			get { return impl.Message; }
			set {
				// Queued with BeginInvoke at Send priority, so the setter returns at once and can
				// be called from the worker thread; the getter reads impl without marshalling.
				impl.Dispatcher.BeginInvoke(
					(Action)(
						() => {
							if (impl != null) {
								impl.Message = value;
							}
						}),
					DispatcherPriority.Send,
					null);
			}
		}

		public string Title {
			get { return impl.Title; }
			set {
				impl.Dispatcher.BeginInvoke(
					(Action)(
						() => {
							if (impl != null) {
								impl.Title = value;
							}
						}),
					DispatcherPriority.Send,
					null);
			}
		}

		/// <summary>
		/// A value below -1 closes the dialog, exactly -1 means indeterminate, above 100 closes it
		/// and sets Result, and anything else is a percentage. Every value except the closing ones
		/// shows the dialog unless it is already shown or has been closed.
		/// </summary>
		public double Value {
			get { return impl.Value; }
			set {
				// For example, -2 closes the dialog, -1 shows an indeterminate bar, 50 shows 50
				// percent, and 101 shows 100 and then closes.
				if (value < -1.0) {
					impl.Dispatcher.BeginInvoke(
						(Action)(
							() => {
								if (impl != null) {
									impl.Value = 0.0;
									Close();
								}
							}),
						DispatcherPriority.Send,
						null);
				} else if (value == -1.0) {
					impl.Dispatcher.BeginInvoke(
						(Action)(
							() => {
								if (impl != null) {
									impl.Value = -1.0;
								}
							}),
						DispatcherPriority.Send,
						null);

					// Show runs on the caller's thread right after the update is queued, so the
					// queued value may land before or after the window opens.
					if (!IsShow && Id != -1) {
						Show();
					}
				} else if (100.0 < value) {
					impl.Dispatcher.BeginInvoke(
						(Action)(
							() => {
								if (impl != null) {
									impl.Value = 100.0;
									Close();
									// Result becomes true here whether or not the worker has
									// finished.
									Result = true;
								}
							}),
						DispatcherPriority.Send,
						null);
				} else {
					impl.Dispatcher.BeginInvoke(
						(Action)(
							() => {
								if (impl != null) {
									impl.Value = value;
								}
							}),
						DispatcherPriority.Send,
						null);

					if (!IsShow && Id != -1) {
						Show();
					}
				}
			}
		}

		private bool IsShow { get; set; }
		public bool Result { get; private set; }
		private bool TryCanceled { get; set; }

		/// <summary>
		/// The buttons are set up from the site before any Value is applied. A site that also
		/// implements IProgressOkEngineSite can add an Ok button and start it disabled.
		/// </summary>
		public ProgressDlg(Engine engine, int id, double val, IProgressEngineSite progressEngineSite, bool isDelayShow = false)
		{
			Engine = engine;
			impl = new ProgressDlgImpl(this.Engine, isDelayShow);

			if (progressEngineSite.IsSupportCancel()) {
				impl.HasCancel = true;
				impl.Canceled += impl_Canceled;
			}

			IProgressOkEngineSite pProgressOkEngineSite = progressEngineSite as IProgressOkEngineSite;
			if (pProgressOkEngineSite != null) {
				if (pProgressOkEngineSite.IsSupportOk()) {
					impl.HasOk = true;
					impl.Oked += impl_Oked;
				}

				if (!pProgressOkEngineSite.IsEnabledOk()) {
					impl.IsEnabledOk = false;
				}
			}

			Id = -1;
			IsShow = false;
			// Runs the Value setter while Id is still -1, so val only updates the bar, or queues a
			// close, without showing the dialog.
			Value = val;
			Result = false;
			Id = id;
			this.progressEngineSite = progressEngineSite;
			TryCanceled = false;
		}

		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// A second call returns at the disposed flag. Event handlers are detached before the
		/// worker, the site and the window are released, so no late event reaches this object.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (disposed) {
				return;
			}

			if (disposing) {
				UnregisterEvent();

				Engine = null;

				if (worker != null) {
					worker.Dispose();
					worker = null;
				}

				if (progressEngineSite != null) {
					progressEngineSite.Dispose();
					progressEngineSite = null;
				}

				if (impl != null) {
					impl.Dispose();
					impl = null;
				}
			}

			disposed = true;
		}

		/// <summary>
		/// Run executes on the worker thread and returns an opaque handle; Complete receives that
		/// handle only when the run was neither cancelled nor faulted.
		/// </summary>
		public interface IProgressEngineSite : IDisposable
		{
			int Id { get; set; }

			bool IsSupportCancel();

			void Cancel();

			IntPtr Run();

			void Complete(IntPtr param);
		}

		/// <summary>
		/// IsSupportOk and IsEnabledOk are read in the constructor; IsSupportOk is read again when
		/// Show creates the worker.
		/// </summary>
		public interface IProgressOkEngineSite : IProgressEngineSite, IDisposable
		{
			bool IsSupportOk();

			bool IsEnabledOk();

			void Ok();
		}

		private void UnregisterEvent()
		{
			if (worker != null) {
				worker.DoWork -= worker_DoWork;
				worker.RunWorkerCompleted -= worker_RunWorkerCompleted;
			}
			if (impl != null) {
				impl.Canceled -= impl_Canceled;
				impl.Oked -= impl_Oked;
			}
		}

		/// <summary>
		/// Requests worker cancellation first and then tells the site. The worker checks
		/// CancellationPending only after Run returns, so Run itself stops only if the site's
		/// Cancel makes it stop.
		/// </summary>
		private void impl_Canceled(object sender, RoutedEventArgs e)
		{
			Cancel();

			if (progressEngineSite != null) {
				progressEngineSite.Cancel();
			}
		}

		/// <summary>
		/// Ok also goes through Cancel, so after Ok the run ends as cancelled and Complete is not
		/// called; the site's Ok call is the site's only signal here.
		/// </summary>
		private void impl_Oked(object sender, RoutedEventArgs e)
		{
			Cancel();

			IProgressOkEngineSite pProgressOkEngineSite = progressEngineSite as IProgressOkEngineSite;
			if (pProgressOkEngineSite != null) {
				pProgressOkEngineSite.Ok();
			}
		}

		/// <summary>
		/// Needs the worker, which Show creates. The Cancel button is hidden and TryCanceled is set
		/// only when cancellation is supported; TryCanceled then keeps a later Show from reopening
		/// a dialog that is not shown.
		/// </summary>
		private void Cancel()
		{
			if (worker.WorkerSupportsCancellation) {
				worker.CancelAsync();
				impl.HasCancel = false;
				TryCanceled = true;
			}
		}

		private void Show()
		{
			// A closed dialog has disposed its site (Close), so it is not shown again.
			if ((TryCanceled || progressEngineSite == null) && !IsShow) {
				return;
			}

			// The worker is created on the first Show. Cancellation is turned on if the site
			// supports either Cancel or Ok, because both buttons go through CancelAsync.
			if (worker == null) {
				worker = new BackgroundWorker();
				worker.DoWork += new DoWorkEventHandler(worker_DoWork);
				worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
				if (progressEngineSite != null && progressEngineSite.IsSupportCancel()) {
					worker.WorkerSupportsCancellation = true;
				} else {
					IProgressOkEngineSite pProgressOkEngineSite = progressEngineSite as IProgressOkEngineSite;
					if (pProgressOkEngineSite != null && pProgressOkEngineSite.IsSupportOk()) {
						worker.WorkerSupportsCancellation = true;
					}
				}
			}
			// The IsBusy check stops repeated Value updates from starting Run a second time.
			if (!worker.IsBusy) {
				worker.RunWorkerAsync();
			}

			IsShow = true;

			// Invoke blocks the calling thread and ShowDialog is modal, so Show returns only after
			// the dialog closes; the worker is started before this so it can make progress in the
			// meantime.
			Application.Current.Dispatcher.Invoke(
				DispatcherPriority.Send,
				(Action)(
					() => {
						// The visibility check avoids calling ShowDialog on a window that is
						// already open.
						if (impl.Visibility != Visibility.Visible) {
							impl.ShowDialog();
						}
					}));
		}

		/// <summary>
		/// Disposes the worker and the site, so a later Show does not reopen the dialog.
		/// </summary>
		private void Close()
		{
			// IsShow is cleared first, so a completion arriving later does not try to set
			// DialogResult on the closed window.
			IsShow = false;

			impl.Close();
			impl.HasCancel = false;

			if (worker != null) {
				// Detaching the handlers means a Run that is still in progress ends without
				// Complete being called.
				worker.DoWork -= new DoWorkEventHandler(worker_DoWork);
				worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
				worker.Dispose();
				worker = null;
			}

			if (progressEngineSite != null) {
				progressEngineSite.Dispose();
				progressEngineSite = null;
			}
		}

		private void worker_DoWork(object sender, DoWorkEventArgs e)
		{
			// If a cancel is requested while Run is working, it is seen only after Run returns,
			// and the run is then marked cancelled so its result is not passed to Complete.
			e.Result = progressEngineSite.Run();
			if (worker != null && worker.CancellationPending) {
				e.Cancel = true;
			}
		}

		/// <summary>
		/// A cancelled or faulted run skips Complete. If the dialog is still shown, DialogResult is
		/// set to true on success and false on cancel, and setting it closes the modal window and
		/// lets Show return.
		/// </summary>
		private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (progressEngineSite != null) {
				if (!e.Cancelled && e.Error == null) {
					progressEngineSite.Complete((IntPtr)e.Result);
				}

				if (IsShow) {
					Application.Current.Dispatcher.Invoke(
						DispatcherPriority.Send,
						(Action)(
							() => {
								if (Impl != null) {
									Impl.DialogResult = !e.Cancelled;
								}
							}));
				}

				if (!e.Cancelled) {
					Result = true;
				}
			}
		}
	}
}
