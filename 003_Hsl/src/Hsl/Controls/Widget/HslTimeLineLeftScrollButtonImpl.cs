/*
 * Implements a press-and-hold scroll button for the timeline. Pressing it sends one scroll request
 * at once, and a 200 ms timer repeats the request until the button is released. Each request goes
 * through Notify, which looks for an HslAnimationTimelineRulerImpl among the button's visual
 * siblings, caches that ruler's ITimeLineNotify and calls Notify_SetAbstractScroll(false) on the
 * UI thread. Dispose stops and releases the timer and drops the cached notifier.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Timers;

namespace Hsl.Controls.Widget
{
    public class HslTimeLineLeftScrollButtonImpl : ToggleButton, IDisposable
    {
        #region 内部变量
        /// <summary>
        /// Cached by the first successful lookup in Notify. While no ruler sibling is found it
        /// stays null and is searched for again on every request.
        /// </summary>
        private ITimeLineNotify Notifier;

        private System.Timers.Timer timer;
        #endregion
        #region 依赖属性
     
        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(string), typeof(HslTimeLineLeftScrollButtonImpl),
            new PropertyMetadata(null));
        #endregion

        static HslTimeLineLeftScrollButtonImpl()
        {
            // Makes WPF look up the default style keyed by this type instead of ToggleButton's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HslTimeLineLeftScrollButtonImpl),
                                                     new FrameworkPropertyMetadata(typeof(HslTimeLineLeftScrollButtonImpl)));
        }

        #region 构造和析构
        public HslTimeLineLeftScrollButtonImpl()
            :base()
        {
            // Tunnelling Preview events are raised before the bubbling mouse events that the
            // button's own click handling uses.
            PreviewMouseDown += button_MouseDown;
            PreviewMouseUp += button_MouseUp;

            timer = new System.Timers.Timer();
            // With the timer's default auto-reset, holding the button for one second gives the
            // immediate request plus about five timer requests.
            timer.Interval = 200;
            timer.Elapsed += timer_Tick;
        }
        private bool disposed;
        public void Dispose()
        {
            Dispose(true);
        }
        protected virtual void Dispose(bool bDisposing)
        {
            if (this.disposed)
                return;

            if(bDisposing)
            {
                // 关闭timer
                Notifier = null;
                if (timer != null)
                {
                    timer.Stop();
                    timer.Dispose();
                    timer = null;
                }
            }
            this.disposed = true;
        }

        /// <summary>
        /// 取消自动化
        /// </summary>
        /// <returns></returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Returning null means no UI Automation peer is exposed for this button.
            return null;
        }
        #endregion

        #region 章75 处理箭头滚动
        private ITimeLineNotify GetNotifier()
        {

            // Only the direct children of the button's visual parent are searched. If the ruler is
            // not one of them, null comes back and no scroll request is sent.
            DependencyObject rootElement = VisualTreeHelper.GetParent(this);

            int nChildCount = VisualTreeHelper.GetChildrenCount(rootElement);

            for (int p = 0; p < nChildCount; p++)
            {
                DependencyObject element = VisualTreeHelper.GetChild(rootElement, p);
                if (element is HslAnimationTimelineRulerImpl)
                {
                    return ((HslAnimationTimelineRulerImpl)element).GetNotifier();
                }
            }
            return null;
        }
        #endregion
        #region 业务逻辑
        /// <summary>
        /// 按下按钮
        /// </summary>
        /// <param name="e"></param>
        private void button_MouseDown(object sender, MouseEventArgs e)
        {
            // The first request runs here on the UI thread, so the notifier lookup, which walks
            // the visual tree, happens before the timer starts firing.
            Notify();
            timer.Start();
        }
        /// <summary>
        /// 释放按钮
        /// </summary>
        /// <param name="e"></param>
        private void button_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing the button ends the repeat, and a later press restarts the same timer.
            timer.Stop();
        }
        private void button_Disposed(object sender, EventArgs e)
        {
            timer.Stop();
            timer.Dispose();
        }

        /// <summary>
        /// 定时器处理函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer_Tick(object sender, EventArgs e)
        {
           // Elapsed is raised on a thread-pool thread, which is why Notify sends the actual call
           // through the Dispatcher.
           Notify();
        }
        /// <summary>
        /// 通知
        /// </summary>
        private void Notify()
        {
            if (Notifier == null)
            {
                Notifier = GetNotifier();
            }

            if (Notifier != null)
            {
                // Invoke blocks the calling thread until the UI thread has run the request. This
                // button always passes false, while the right-hand button passes true.
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                {
                    Notifier.Notify_SetAbstractScroll(false);
                }));
            }
        }
        #endregion
    }
}
