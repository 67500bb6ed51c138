using System;
using System.Threading;

namespace Hsl
{
	/// <summary>
	/// Wraps a System.Threading.Timer and tracks when the next tick is due, which Timer itself does
	/// not expose.
	/// </summary>
	public class TimerPlus : IDisposable
	{
		private readonly System.Threading.TimerCallback _realCallback;
		private readonly System.Threading.Timer _timer;
		private TimeSpan _period;
		/// <summary>
		/// _next is set at construction and in Change, and moves one period on at each tick. After
		/// the tick of a timer without a period (-1 ms) it lies just past, so DueTime is negative.
		/// </summary>
		private DateTime _next;

		public TimerPlus(System.Threading.TimerCallback callback, object state, TimeSpan dueTime, TimeSpan period)
		{
			_realCallback = callback;
			_timer = new Timer(Callback, state, dueTime, period);
			_period = period;
			_next = DateTime.Now.Add(dueTime);
		}
		private void Callback(object state)
		{
			_next = DateTime.Now.Add(_period);
			_realCallback(state);
		}

		public TimeSpan Period
		{
			get { return _period; }
		}

		public DateTime Next
		{
			get { return _next; }
		}

		public TimeSpan DueTime
		{
			get { return _next - DateTime.Now; }
		}

		public void Stop()
		{
			// Both values are -1 ms (Infinite), which suspends the timer without disposing it.
			// _next is left unchanged.
			TimeSpan span = TimeSpan.FromMilliseconds(-1);
			_timer.Change(span, span);
		}

		public bool Change(TimeSpan dueTime, TimeSpan period)
		{
			_period = period;
			_next = DateTime.Now.Add(dueTime);
			return _timer.Change(dueTime, period);
		}

		#region IDisposable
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

			if (disposing && _timer != null)
			{
				_timer.Dispose();
			}

			disposed = true;
		}
		#endregion
	}
}
