/*
 * Hosts a presenter view inside a grid with its own vertical and horizontal WPF scroll bars, and
 * serves as that view's scroll site. The view reports content and page sizes through SetScrollSize
 * or ResetScrollSize, which set each bar's range, enablement and visibility. The view reads
 * positions and limits back through the getters. User scrolling is forwarded to the view host's
 * OnScroll, and apart from thumb drags the bar is put back to the position last stored by
 * SetScrollPos, so the host decides where the bar ends up. The host is created once in the
 * constructor and released by Dispose; after that, the getters that check scroll support return 0.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls;
using HslAppModule;


namespace Hsl.Presenter
{
    /// <summary>
    /// HslPresenterScrollView.xaml 的交互逻辑
    /// </summary>
    public partial class HslPresenterScrollView : Grid, IHslViewScrollSiteCli, IDisposable
    {
        /// <summary>
        /// 透视视图
        /// </summary>
        private const int ViewStylePerspective = 2;

        /// <summary>
        /// 单页视图
        /// </summary>
        private const int ViewStyleSingleScreen = 3;

        /// <summary>
        /// Created in the constructor and set to null by Dispose, so callers can get null after
        /// disposal.
        /// </summary>
        public HslPresenterViewHost ViewHost
        {
            get { return m_ViewHost; }
        }

        /// <summary>
        /// Passed to the view host when it is created; CreateViewHost reads it, so the constructor
        /// must store it before building the host.
        /// </summary>
        private HslPresenterProxy m_PresenterProxy;

        private HslPresenterViewHost m_ViewHost;

        /// <summary>
        /// Positions last accepted by SetScrollPos, read back after the bars clamp them;
        /// GetScrollPos returns these rather than the live bar values, and the scroll handlers snap
        /// the bars back to them.
        /// </summary>
        private double m_VerticalScrollBarPos;

        private double m_HorizontalScrollBarPos;

        public HslPresenterScrollView(HslPresenterProxy presenterProxy, int viewStyle, bool isVisibleVerticalScrollbar, bool isVisibleHorizontalScrollbar)
        {
            InitializeComponent();

            this.m_PresenterProxy = presenterProxy;
            // Builds the host from the proxy stored just above and puts it in the pane; moving
            // this before the assignment would hand the host a null proxy.
            ViewPane.Children.Add(CreateViewHost(viewStyle));
            // Sets only the initial visibility; enablement is left to the first SetScrollSize
            // call.
            InitScrollbar(isVisibleVerticalScrollbar, isVisibleHorizontalScrollbar);
        }

        private bool disposed;

        public void Dispose()
        {
            // There is no finalizer, so this call is the only path that releases the view host.
            Dispose(true);
        }

        /// <summary>
        /// dispose
        /// </summary>
        /// <param name="disposing">是否释放托管资源</param>
        private void Dispose(bool disposing)
        {
            // A second Dispose call returns here and does nothing.
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                // Takes the host out of the visual tree before disposing it.
                ViewPane.Children.Clear();
                if (m_ViewHost != null)
                {
                    // DestroyView runs only while the host reports no window handle; the host is
                    // disposed in both cases.
                    if (m_ViewHost.Handle == IntPtr.Zero)
                    {
                        m_ViewHost.DestroyView();
                    }
                    m_ViewHost.Dispose();
                    m_ViewHost = null;
                }
                m_PresenterProxy = null;

            }
            disposed = true;
        }

        public void SetFocus()
        {
            // Does nothing once Dispose has cleared the host.
            if (m_ViewHost != null)
                m_ViewHost.SetFocus();
        }

        public void SetScrollSize(int totalX, int totalY, int pageX, int pageY)
        {
            // Returns early when the ranges and page sizes already match what this call would set,
            // so repeated reports of the same sizes leave LargeChange, enablement and visibility
            // untouched.
            if (VerticalScrollBar.Maximum == Math.Max(totalY - pageY, 0) && VerticalScrollBar.ViewportSize == pageY && HorizontalScrollBar.Maximum == Math.Max(totalX - pageX, 0) && HorizontalScrollBar.ViewportSize == pageX)
            {
                return;
            }
            // A page click moves by exactly one visible page.
            HorizontalScrollBar.LargeChange = pageX;
            VerticalScrollBar.LargeChange = pageY;

            VerticalScrollBar.ViewportSize = pageY;
            // Maximum is the largest offset, content minus page, floored at 0: totalY 1000 with
            // pageY 300 gives 700, while totalY 200 with pageY 300 gives 0.
            if (totalY >= pageY)
            {
                VerticalScrollBar.Maximum = totalY - pageY;
            }
            else
            {
                VerticalScrollBar.Maximum = 0;
            }

            HorizontalScrollBar.ViewportSize = pageX;
            if (totalX >= pageX)
            {
                HorizontalScrollBar.Maximum = totalX - pageX;
            }
            else
            {
                HorizontalScrollBar.Maximum = 0;
            }

            // 可见滚动条必须符合条件：可视区域 + 2 < 总大小
            const int lineWidth = 1;// 保留线宽
            // A bar counts as needed only when content exceeds the page by more than two line
            // widths: pageX 300 gives 302, so totalX 302 disables and hides the bar, and totalX
            // 303 enables and shows it.
            int _pagex = pageX + lineWidth * 2;
            int _pagey = pageY + lineWidth * 2;
            // Each bar is touched only if the view host supports scrolling on that axis; both bars
            // are enabled or disabled before either visibility changes.
            if (IsSupportScroll(ScrollBars.BarX))					//	设置水平
            {
                EnableScrollbar(ScrollBars.BarX, totalX > _pagex);
            }

            if (IsSupportScroll(ScrollBars.BarY))					//	设置垂直
            {
                EnableScrollbar(ScrollBars.BarY, totalY > _pagey);
            }

            if (IsSupportScroll(ScrollBars.BarX))					//	设置水平
            {
                VisibleScrollbar(ScrollBars.BarX, totalX > _pagex);
            }

            if (IsSupportScroll(ScrollBars.BarY))					//	设置垂直
            {
                VisibleScrollbar(ScrollBars.BarY, totalY > _pagey);
            }
        }

        /// <summary>
        /// Unlike SetScrollSize, this always reapplies the ranges without comparing them first. It
        /// uses the plain total &gt; page test with no line margin and leaves LargeChange and
        /// visibility as they are.
        /// </summary>
        public void ResetScrollSize(int totalX, int totalY, int pageX, int pageY)
        {
            // Returns only when both page sizes are 0; a single zero page still goes through, e.g.
            // pageY 0 gives Maximum = totalY.
            if (pageX == 0 && pageY == 0)
            {
                return;
            }

            VerticalScrollBar.ViewportSize = pageY;
            if (totalY >= pageY)
            {
                VerticalScrollBar.Maximum = totalY - pageY;
            }
            else
            {
                VerticalScrollBar.Maximum = 0;
            }

            HorizontalScrollBar.ViewportSize = pageX;
            if (totalX >= pageX)
            {
                HorizontalScrollBar.Maximum = totalX - pageX;
            }
            else
            {
                HorizontalScrollBar.Maximum = 0;
            }

            if (IsSupportScroll(ScrollBars.BarX))					//	设置水平
            {
                EnableScrollbar(ScrollBars.BarX, totalX > pageX);
            }

            if (IsSupportScroll(ScrollBars.BarY))					//	设置垂直
            {
                EnableScrollbar(ScrollBars.BarY, totalY > pageY);
            }
        }



        public void ResetScrollPos()
        {
            //WPF目前不需要该方法
        }

        public void ResetScrollPos(int index)
        {
            //WPF目前不需要该方法
        }

        /// <summary>
        /// Returns the bar's Maximum, content minus page as set above, truncated to int. It returns
        /// 0 when the axis is not supported, the host is gone, or bar is neither BarX nor BarY.
        /// </summary>
        public int GetScrollLimit(int bar)
        {
            if (IsSupportScroll(bar))
            {
                switch (bar)
                {
                    case ScrollBars.BarX:
                        return (int)HorizontalScrollBar.Maximum;
                    case ScrollBars.BarY:
                        return (int)VerticalScrollBar.Maximum;
                }
            }

            return 0;
        }

        /// <summary>
        /// Same pattern and fallback as GetScrollLimit, reading Minimum instead.
        /// </summary>
        public int GetScrollMin(int bar)
        {
            if (IsSupportScroll(bar))
            {
                switch (bar)
                {
                    case ScrollBars.BarX:
                        return (int)HorizontalScrollBar.Minimum;
                    case ScrollBars.BarY:
                        return (int)VerticalScrollBar.Minimum;
                }
            }

            return 0;
        }

        /// <summary>
        /// Returns the page size last stored as ViewportSize, with the same 0 fallback.
        /// </summary>
        public int GetViewportSize(int bar)
        {
            if (IsSupportScroll(bar))
            {
                switch (bar)
                {
                    case ScrollBars.BarX:
                        return (int)HorizontalScrollBar.ViewportSize;
                    case ScrollBars.BarY:
                        return (int)VerticalScrollBar.ViewportSize;
                }
            }

            return 0;
        }

        /// <summary>
        /// Reads IsEnabled directly without checking scroll support; unknown bar values give false.
        /// </summary>
        public bool IsEnableScrollbar(int bar)
        {
            switch (bar)
            {
                case ScrollBars.BarX:
                    return this.HorizontalScrollBar.IsEnabled;
                case ScrollBars.BarY:
                    return this.VerticalScrollBar.IsEnabled;
                default:
                    return false;
            }
        }

        /// <summary>
        /// WPF coerces Value into the Minimum to Maximum range, so reading it back caches the
        /// clamped position: pos 900 with Maximum 700 stores 700. Unknown bar values are ignored.
        /// </summary>
        public void SetScrollPos(int bar, int pos)
        {
            switch (bar)
            {
                case ScrollBars.BarX:
                    HorizontalScrollBar.Value = pos;
                    m_HorizontalScrollBarPos = HorizontalScrollBar.Value;
                    break;
                case ScrollBars.BarY:
                    VerticalScrollBar.Value = pos;
                    m_VerticalScrollBarPos = VerticalScrollBar.Value;
                    break;
            }
        }

        /// <summary>
        /// Returns the cached position, not the live bar value, so a thumb drag the host has not
        /// confirmed through SetScrollPos is not reflected here.
        /// </summary>
        public int GetScrollPos(int bar)
        {
            switch (bar)
            {
                case ScrollBars.BarX:
                    return (int)m_HorizontalScrollBarPos;
                case ScrollBars.BarY:
                    return (int)m_VerticalScrollBarPos;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// IsVisible is false while the bar is collapsed, and also while the control itself is not
        /// displayed.
        /// </summary>
        public bool IsVisibleScrollbar(int bar)
        {
            switch (bar)
            {
                case ScrollBars.BarX:
                    return HorizontalScrollBar.IsVisible;
                case ScrollBars.BarY:
                    return VerticalScrollBar.IsVisible;
                default:
                    return false;
            }
        }

        /// <summary>
        /// ActualWidth and ActualHeight stay 0 until layout has run; unknown bar values give an
        /// empty Size.
        /// </summary>
        public Size GetScrollSize(int bar)
        {
            Size size = new Size();
            switch (bar)
            {
                case ScrollBars.BarX:
                    size.Width = HorizontalScrollBar.ActualWidth;
                    size.Height = HorizontalScrollBar.ActualHeight;
                    break;
                case ScrollBars.BarY:
                    size.Width = VerticalScrollBar.ActualWidth;
                    size.Height = VerticalScrollBar.ActualHeight;
                    break;
            }

            return size;
        }

        /// <summary>
        /// Reports both bars as always shown, whatever their current state; other values give
        /// false.
        /// </summary>
        public bool IsAlwaysShowScrollBar(int bar)
        {
            switch (bar)
            {
                case ScrollBars.BarX:
                case ScrollBars.BarY:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Converts the track's current value from device-independent units to pixels; the X and Y
        /// cases pass different flags to the conversion.
        /// </summary>
        public int GetTrackPos(int bar)
        {
            if (IsSupportScroll(bar))
            {
                switch (bar)
                {
                    case ScrollBars.BarX:
                        return (int)CoordinateUtil.DipToPixel(HorizontalScrollBar.Track.Value, false);
                    case ScrollBars.BarY:
                        return (int)CoordinateUtil.DipToPixel(VerticalScrollBar.Track.Value, true);
                }
            }

            return 0;
        }

        /// <summary>
        /// Ignores events whose args are not ScrollEventArgs. For every event except a thumb drag,
        /// and for every event in single-screen style, the bar is put back to the cached position,
        /// so it moves only when the host answers through SetScrollPos. The requested value still
        /// reaches OnScroll either way.
        /// </summary>
        private void VerticalScrollBar_ValueChanged(object sender, RoutedEventArgs args)
        {
            System.Windows.Controls.Primitives.ScrollEventArgs e = args as System.Windows.Controls.Primitives.ScrollEventArgs;
            if (e == null)
            {
                return;
            }
            if (e.ScrollEventType != System.Windows.Controls.Primitives.ScrollEventType.ThumbTrack ||
                m_ViewHost.GetViewStyle() == ViewStyleSingleScreen)
            {
                VerticalScrollBar.Value = m_VerticalScrollBarPos;
            }
            if (m_ViewHost != null)
            {
                // Event types with no mapping arrive at the host as -1.
                int scrollType = ConvertScrollCommandType(e.ScrollEventType);
                int scrollPos = (int)e.NewValue;
                m_ViewHost.OnScroll(ScrollBars.BarY, scrollType, scrollPos);
            }
        }

        /// <summary>
        /// Works like the vertical handler, except that thumb drags are never snapped back here,
        /// whatever the view style.
        /// </summary>
        private void HorizontalScrollBar_ValueChanged(object sender, RoutedEventArgs args)
        {
            System.Windows.Controls.Primitives.ScrollEventArgs e = args as System.Windows.Controls.Primitives.ScrollEventArgs;
            if (e == null)
            {
                return;
            }
            if (e.ScrollEventType != System.Windows.Controls.Primitives.ScrollEventType.ThumbTrack)
            {
                HorizontalScrollBar.Value = m_HorizontalScrollBarPos;
            }
            if (m_ViewHost != null)
            {
                int scrollType = ConvertScrollCommandType(e.ScrollEventType);
                int scrollPos = (int)e.NewValue;
                m_ViewHost.OnScroll(ScrollBars.BarX, scrollType, scrollPos);
            }
        }

        /// <summary>
        /// Builds the host only once; perspective and single-screen styles receive this scroll view
        /// as a site, and other styles get null.
        /// </summary>
        private FrameworkElement CreateViewHost(int viewStyle)
        {
            if (m_ViewHost == null)
            {
                if (viewStyle == ViewStylePerspective)
                {
                    // 透视视图特殊，需要时时获取信息，故传入ScrollView
                    m_ViewHost = new HslPresenterViewHost(m_PresenterProxy, viewStyle, this);
                }
                else if (viewStyle == ViewStyleSingleScreen)
                {
                    // 单页视图特殊，需要时时获取信息，故传入ScrollView
                    m_ViewHost = new HslPresenterViewHost(m_PresenterProxy, viewStyle, this);
                }
                else
                {
                    m_ViewHost = new HslPresenterViewHost(m_PresenterProxy, viewStyle, null);
                }
            }

            return m_ViewHost;
        }

        /// <summary>
        /// Grid rows and columns shrink with collapsed bars, so hidden bars leave the whole area to
        /// the view.
        /// </summary>
        private void InitScrollbar(bool isVertical, bool isHorizontal)
        {
            VisibleScrollbar(ScrollBars.BarY, isVertical);		//	设置垂直
            VisibleScrollbar(ScrollBars.BarX, isHorizontal);	//	设置水平
        }

        /// <summary>
        /// False whenever the host is null, which makes the guarded getters fall back to 0 after
        /// Dispose.
        /// </summary>
        private bool IsSupportScroll(int bar)
        {
            return m_ViewHost != null && m_ViewHost.IsSupportScroll(bar);
        }

        /// <summary>
        /// Unknown bar values are ignored.
        /// </summary>
        private void EnableScrollbar(int bar, bool isEnable)
        {
            switch (bar)
            {
                case ScrollBars.BarX:
                    this.HorizontalScrollBar.IsEnabled = isEnable;
                    break;
                case ScrollBars.BarY:
                    this.VerticalScrollBar.IsEnabled = isEnable;
                    break;
            }
        }

        /// <summary>
        /// The bar's row or column is Auto-sized, so a collapsed bar takes no space and the view
        /// pane grows into it. For the vertical bar, its surrounding pane is shown or collapsed
        /// along with it.
        /// </summary>
        private void VisibleScrollbar(int bar, bool isVisible)
        {
            switch (bar)
            {
                case ScrollBars.BarX:
                    if (isVisible)
                    {
                        double hBarHeight = HorizontalScrollBar.ActualHeight;

                        ScrollView.RowDefinitions[1].Height = new GridLength(hBarHeight, GridUnitType.Auto);
                        HorizontalScrollBar.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        ScrollView.RowDefinitions[1].Height = new GridLength(0, GridUnitType.Auto);
                        HorizontalScrollBar.Visibility = Visibility.Collapsed;
                    }
                    break;
                case ScrollBars.BarY:
                    if (isVisible)
                    {
                        double vBarWidth = VerticalScrollBar.ActualWidth;

                        ScrollView.ColumnDefinitions[1].Width = new GridLength(vBarWidth, GridUnitType.Auto);
                        VerticalScrollPane.Visibility = Visibility.Visible;
                        VerticalScrollBar.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        ScrollView.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Auto);
                        VerticalScrollPane.Visibility = Visibility.Collapsed;
                        VerticalScrollBar.Visibility = Visibility.Collapsed;
                    }
                    break;
            }
        }

        /// <summary>
        /// Maps each listed WPF scroll event type onto the matching ScrollBarCommands value;
        /// ScrollEventType.Last has no case, so it yields -1 like any unlisted value.
        /// </summary>
        private int ConvertScrollCommandType(System.Windows.Controls.Primitives.ScrollEventType eventType)
        {
            switch (eventType)
            {
                case System.Windows.Controls.Primitives.ScrollEventType.EndScroll:
                    return ScrollBarCommands.EndScroll;
                case System.Windows.Controls.Primitives.ScrollEventType.First:
                    return ScrollBarCommands.First;
                case System.Windows.Controls.Primitives.ScrollEventType.LargeDecrement:
                    return ScrollBarCommands.LargeDecrement;
                case System.Windows.Controls.Primitives.ScrollEventType.LargeIncrement:
                    return ScrollBarCommands.LargeIncrement;
                case System.Windows.Controls.Primitives.ScrollEventType.SmallDecrement:
                    return ScrollBarCommands.SmallDecrement;
                case System.Windows.Controls.Primitives.ScrollEventType.SmallIncrement:
                    return ScrollBarCommands.SmallIncrement;
                case System.Windows.Controls.Primitives.ScrollEventType.ThumbPosition:
                    return ScrollBarCommands.ThumbPosition;
                case System.Windows.Controls.Primitives.ScrollEventType.ThumbTrack:
                    return ScrollBarCommands.ThumbTrack;
                default:
                    return -1;
            }
        }
    }
}
