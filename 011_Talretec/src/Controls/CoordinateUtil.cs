/*
 * Converts between WPF device-independent units (DIP) and physical pixels, and keeps windows and
 * rectangles inside monitor work areas. The horizontal and vertical scale factors are read once by
 * CheckDpiFactor and cached in two static fields; every conversion method first calls it and then
 * divides (pixel to DIP) or multiplies (DIP to pixel) by them. Monitor geometry comes from Win32
 * calls through NativeMethods in pixels and is converted to DIP before it is compared with DIP
 * input. Centering runs CalcToCenter, which picks a parent rectangle, then CalcToCenterOfRect,
 * which clamps the centered rectangle into a work area through AdjustWorkingRect.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using Talretec.Controls.Native;

namespace Talretec.Controls
{
    /// <summary>
    ///   坐标转换（逻辑坐标与物理坐标）
    /// </summary>
    public static class CoordinateUtil
    {
        /// <summary>
        /// emptyPoint is (0,0), so GetScreenPoint(control) maps the control's own top-left corner;
        /// emptyRect is (0,0,0,0), which is not Rect.Empty, so its IsEmpty is false.
        /// </summary>
        private static readonly Point emptyPoint;
        private static readonly Rect emptyRect;

        static CoordinateUtil()
        {
            emptyPoint = new Point();
            emptyRect = new Rect();
        }

        /// <summary>
        /// Cached device scales, where 0 means not yet read; once both are non-zero nothing in this
        /// class reads them again, so every later conversion uses the first values seen.
        /// </summary>
        private static double dpiWidthFactor;
        private static double dpiHeightFactor;
        public static double DpiWidthFactor
        {
            get { return dpiWidthFactor; }
        }

        public static double DpiHeightFactor
        {
            get { return dpiHeightFactor; }
        }   

        /// <summary>
        /// Unlike the cached factors, this is read from the main window on every call, and it is
        /// 1.0 while there is no main window.
        /// </summary>
        public static double PixelsPerDip
        {
            get
            {
                double pixelsPerDip = 1.0;
                if (System.Windows.Application.Current.MainWindow != null)
                {
                    pixelsPerDip = VisualTreeHelper.GetDpi(System.Windows.Application.Current.MainWindow).PixelsPerDip;
                }
                return pixelsPerDip;
            }
        }

        /// <summary>
        /// Fills the cache only when either factor is still 0. M11 and M22 are the horizontal and
        /// vertical scales of the device transform, e.g. 1.5 for a 144 DPI display, and only these
        /// diagonal entries are kept. It returns true whenever it returns.
        /// </summary>
        private static bool CheckDpiFactor()
        {
            if (dpiWidthFactor == 0.0 || dpiHeightFactor == 0.0)
            {
                PresentationSource targetSource = null; ;
                // The main window's presentation source is used when there is one, so the factors
                // match the display that window was created on.
                if (System.Windows.Application.Current != null && System.Windows.Application.Current.MainWindow != null)
                {
                    targetSource = System.Windows.PresentationSource.FromVisual(
                                    System.Windows.Application.Current.MainWindow);
                }

                System.Windows.Media.Matrix m;
                if (targetSource != null)
                {
                    m = targetSource.CompositionTarget.TransformToDevice;
                }
                else
                {
                    // 放大镜用到此处，让放大镜不受放大比例影响。
                    HwndSource source = new HwndSource(new HwndSourceParameters());
                    // A new HwndSource built from default parameters supplies a device transform
                    // when no main window exists yet.
                    m = source.CompositionTarget.TransformToDevice;
                }

                dpiWidthFactor = m.M11;
                dpiHeightFactor = m.M22;
            }

            return true;
        }

        /// <summary>
        ///   像素单位（物理坐标）的矩形转换为逻辑单位（WPF认知的DIP单位）的矩形
        /// </summary>
        public static Rect PixelRectToDipRect(Rect pixelRect)
        {
            // Example: pixel rect (300,150,600,300) at factor 1.5 becomes (200,100,400,200) in
            // DIP.
            if (CheckDpiFactor())
            {
                return new Rect(
                    pixelRect.Left / dpiWidthFactor,
                    pixelRect.Top / dpiHeightFactor,
                    pixelRect.Width / dpiWidthFactor,
                    pixelRect.Height / dpiHeightFactor);
            }

            return pixelRect;
        }

        /// <summary>
        ///   像素单位（物理坐标）的矩形转换为逻辑单位（WPF认知的DIP单位）的矩形
        /// </summary>
        public static RECT PixelRectToDipRect(RECT pixelRect)
        {
            // Edges rather than sizes are scaled, and each is truncated toward zero by the int
            // cast, e.g. right edge 301 at factor 1.5 gives 200.67, which becomes 200.
            // GetDisplayInfos uses this overload, so monitor areas hold whole DIP values.
            if (CheckDpiFactor())
            {
                return new RECT(
                    (int)(pixelRect.left / dpiWidthFactor),
                    (int)(pixelRect.top / dpiHeightFactor),
                    (int)(pixelRect.right / dpiWidthFactor),
                    (int)(pixelRect.bottom / dpiHeightFactor)
                    );
            }

            return pixelRect;
        }

        /// <summary>
        ///   像素坐标点转换为逻辑坐标点
        /// </summary>
        public static Point PixelPointToDipPoint(Point pixelPoint)
        {
            if (CheckDpiFactor())
            {
                return new Point(
                    pixelPoint.X / dpiWidthFactor,
                    pixelPoint.Y / dpiHeightFactor
                    );
            }

            return pixelPoint;
        }

        /// <summary>
        ///   Pixel length to DIP on the horizontal factor (the one callers use for sizes of images
        ///   and zones, where both factors are equal on a square-pixel screen).
        /// </summary>
        public static double PixelToDip(double pixel)
        {
            // Uses the horizontal factor.
            return PixelToDip(pixel, true);
        }

        public static double PixelToDip(double pixel, bool isWidth)
        {
            if (CheckDpiFactor())
            {
                if (!isWidth)
                {
                    return pixel / dpiHeightFactor;
                }
                else
                {
                    return pixel / dpiWidthFactor;
                }
            }

            return pixel;
        }

        /// <summary>
        /// Returns the cached factor for one axis, reading it first if it is not yet cached.
        /// </summary>
        public static double DpiFactor(bool isWidth)
        {
            if (CheckDpiFactor())
            {
                if (!isWidth)
                {
                    return dpiHeightFactor;
                }
                else
                {
                    return dpiWidthFactor;
                }
            }

            return 1;

        }

        /// <summary>
        ///   逻辑坐标（WPF DIP）转换物理坐标（像素）
        /// </summary>
        public static Rect DipRectToPixelRect(this Rect dipRect)
        {
            // Inverse of PixelRectToDipRect: DIP rect (200,100,400,200) at factor 1.5 gives
            // (300,150,600,300) in pixels.
            if (CheckDpiFactor())
            {
                return new Rect(
                    dipRect.Left * dpiWidthFactor,
                    dipRect.Top * dpiHeightFactor,
                    dipRect.Width * dpiWidthFactor,
                    dipRect.Height * dpiHeightFactor);
            }

            return dipRect;
        }

        /// <summary>
        ///   逻辑坐标（WPF DIP）转换物理坐标（像素）
        /// </summary>
        public static Point DipPointToPixelPoint(this Point dipPoint)
        {
            if (CheckDpiFactor())
            {
                return new Point(
                    dipPoint.X * dpiWidthFactor,
                    dipPoint.Y * dpiHeightFactor);
            }

            return dipPoint;
        }


        /// <summary>
        /// Scales one length by the vertical factor when isWidth is false and by the horizontal
        /// factor otherwise.
        /// </summary>
        public static double DipToPixel(double dip, bool isWidth)
        {
            if (CheckDpiFactor())
            {
                if (!isWidth)
                {
                    return dip * dpiHeightFactor;
                }
                else
                {
                    return dip * dpiWidthFactor;
                }
            }
            return dip;
        }

        /// <summary>
        ///   获取控件在屏幕上的位置（逻辑单位）
        /// </summary>
        public static Point GetScreenPoint(FrameworkElement control)
        {
            return GetScreenPoint(control, emptyPoint);
        }

        /// <summary>
        ///   获取控件上指定位置在屏幕上的位置（逻辑单位）
        /// </summary>
        public static Point GetScreenPoint(this FrameworkElement control, Point dipPoint)
        {
            // A null control returns the input point unchanged, still in DIP.
            if (control == null)
            {
                return dipPoint;
            }

            // PointToScreen returns device pixels, which the next line converts back to DIP with
            // the cached factors; WPF throws InvalidOperationException when the control is not
            // connected to a PresentationSource.
            Point pixelPoint = control.PointToScreen(dipPoint);
            return PixelPointToDipPoint(pixelPoint);
        }

        /// <summary>
        ///   获取控件在屏幕中的矩形（逻辑单位）
        /// </summary>
        public static Rect GetScreenRect(this FrameworkElement control)
        {
            if (control == null)
            {
                return emptyRect;
            }

            Point point = GetScreenPoint(control);
            // With RightToLeft flow the control's origin lands on its right edge on screen, so the
            // width is subtracted to get the left edge. Sizes come from ActualWidth and
            // ActualHeight, which are already DIP.
            if (control.FlowDirection == FlowDirection.LeftToRight)
            {
                return new Rect(point.X, point.Y, control.ActualWidth, control.ActualHeight);
            }
            else
            {
                return new Rect(point.X - control.ActualWidth, point.Y, control.ActualWidth, control.ActualHeight);
            }
        }

        /// <summary>
        /// dipRect1 is a monitor area already converted to DIP, so both inputs share units.
        /// Rectangles that only touch at an edge give 0. Example: (0,0,100,100) and (50,50,100,100)
        /// overlap in a 50 by 50 square, giving 2500.
        /// </summary>
        private static double CalcIntersectArea(RECT dipRect1, Rect dipRect2)
        {
            if (dipRect1.right <= dipRect2.Left ||
                dipRect2.Right <= dipRect1.left)
            {
                return 0;
            }

            if (dipRect1.bottom <= dipRect2.Top ||
                dipRect2.Bottom <= dipRect1.top)
            {
                return 0;
            }

            double left = Math.Max(dipRect1.left, dipRect2.Left);
            double top = Math.Max(dipRect1.top, dipRect2.Top);
            double right = Math.Min(dipRect1.right, dipRect2.Right);
            double bottom = Math.Min(dipRect1.bottom, dipRect2.Bottom);

            return (right - left) * (bottom - top);
        }

        /// <summary>
        ///   获得窗口矩形(逻辑坐标DIP)
        /// </summary>
        public static Rect GetWindowRect(IntPtr handle)
        {
            RECT dipRect = new RECT();
            // The native call fills the RECT in screen pixels, and the next line converts the
            // result to DIP.
            NativeMethods.GetWindowRect(handle, out dipRect);
            return PixelRectToDipRect(new Rect((double)dipRect.left, (double)dipRect.top, (double)dipRect.Width, (double)dipRect.Height));
        }

        public static Rect GetWindowRect(Window w)
        {
            // Left and Top are already DIP for a normal window; in any other state the work area
            // of the window's monitor is returned.
            if (w.WindowState == WindowState.Normal)
            {
                return new Rect(w.Left, w.Top, w.ActualWidth, w.ActualHeight);
            }
            else
            {
                return GetWorkingRect(w);
            }
        }

        /// <summary>
        ///   获得窗口的屏幕工作区矩形(逻辑坐标DIP)
        /// </summary>
        public static Rect GetWorkingRect(Window w)
        {
            Rect dipWorkArea;
            // SM_CMONITORS counts the display monitors; with 0 the primary work area from
            // SPI_GETWORKAREA is used instead.
            if (NativeMethods.GetSystemMetrics(SystemMetric.SM_CMONITORS) == 0)
            {
                // 没有显示器
                RECT workArea = new RECT();
                NativeMethods.SystemParametersInfo(SPI.SPI_GETWORKAREA, 0, ref workArea, 0);
                dipWorkArea = new Rect((double)workArea.left, (double)workArea.top, (double)workArea.Width, (double)workArea.Height);
            }
            else 
            {
                WindowInteropHelper helper = new WindowInteropHelper(w);
                // MONITOR_DEFAULTTONEAREST yields a monitor even when the window lies off every
                // screen.
                IntPtr monitorHandle = NativeMethods.MonitorFromWindow(helper.Handle, MONITOR.MONITOR_DEFAULTTONEAREST);

                MONITORINFO monitorInfo = new MONITORINFO();
                bool getInfoResult = NativeMethods.GetMonitorInfo(monitorHandle, monitorInfo);

                // rcWork is the monitor area without the taskbar, in pixels; the local holds
                // pixels until the return converts it to DIP.
                dipWorkArea = new Rect((double)monitorInfo.rcWork.left, (double)monitorInfo.rcWork.top, (double)monitorInfo.rcWork.Width, (double)monitorInfo.rcWork.Height);
            }

            return PixelRectToDipRect(dipWorkArea);
        }

        public static Rect GetWorkingRect(IntPtr handle)
        {
            Rect dipWorkArea;
            if (NativeMethods.GetSystemMetrics(SystemMetric.SM_CMONITORS) == 0)
            {
                // 没有显示器
                RECT workArea = new RECT();
                NativeMethods.SystemParametersInfo(SPI.SPI_GETWORKAREA, 0, ref workArea, 0);
                dipWorkArea = new Rect((double)workArea.left, (double)workArea.top, (double)workArea.Width, (double)workArea.Height);
            }
            else
            {
                // Same steps as the Window overload, but starting from a raw handle.
                IntPtr monitorHandle = NativeMethods.MonitorFromWindow(handle, MONITOR.MONITOR_DEFAULTTONEAREST);

                MONITORINFO monitorInfo = new MONITORINFO();
                bool getInfoResult = NativeMethods.GetMonitorInfo(monitorHandle, monitorInfo);

                dipWorkArea = new Rect((double)monitorInfo.rcWork.left, (double)monitorInfo.rcWork.top, (double)monitorInfo.rcWork.Width, (double)monitorInfo.rcWork.Height);
            }

            return PixelRectToDipRect(dipWorkArea);
        }

        private static DisplayInfoCollection GetDisplayInfos()
        {
            DisplayInfoCollection collection = new DisplayInfoCollection();
            // Enumerates every monitor; monitors whose GetMonitorInfo fails are skipped, and the
            // callback returns true so the enumeration continues. Collection order follows the
            // enumeration order, which AdjustMonitorsRect relies on for ties and its fallback.
            NativeMethods.EnumDisplayMonitors(IntPtr.Zero, IntPtr.Zero, delegate (
                IntPtr hMonitor,
                IntPtr hdcMonitor,
                ref Rect lprcMonitor,
                IntPtr dwData)
                {
                    MONITORINFO monitorInfo = new MONITORINFO();
                    if (NativeMethods.GetMonitorInfo(hMonitor, monitorInfo))
                    {
                        DisplayInfo di = new DisplayInfo();
                        di.Availability = monitorInfo.dwFlags.ToString();
                        // Screen sizes stay pixel strings, while both areas are DIP RECTs
                        // converted with the single cached factor pair rather than a per-monitor
                        // one.
                        di.ScreenWidth = (monitorInfo.rcMonitor.right - monitorInfo.rcMonitor.left).ToString();
                        di.ScreenHeight = (monitorInfo.rcMonitor.bottom - monitorInfo.rcMonitor.top).ToString();
                        di.MonitorArea = PixelRectToDipRect(monitorInfo.rcMonitor);
                        di.WorkArea = PixelRectToDipRect(monitorInfo.rcWork);
                        collection.Add(di);
                    }
                    return true;
                }, IntPtr.Zero);

            return collection;
        }
        /// <summary>
        ///   获得一个位于所有显示器中的矩形(逻辑坐标DIP)
        /// </summary>
        public static Rect GetWorkingRect(this Rect dipRect)
        {
            // First pulls the rect onto a monitor, then returns the work area holding its top-left
            // point. An empty rect, no monitor or no match falls through to the primary work area.
            bool hasMonitor = NativeMethods.GetSystemMetrics(SystemMetric.SM_CMONITORS) != 0;

            if (!dipRect.IsEmpty && hasMonitor)
            {
                Rect adjustRect = AdjustMonitorsRect(dipRect);
                DisplayInfoCollection collectionInfo = GetDisplayInfos();
                if (collectionInfo.Count == 0)
                {
                    return dipRect;
                }

                foreach (DisplayInfo item in collectionInfo)
                {
                    // Left and top edges are inclusive, right and bottom exclusive, so a point at
                    // x=1920 belongs to a monitor starting at 1920, not to one spanning 0 to 1920.
                    if (item.WorkArea.left <= adjustRect.X && adjustRect.X < item.WorkArea.right
                        && item.WorkArea.top <= adjustRect.Y && adjustRect.Y < item.WorkArea.bottom)
                    {
                        return new Rect(item.WorkArea.left, item.WorkArea.top, item.WorkArea.Width, item.WorkArea.Height);
                    }
                }
            }

            RECT workArea = new RECT();
            NativeMethods.SystemParametersInfo(SPI.SPI_GETWORKAREA, 0, ref workArea, 0);
            return PixelRectToDipRect(new Rect((double)workArea.left, (double)workArea.top, (double)workArea.Width, (double)workArea.Height));
        }

        /// <summary>
        ///   使moveRect处于workingDipRect的范围内
        /// </summary>
        private static Rect AdjustWorkingRect(Rect dipWorkingRect, Rect dipRect)
        {
            Rect adjustRect = dipRect;

            adjustRect.X = Math.Max(dipWorkingRect.X, adjustRect.X);
            adjustRect.Y = Math.Max(dipWorkingRect.Y, adjustRect.Y);

            if (dipWorkingRect.Right < adjustRect.Right)
            {
                if (dipWorkingRect.Width < adjustRect.Width)
                {
                    adjustRect.Width = dipWorkingRect.Width;
                }

                adjustRect.X -= (adjustRect.Right - dipWorkingRect.Right);
            }

            if (dipWorkingRect.Bottom < adjustRect.Bottom)
            {
                if (dipWorkingRect.Height < adjustRect.Height)
                {
                    adjustRect.Height = dipWorkingRect.Height;
                }

                adjustRect.Y -= (adjustRect.Bottom - dipWorkingRect.Bottom);
            }

            return adjustRect;
        }

        public static Rect AdjustWorkingRect(Window window, Rect dipRect)
        {
            return AdjustWorkingRect(GetWorkingRect(window), dipRect);
        }

        public static Rect AdjustWorkingRect(IntPtr ownerhandle, Rect dipRect)
        {
            return AdjustWorkingRect(GetWorkingRect(ownerhandle), dipRect);
        }

        public static Rect AdjustMonitorsRect(Rect dipRect)
        {
            // Returns the rect unchanged when one work area holds it completely. Otherwise the
            // work area with the largest overlap wins, with the earlier one kept on ties because
            // of the strict comparison. With no overlap at all, the first enumerated monitor's
            // work area is used.
            DisplayInfoCollection collectionInfo = GetDisplayInfos();
            if (collectionInfo.Count == 0)
            {
                return dipRect;
            }

            foreach (DisplayInfo item in collectionInfo)
            {
                if (item.WorkArea.left <= dipRect.Left && dipRect.Right <= item.WorkArea.right
                    && item.WorkArea.top <= dipRect.Top && dipRect.Bottom <= item.WorkArea.bottom)
                {
                    return dipRect;
                }
            }

            double intersectArea = 0;
            Rect intersectRect = new Rect();
            foreach (DisplayInfo item in collectionInfo)
            {
                double area2 = CalcIntersectArea(item.WorkArea, dipRect);
                if (intersectArea < area2)
                {
                    intersectArea = area2;
                    intersectRect.X = item.WorkArea.left;
                    intersectRect.Y = item.WorkArea.top;
                    intersectRect.Width = item.WorkArea.Width;
                    intersectRect.Height = item.WorkArea.Height;
                }
            }

            // A positive area means some monitor overlapped; the rect is clamped into that
            // monitor's work area.
            if (0 < intersectArea)
            {
                return AdjustWorkingRect(intersectRect, dipRect);
            }
            else
            {
                return AdjustWorkingRect(new Rect(collectionInfo[0].WorkArea.left, collectionInfo[0].WorkArea.top, collectionInfo[0].WorkArea.Width, collectionInfo[0].WorkArea.Height), dipRect);
            }
        }

        /// <summary>
        /// The parent rect is taken from the WPF Owner first, then from the native owner handle
        /// (passed in or looked up), and finally from the window's own monitor work area. The
        /// possibly looked-up handle is passed on.
        /// </summary>
        public static Point CalcToCenter(Window window, IntPtr ownerHandle)
        {
            Rect parentRect;
            if (window.Owner != null)
            {
                parentRect = GetWindowRect(window.Owner);
            }
            else
            {
                if (ownerHandle == IntPtr.Zero)
                {
                    ownerHandle = GetOwnerHandle(window);
                }
                if (ownerHandle != IntPtr.Zero)
                {
                    parentRect = GetWindowRect(ownerHandle);
                }
                else
                {
                    parentRect = GetWorkingRect(window);
                }
            }

            return CalcToCenterOfRect(window, parentRect, ownerHandle);
        }

        private static Point CalcToCenterOfRect(Window window, Rect dipRect, IntPtr ownerHandle)
        {
            // Uses ActualWidth when layout has run, else Width, and 0 when Width is NaN (auto).
            // Example: parent (100,100,800,600) and a 400 by 300 window center at (300,250).
            double width = window.ActualWidth == 0 ? (Double.IsNaN(window.Width) ? 0 : window.Width) : window.ActualWidth;
            double height = window.ActualHeight == 0 ? (Double.IsNaN(window.Height) ? 0 : window.Height) : window.ActualHeight;
            double center_X = dipRect.Left + (dipRect.Width - width) / 2;
            double center_Y = dipRect.Top + (dipRect.Height - height) / 2;
            Rect centerDipRect;
            if (ownerHandle != IntPtr.Zero)
            {
                centerDipRect = AdjustWorkingRect(ownerHandle, new Rect(center_X, center_Y, width, height));
            }
            else
            {
                Window wndParent = window.Owner;
                if (wndParent == null)
                {
                    ownerHandle = GetOwnerHandle(window);
                    if (ownerHandle != IntPtr.Zero)
                    {
                        wndParent = GetOwnerWindow(ownerHandle);
                    }
                }
                // Without an owner handle, the work area comes from the WPF owner, from the window
                // behind the native owner, or from the window itself.
                centerDipRect = AdjustWorkingRect(wndParent ?? window, new Rect(center_X, center_Y, width, height));
            }

            // Taking the maximum with the unclamped center keeps only pushes to the right or down;
            // shifts to the left or up made by the clamp are dropped.
            return new Point(Math.Max(centerDipRect.Left, center_X), Math.Max(centerDipRect.Top, center_Y));
        }

        public static void MoveToCenter(Window window)
        {
            // The window is centered on its parent first, then kept within the monitors; the
            // second pass uses Width and Height, not the actual sizes.
            Point point = CalcToCenter(window, IntPtr.Zero);

            Size size = new Size(window.Width, window.Height);
            Rect rect = new Rect(point, size);
            rect = AdjustMonitorsRect(rect);

            window.Left = rect.Left;
            window.Top = rect.Top;
        }

        /// <summary>
        ///   将非模态窗口置于当前显示器上的最中心（与其父窗口没有关系）
        /// </summary>
        public static void MoveToMonitorCenter(Window window)
        {
            Rect workingRect = GetWorkingRect(window);
            // Width is preferred and ActualWidth is used when Width is NaN. Example: work area
            // (0,0,1920,1040) and a 400 by 300 window give Left 760 and Top 370.
            window.Left = workingRect.Left + workingRect.Width / 2 - (double.IsNaN(window.Width) ? window.ActualWidth : window.Width) / 2;
            window.Top = workingRect.Top + workingRect.Height / 2 - (double.IsNaN(window.Height) ? window.ActualHeight : window.Height) / 2;
        }

        public static double CalcExactDecimal(double value)
        {
            // Casting infinity to decimal throws OverflowException, so infinities are returned as
            // they are.
            if (double.IsInfinity(value))
            {
                return value;
            }
            else
            {
                // The cast to decimal keeps 15 significant digits, so 0.30000000000000004 becomes
                // 0.3. Magnitudes beyond decimal's range, about 7.9e28, throw OverflowException.
                return Convert.ToDouble((decimal)value);
            }
        }

        // 把布局位置和尺寸校正到整数逻辑像素上
        public static double RoundLayoutValue(double value, bool isWidth)
        {
            // Snaps to whole device pixels, e.g. 10.3 at factor 1.5 becomes 15/1.5 = 10. Reads
            // the factors first when they are not yet cached.
            CheckDpiFactor();
            double newValue = value;
            if (isWidth)
            {
                // At factor 1 the value is returned unrounded, so 10.3 stays 10.3.
                if (dpiWidthFactor != 1)
                {
                    newValue = Math.Round(value * dpiWidthFactor, MidpointRounding.AwayFromZero) / dpiWidthFactor;
                }
            }
            else
            {
                if (dpiHeightFactor != 1)
                {
                    newValue = Math.Round(value * dpiHeightFactor, MidpointRounding.AwayFromZero) / dpiHeightFactor;
                }
            }

            return newValue;
        }

        public static IntPtr GetOwnerHandle(Window window)
        {
            // Returns zero when the window has no HWND yet or has no owner; GW_OWNER asks Win32
            // for the owner window.
            IntPtr handle = new WindowInteropHelper(window).Handle;
            IntPtr ownerHandle = IntPtr.Zero;
            if (handle != IntPtr.Zero)
            {
                ownerHandle = NativeMethods.GetWindow(handle, GetWindowConstants.GW_OWNER);
            }

            return ownerHandle;
        }

        public static Window GetOwnerWindow(IntPtr ownerHandle)
        {
            Window window = null;
            if (ownerHandle != IntPtr.Zero)
            {
                // Gives a WPF Window only when the owner HWND belongs to an HwndSource in this
                // process whose root visual is a Window; a native owner gives null.
                HwndSource fromHwnd = HwndSource.FromHwnd(ownerHandle);
                if (fromHwnd != null && fromHwnd.RootVisual != null)
                {
                    window = fromHwnd.RootVisual as Window;
                }
            }
            return window;
        }
    }
}
