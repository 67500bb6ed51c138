/*
 * Runs periodic callbacks on a WPF dispatcher thread and keeps one timer per integer key. HslTimer
 * wraps a thread-pool TimerPlus. Each tick arrives on a pool thread and is passed by a blocking
 * Invoke to the dispatcher, where the ExecuteTimer delegate runs. HslTimerManager turns the period
 * into a time span according to the key, and reuses the timer already under that key by changing
 * its period. On Dispose it stops each timer and drops the table.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;

namespace Hsl
{
	public class HslTimer : IDisposable
	{
		public delegate void ExecuteTimerHandler();

		/// <summary>
		/// Assign this before the first tick; while it is null, ticks do nothing.
		/// </summary>
		public ExecuteTimerHandler ExecuteTimer = null;
		private TimerPlus m_Timer = null;
		private Dispatcher m_DispatcherRef = null;

		public HslTimer(Dispatcher dispatcher, TimeSpan period)
		{
			m_DispatcherRef = dispatcher;
			System.Threading.TimerCallback tcb = this.ThreadFunc;
			// The due time equals the period, so the first tick comes one period after
			// construction.
			m_Timer = new TimerPlus(tcb, null, period, period);
		}

		#region IDisposable

		private bool disposed;

		public void Dispose()
		{
			Dispose(true);
		}

		private void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}

			if (disposing)
			{
				m_DispatcherRef = null;

				if (m_Timer != null)
				{
					m_Timer.Dispose();
					m_Timer = null;
				}
			}

			disposed = true;
		}
		#endregion

		public void Stop()
		{
			m_Timer.Stop();
		}

		public void Change(TimeSpan dueTime, TimeSpan period)
		{
			m_Timer.Change(dueTime, period);
		}

		public void ChangePeriod(TimeSpan period)
		{
			// A zero due time fires the next tick at once, then once every period.
			m_Timer.Change(TimeSpan.Zero, period);
		}

		public void ThreadFunc(object state)
		{
			// Only ticks from another thread are forwarded. Invoke blocks the pool thread until
			// ExecuteTimer has run on the dispatcher.
			if (System.Threading.Thread.CurrentThread != m_DispatcherRef.Thread)
			{
				if (ExecuteTimer != null)
				{
					m_DispatcherRef.Invoke(DispatcherPriority.Normal, ExecuteTimer);
				}
			}
		}

		public TimeSpan GetDueTime()
		{
			return m_Timer.DueTime;
		}
	}

	public class HslTimerManager : IDisposable
	{
		private Dictionary<int, HslTimer> m_Items;

		public HslTimerManager()
		{
			m_Items = new Dictionary<int, HslTimer>();
		}

		#region IDisposable

		private bool disposed;

		public void Dispose()
		{
			Dispose(true);
		}

		private void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}

			if (disposing && m_Items != null)
			{
				foreach(var item in m_Items.Values)
				{
					if (item != null)
					{
						item.Stop();
					}
				}
				m_Items.Clear();
				m_Items = null;
			}

			disposed = true;
		}
		#endregion

		public HslTimer AddTimer(int key, System.Windows.Threading.Dispatcher dispatcher, int period)
		{
			TimeSpan span = TimeSpan.Zero;

			// The key sets the unit of period: seconds for 1001, minutes for 1002 and 1003,
			// milliseconds for 5678. Key 1002 with period 5 gives 5 minutes. Any other key gets -1
			// ms, which makes a timer that never fires.
			switch (key)
			{
				case 1001:
					span = new TimeSpan(0, 0, period);
					break;
				case 1002:
					span = new TimeSpan(0, period, 0);
					break;
				case 1003:
					span = new TimeSpan(0, period, 0);
					break;
				case 5678:
					span = new TimeSpan(0, 0, 0, 0, period);
					break;
				default:
					span = TimeSpan.FromMilliseconds(-1);
					break;
			}

			HslTimer timer = null;

			// An existing timer keeps its first dispatcher and ticks at once with the new period;
			// the dispatcher argument is used only for a new key.
			if (m_Items.TryGetValue(key, out timer))
			{
				timer.ChangePeriod(span);
				return timer;
			}

			timer = new HslTimer(dispatcher, span);
			m_Items.Add(key, timer);

			return timer;
		}

		/// <summary>
		/// Returns null for a key that AddTimer has not registered.
		/// </summary>
		public HslTimer GetTimer(int key)
		{
			HslTimer hslTimer = null;
			if (!m_Items.TryGetValue(key, out hslTimer))
			{
				return null;
			}

			return hslTimer;
		}
	}
}
