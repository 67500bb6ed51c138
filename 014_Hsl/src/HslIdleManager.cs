/*
 * Runs the application's idle work from the WPF dispatcher. Init hooks every completed dispatcher
 * operation and starts a 30 ms timer at ApplicationIdle priority. Any completed operation of
 * another priority marks the app busy and resets the count. Each later quiet tick calls
 * HslApp.Instance.OnIdle, for at most three ticks in a row. End undoes Init by unhooking and
 * stopping the timer.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace Hsl
{
	public class HslIdleManager
	{
		private static int MAX_IDLE_COUNT = 3;
		private DispatcherTimer m_Timer;
		private static int Time = 30;
		private int m_IdleCount;
		private bool m_IsIdle = true;
		public HslIdleManager()
		{
			m_Timer = null;
			m_IsIdle = true;
			m_IdleCount = 0;
		}

		public void Init()
		{
			Application.Current.Dispatcher.Hooks.OperationCompleted += new DispatcherHookEventHandler(OperationCompleted);

			m_Timer = new DispatcherTimer(TimeSpan.FromMilliseconds(Time), DispatcherPriority.ApplicationIdle,
				new EventHandler(OnIdle), Application.Current.Dispatcher);
			m_Timer.Start();
		}

		public void End()
		{
			// The timer field doubles as the "Init has run" flag, so End does nothing before Init
			// or when called a second time.
			if (m_Timer != null)
			{
				Application.Current.Dispatcher.Hooks.OperationCompleted -= OperationCompleted;
				m_Timer.Stop();
				m_Timer = null;
			}
		}

		public void OperationCompleted(object sender, DispatcherHookEventArgs e)
		{
			// The timer's own ticks run at ApplicationIdle and are excluded here; counting them
			// would reset the idle count on every tick.
			if (e.Operation.Priority != DispatcherPriority.ApplicationIdle)
			{
				m_IsIdle = false;
				m_IdleCount = 0;
			}
		}

		private void OnIdle(object sender, EventArgs e)
		{
			// A tick right after busy work only re-arms the flag, so OnIdle waits for the next
			// quiet tick. While the app stays idle, counts 0, 1 and 2 call OnIdle, and from 3 on
			// nothing runs until busy work resets the count.
			if (m_IsIdle)
			{
				// Lazy Update : 3¹øÀº Idle ½Ã°£À» ÁÖÀÚ.
				if (m_IdleCount < MAX_IDLE_COUNT)
				{
					HslApp.Instance.OnIdle();
				}

				m_IdleCount++;
			}

			m_IsIdle = true;
		}
	}
}
