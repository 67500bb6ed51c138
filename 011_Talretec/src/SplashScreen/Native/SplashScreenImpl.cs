/*
 * A borderless, transparent 500×260 window, centred on a given rectangle, that paints a
 * prerendered background and, on each render, a percentage label with a circular arc that grows
 * with progress. The background is composed once from a DrawingGroup in a XAML resource dictionary
 * plus an optional image file, rendered into a frozen bitmap brush. A close button in the
 * top-right cell and a window hook for WM_COMMAND with IDCANCEL only set a flag; the next
 * assignment to Progress then kills the current process. Progress only moves forward within 0 to
 * 100.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Talretec.SplashScreen.Native
{
    public sealed class SplashScreenImpl : Window, IDisposable
    {
        // Exit button
        Image closeButton = null;
        /// <summary>
        /// Installed once in OnSourceInitialized and removed in OnClosed.
        /// </summary>
        HwndSourceHook sourceHook = null;

        public string AppName { get; set; }
        /// <summary>
        /// Set by DrawBackgroundImage; OnRender draws it, so it must be set before the window first
        /// renders.
        /// </summary>
        public ImageBrush BackgroundImage { get; private set; }
        /// <summary>
        /// Raised by the close button or by a Cancel command; only the Progress setter acts on it.
        /// </summary>
        bool ForceCloseApp { get; set; }
        /// <summary>
        /// When false, Progress assignments are ignored apart from the forced-close check.
        /// </summary>
        public bool ProgressVisible { get; set; }
        
        /// <summary>
        /// Starts at -1 so that the first valid value, including 0, is accepted.
        /// </summary>
        double progress = -1.0;
        public double Progress
        {
            get { return progress; }
            set 
            {
                // The forced-close check comes before every other check, so a pending close takes
                // effect even when progress is hidden or the value is rejected.
                if (ForceCloseApp == true)
                {
                    // Environment.Exit and Application.Current.Shutdown is not working.
                    Process.GetCurrentProcess().Kill();
                    return;
                }


                if(ProgressVisible == false)
                {
                    return;
                }

                if (value < 0)
                    return;
                if (value > 100)
                    return;

                // Only increasing values are kept: after 40, a later 35 or 40 is ignored, so the
                // arc does not shrink.
                if (value <= progress)
                    return;

                progress = value;

                // Redraws immediately only when a WPF Application exists; otherwise the next
                // OnRender refreshes the drawing.
                if (Application.Current != null)
                {
                    UpdateProgressDrawing();
                }
            }
        }

        Brush GetProgressBarBrush()
        {
            return new SolidColorBrush(Color.FromArgb(204, 125, 125, 125));
        }

        /// <summary>
        /// Retained drawing that UpdateProgressDrawing reopens and refills; OnRender draws it over
        /// the background.
        /// </summary>
        DrawingGroup progressDrawing = new DrawingGroup();
        const double ProgressBarHeight = 6;

        public SplashScreenImpl(string appName, Rect rect)
        {
            AppName = appName;

            this.ShowInTaskbar = false;
            this.ProgressVisible = true;
            this.WindowStyle = WindowStyle.None;
            this.AllowsTransparency = true;
            this.Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
            // The window size is fixed to ScreenSize, the same size the background bitmap is
            // rendered at.
            this.Width  = ScreenSize.Width;
            this.Height = ScreenSize.Height;
            this.ResizeMode = ResizeMode.NoResize;
            this.Focusable = false;

            WindowStartupLocation = WindowStartupLocation.Manual;
            // Centres the window on rect: for a 1920×1080 rect at the origin, Left = 960 − 250 =
            // 710 and Top = 540 − 130 = 410.
            Left = rect.Left + rect.Width / 2 - Width / 2;
            Top = rect.Top + rect.Height / 2 - Height / 2;

            this.closeButton = new Image();
            closeButton.Opacity = OpacityUnhover;

            BitmapImage btnImage = new BitmapImage();
            btnImage.BeginInit();
            btnImage.UriSource = new Uri(String.Format("pack://application:,,,/Talretec.Foundation.UI;component/Images/frontpanel_close.png"));
            btnImage.EndInit();
            // Freezing makes the bitmap immutable and usable from other threads.
            if (btnImage.CanFreeze == true)
            {
                btnImage.Freeze();
            }
            closeButton.Source = btnImage;

            // Column 1 is the Auto-width column, and with no row set the button sits in the
            // Auto-height first row, which places it in the top-right corner.
            Grid.SetColumn(closeButton, 1);
            closeButton.MouseEnter += new MouseEventHandler(CloseButton_MouseEnter);
            closeButton.MouseLeave += new MouseEventHandler(CloseButton_MouseLeave);
            closeButton.MouseLeftButtonDown += new MouseButtonEventHandler(CloseButton_MouseLeftButtonDown);

            Grid grid = new Grid();

            RowDefinition rowDef1 = new RowDefinition();
            rowDef1.Height = new GridLength(0, GridUnitType.Auto);

            RowDefinition rowDef2 = new RowDefinition();
            rowDef2.Height = new GridLength(1, GridUnitType.Star);

            ColumnDefinition colDef1 = new ColumnDefinition();
            colDef1.Width = new GridLength(1, GridUnitType.Star);

            ColumnDefinition colDef2 = new ColumnDefinition();
            colDef2.Width = new GridLength(0, GridUnitType.Auto);

            grid.RowDefinitions.Add(rowDef1);
            grid.RowDefinitions.Add(rowDef2);
            grid.ColumnDefinitions.Add(colDef1);
            grid.ColumnDefinitions.Add(colDef2);


            grid.Children.Add(this.closeButton);

            this.Content = grid;
        }

        /// <summary>
        /// Detaches the close-button handlers and drops references; the window itself is not closed
        /// here.
        /// </summary>
        public void Dispose()
        {
            if (this.closeButton != null)
            {
                this.closeButton.MouseEnter -= new MouseEventHandler(CloseButton_MouseEnter);
                this.closeButton.MouseLeave -= new MouseEventHandler(CloseButton_MouseLeave);
                this.closeButton.MouseLeftButtonDown -= new MouseButtonEventHandler(CloseButton_MouseLeftButtonDown);
                this.closeButton = null;
            }
            sourceHook = null;
            progressDrawing = null;
        }

        /// <summary>
        /// Loads the resource dictionary at appLogoUri and takes its DrawingLayer entry as the base
        /// picture. If the file at ciImageFilePath exists, it is drawn into CIRect, which is 224×50
        /// at (20,210). The result is rendered once into a 500×260 bitmap at 96 DPI and wrapped in
        /// a frozen brush that stretches uniformly and aligns to the top.
        /// </summary>
        public ImageBrush GetBackgroundImage(string appLogoUri, string ciImageFilePath, bool forAboutDlg = false)
        {
            DrawingGroup backgroundImageSource = null;
            ResourceDictionary resourceDictionary = new ResourceDictionary();
            resourceDictionary.Source = new Uri(appLogoUri);

            if (resourceDictionary != null
                && resourceDictionary.Contains("DrawingLayer"))
            {
                backgroundImageSource = resourceDictionary["DrawingLayer"] as DrawingGroup;
            }

            BitmapImage ciImage = null;
            if (ciImageFilePath != null && System.IO.File.Exists(ciImageFilePath) == true)
            {
                ciImage = new BitmapImage();
                ciImage.BeginInit();
                ciImage.CacheOption = BitmapCacheOption.Default;
                // DelayCreation defers decoding until the image is first used.
                ciImage.CreateOptions = BitmapCreateOptions.DelayCreation;
                ciImage.UriSource = new Uri(ciImageFilePath, UriKind.Absolute);
                ciImage.EndInit();
                if (ciImage.CanFreeze == true)
                {
                    ciImage.Freeze();
                }
            }


            DrawingVisual drawingVisual = new DrawingVisual();

            using (DrawingContext drawingContext = drawingVisual.RenderOpen())
            {
                drawingContext.DrawDrawing(backgroundImageSource);
                if(ciImage != null)
                    drawingContext.DrawImage(ciImage, CIRect);
            }

            // Rendering into a bitmap fixes the composed picture once, so later renders only draw
            // that bitmap.
            RenderTargetBitmap bitmapSourece = new RenderTargetBitmap((int)ScreenSize.Width, (int)ScreenSize.Height, 96, 96, PixelFormats.Default);
            bitmapSourece.Render(drawingVisual);
            bitmapSourece.Freeze();

            ImageBrush imageBrush = new ImageBrush(bitmapSourece);
            {
                imageBrush.Stretch = Stretch.Uniform;
                imageBrush.AlignmentY = AlignmentY.Top;
            }
            imageBrush.Freeze();
            return imageBrush;
        }

        public void DrawBackgroundImage(string appLogoUri, string ciImageFilePath)
        {
            this.BackgroundImage = GetBackgroundImage(appLogoUri, ciImageFilePath);
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            // The background fills the ScreenSize rectangle from the origin; the progress drawing
            // is refreshed just before it is drawn over the background.
            dc.DrawImage(BackgroundImage.ImageSource, new System.Windows.Rect(ScreenSize));
            UpdateProgressDrawing();
            dc.DrawDrawing(progressDrawing);
        }


        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            var hwnd = new WindowInteropHelper(this).Handle;
		    if( hwnd != IntPtr.Zero )
		    {
                if (this.sourceHook == null)
                {
                    this.sourceHook = new HwndSourceHook(WindowProc);
                    // Adds WindowProc to the window's message processing once the native handle
                    // exists, and only once.
                    HwndSource.FromHwnd(hwnd).AddHook(this.sourceHook);
                }
		    }		
        }

        protected override void OnClosed(EventArgs e)
        {
            if (sourceHook != null)
            {
                var hwnd = new WindowInteropHelper(this).Handle;
                if (hwnd != IntPtr.Zero)
                {
                    var window = HwndSource.FromHwnd(hwnd);
                    if (window != null)
                    {
                        window.RemoveHook(sourceHook);
                    }
                }
                sourceHook = null;
            }

            base.OnClosed(e);
        }

        private IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // For WM_COMMAND the low 16 bits of wParam hold the command id. IDCANCEL only marks
            // the app for a forced close, and handled stays false, so default processing
            // continues.
            if (msg == WM_COMMAND)
            {
                if ((wParam.ToInt32() & 0xFFFF) == IDCANCEL)
                {
                    ForceCloseApp = true;
                }
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// Rewrites the whole progress drawing each time: Open replaces the group's previous
        /// contents, and Close commits the new ones.
        /// </summary>
        private void UpdateProgressDrawing()
        {
            var dc = this.progressDrawing.Open();
            if(0 <= Progress && Progress <= 100)
            {
                // Draw a percentage text
                var progressText = new FormattedText(string.Empty + Progress + "%",
                                                     System.Globalization.CultureInfo.CurrentCulture,
                                                     this.FlowDirection,
                                                     new Typeface(this.FontFamily,
                                                                  this.FontStyle,
                                                                  this.FontWeight,
                                                                  this.FontStretch),
                                                                  12,
                                                                  GetProgressBarBrush(),
                                                                  1.0);
                // The label's top-left corner is at (20,225), the same vertical position used for
                // the circle.
                dc.DrawText(progressText, new Point(20, 225));


                // draw circle
                double circleOffset = progressText.Width + 22;
                // circleOffset is the label width plus 22, that is 2 units past the label's end,
                // because the label starts at x = 20; the arc is a 12×12 circle drawn with the
                // same brush.
                dc.DrawGeometry(null,
                               new Pen(GetProgressBarBrush(), CircleStrokeThickness), 
                               GetCircleGeometry(new Point(circleOffset, 225), new Size(12, 12), CircleStrokeThickness, Progress));
            }

            dc.Close();
        }

        #region etc
        /// <summary>
        /// CIRect is where the optional image file is drawn; ScreenSize is both the window size and
        /// the bitmap size.
        /// </summary>
        readonly Rect CIRect = new Rect(20, 210, 224, 50);
        readonly Size ScreenSize = new Size(500, 260);
        readonly Pen OuterBorder = new Pen(new SolidColorBrush(Color.FromArgb(0xff, 0x7f, 0x7f, 0x7f)), 1.0);

        /// <summary>
        /// Win32 message id and command id tested by WindowProc.
        /// </summary>
        const int    WM_COMMAND = 0x0111;
        const int    IDCANCEL   = 2;
        readonly double CircleStrokeThickness = 2;
        /// <summary>
        /// Close-button opacity without and with the mouse over it.
        /// </summary>
        const double OpacityUnhover = 0.4, OpacityHover = 0.8;

        #endregion /etc

        #region user actions
        private void CloseButton_MouseEnter(object sender, MouseEventArgs e)
        {
            this.closeButton.Opacity = OpacityHover;
        }

        private void CloseButton_MouseLeave(object sender, MouseEventArgs e)
        {
            this.closeButton.Opacity = OpacityUnhover;
        }

        /// <summary>
        /// Only sets the flag; the process is killed on the next Progress assignment.
        /// </summary>
        private void CloseButton_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            ForceCloseApp = true;
        }

        #endregion /user actions

        /// <summary>
        /// Builds a clockwise arc that starts at 12 o'clock on a circle of radius max(width,
        /// height)/2 and sweeps percentage × 3.6 degrees, capped at 100%. For point (x,225), size
        /// 12×12, stroke 2 and 50%: radius 6, sweep 180, start (x+10, 227); ComputeCoordinate gives
        /// (0,6), so the end is (x+10, 239), directly below the start, and IsLargeArc is false.
        /// </summary>
        public PathGeometry GetCircleGeometry(Point point, Size size, double strokeThickness, double percentage)
        {
            double halfSize = Math.Max(size.Width, size.Height) / 2;
            double value = (percentage > 100 ? 100 : percentage) * 360 / 100;

            double margin = 4.0;

            // 시작점
            Point startPoint = new Point(point.X + halfSize + margin, point.Y + strokeThickness);

            // 끝점
            Point endPoint = this.ComputeCoordinate(value, halfSize, halfSize);
            endPoint.X += point.X + halfSize + margin;
            endPoint.Y += point.Y + halfSize + strokeThickness;

            ArcSegment path = new ArcSegment();
            path.SweepDirection = SweepDirection.Clockwise;

            PathSegmentCollection paths = new PathSegmentCollection();
            paths.Add(path);
            PathFigure figures = new PathFigure();
            figures.Segments = paths;
            PathFigureCollection collections = new PathFigureCollection();
            collections.Add(figures);

            // Above 180 degrees the arc has to take the longer way round between start and end.
            bool isLargeArc = (value > 180) ? true : false;
            Size arcSize = new Size(halfSize, halfSize);
            figures.StartPoint = startPoint;
            // 종료점과 시작점의 위치가 동일할 경우 원이 그려지지 않는다
            // 값을 변경하여 동일하지 않도록 조정
            if (startPoint.X == Math.Round(endPoint.X)
                && startPoint.Y == Math.Round(endPoint.Y))
            {
                endPoint.X -= 0.01;
            }
            path.Point = endPoint;
            path.Size = arcSize;
            path.IsLargeArc = isLargeArc;

            return new PathGeometry(collections);
        }

        /// <summary>
        /// Returns an offset from the circle's centre, not an absolute point; the caller adds the
        /// centre.
        /// </summary>
        private Point ComputeCoordinate(double angle, double radiusX, double radiusY)
        {
            double resultx = 0, resulty = 0;
            // Degrees are converted to radians with 0.017453292519943295 (PI/180).
            // The angle is shifted by -90 degrees so that 0 points to 12 o'clock.
            double radian = 0.017453292519943295 * (angle - 90);
            resultx = radiusX * Math.Cos(radian);
            resulty = radiusY * Math.Sin(radian);
            return new Point(resultx, resulty);
        }
    }
}
