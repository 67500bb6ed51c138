/*
 * A button that raises Pressed repeatedly while it is held. Pressing starts a 300 ms delay timer;
 * its first tick stops it and starts a 50 ms repeat timer, and each tick of that timer raises
 * Pressed as long as the left mouse button is down. Releasing stops both timers, and both are
 * created on first need and reused for later presses.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Talretec.Controls.Native
{
    public sealed class RepeatButtonImpl : ButtonImpl
    {
        #region variable
        DispatcherTimer repeatDelayTimer;
        DispatcherTimer pressedTimer;
        bool disposed = false;
        #endregion

        #region event
        public event EventHandler Pressed;
        #endregion

        /// <summary>
        /// Stops both timers and removes their tick handlers before handing over to the base class;
        /// the flag makes later calls return at once.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();

                if (repeatDelayTimer != null)
                {
                    repeatDelayTimer.Stop();
                    repeatDelayTimer = null;
                }
                if (pressedTimer != null)
                {
                    pressedTimer.Stop();
                    pressedTimer = null;
                }
            }

            base.Dispose(disposing);
            disposed = true;
        }

        /// <summary>
        /// 解注册事件
        /// </summary>
        private void UnregisterEvent()
        {
            if (repeatDelayTimer != null)
            {
                repeatDelayTimer.Tick -= repeatDelayTimer_Tick;
            }
            if (pressedTimer != null)
            {
                pressedTimer.Tick -= pressedTimer_Tick;
            }
            Pressed.Dispose();
        }

        protected override void OnContentDown()
        {
            base.OnContentDown();

            // Created on the first press only; later presses reuse it with its handler already
            // attached, so the handler is never added twice.
            if (repeatDelayTimer == null)
            {
                repeatDelayTimer = new DispatcherTimer();
                repeatDelayTimer.Interval = new TimeSpan(0, 0, 0, 0, 300);
                repeatDelayTimer.Tick += new EventHandler(repeatDelayTimer_Tick);
            }

            repeatDelayTimer.Start();
        }

        protected override void OnContentUp()
        {
            if (repeatDelayTimer != null)
            {
                repeatDelayTimer.Stop();
            }

            if (pressedTimer != null)
            {
                pressedTimer.Stop();
            }

            base.OnContentUp();
        }

        /// <summary>
        /// Holding for one second gives the first Pressed at about 350 ms and one every 50 ms after
        /// that, roughly 14 in all.
        /// </summary>
        private void repeatDelayTimer_Tick(object sender, EventArgs e)
        {
            if (repeatDelayTimer != null)
            {
                repeatDelayTimer.Stop();
                if (pressedTimer == null)
                {
                    pressedTimer = new DispatcherTimer();
                    pressedTimer.Interval = new TimeSpan(0, 0, 0, 0, 50);
                    pressedTimer.Tick += new EventHandler(pressedTimer_Tick);
                }

                pressedTimer.Start();
            }
        }

        private void pressedTimer_Tick(object sender, EventArgs e)
        {
            if (pressedTimer != null)
            {
                // Checked on each tick so the repeat also ends whenever the button is up, even if
                // OnContentUp was not called.
                if (Mouse.LeftButton != MouseButtonState.Pressed)
                {
                    pressedTimer.Stop();
                    return;
                }

                if (Pressed != null)
                {
                    // Raised with this button as sender and null arguments.
                    Pressed(this, null);
                }
            }
        }
    }
}
