/*
 * Lets the user pick a rectangle of the screen and returns it as an image. GetImage minimizes and
 * hides the parent window, then builds a topmost borderless window whose constructor copies the
 * desktop pixels into a BitmapSource and sizes the window over that area. It then shows the window
 * modally. Mouse down, move and up update a shared dragRect in window DIPs. OnRender paints the
 * snapshot with a dimming mask outside dragRect, and a tooltip shows the size in pixels. Mouse up
 * sets DialogResult, after which GetImage restores the parent and crops the snapshot to dragRect
 * converted to pixels.
 */
namespace Talretec.Controls.Native
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls.Primitives;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    using Int32Rect = System.Windows.Int32Rect;
    using Brush = System.Windows.Media.Brush;
    using Brushes = System.Windows.Media.Brushes;
    using Color = System.Windows.Media.Color;
    using Rectangle = System.Windows.Shapes.Rectangle;
    using Point = System.Windows.Point;
    using Pen = System.Windows.Media.Pen;
    using PixelFormat = System.Drawing.Imaging.PixelFormat;
    using Image = Talretec.Controls.Image;

    public class CaptureWindowImpl : Window, IDisposable
    {
        private Toast toast;
        /// <summary>
        /// Mouse-down position in window DIPs; CalcDragRect pairs it with last to form the
        /// selection.
        /// </summary>
        private Point start;
        private Point last;
        private ToolTip toolTip;

        /// <summary>
        /// Stays Empty until the first mouse down; OnRender masks the whole window and
        /// CreateCaptureImage returns null while it is Empty.
        /// </summary>
        private Int32Rect dragRect = Int32Rect.Empty;
        static CaptureWindowImpl()
        {
            // Makes a theme style keyed on this type apply to the window.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CaptureWindowImpl), new FrameworkPropertyMetadata(typeof(CaptureWindowImpl)));
        }
        private Engine Engine { get; set; }
        private Rect WorkingRect { get; set; }
        public CaptureWindowImpl(Engine engine, Window parent, Rect workingRect)
        {
            this.Engine = engine;
            this.WorkingRect = workingRect;
            // The window covers the bounds of the top-level window with class name "Progman". The
            // pixel rect drives the screen copy and its DIP conversion drives the WPF placement,
            // so snapshot pixels line up with screen pixels.
            IntPtr programHandle = NativeMethods.FindWindow("Progman", null);
            RECT programRect = new RECT();
            NativeMethods.GetWindowRect(programHandle, out programRect);
            RECT programDipRect = programRect.PixelRectToDipRect();

            this.Left = programDipRect.left;
            this.Top = programDipRect.top;
            this.Width = programDipRect.Width;
            this.Height = programDipRect.Height;

            this.Topmost = true;
            this.WindowStyle = WindowStyle.None;
            this.Cursor = Cursors.Cross;

            this.toolTip = new ToolTip();
            this.toolTip.Placement = PlacementMode.Top;
            this.Loaded += this_Loaded;

            // Alpha 64 of 255 gives roughly 25% black over the unselected area.
            this.mask = new SolidColorBrush(Color.FromArgb(64, 0, 0, 0));
            RenderOptions.SetEdgeMode(this, EdgeMode.Aliased);

            this.pen = new Pen(Brushes.Black, 1);

            Bitmap image = null;
            IntPtr hBitmap = IntPtr.Zero;

            try
            {
                // The copy runs in the constructor, before this window is shown, and GetImage has
                // already hidden the parent, so neither window appears in the snapshot.
                image = new Bitmap(programRect.Width, programRect.Height, PixelFormat.Format32bppArgb);
                using (Graphics g = Graphics.FromImage(image))
                {
                    g.CopyFromScreen(programRect.left, programRect.top, 0, 0, image.Size);
                    hBitmap = image.GetHbitmap();
                    this.screen = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                    // The GDI handle is freed right after conversion and zeroed, so the catch
                    // block does not delete it a second time.
                    NativeMethods.DeleteObject(hBitmap);
                    hBitmap = IntPtr.Zero;
                }
                image.Dispose();
                image = null;
            }
            catch (Exception)
            {
                // On any failure, whatever GDI objects exist are released and the exception is
                // rethrown; GetImage catches it and shows the out-of-memory warning.
                if (this.screen != null)
                    this.screen = null;
                if (hBitmap != IntPtr.Zero)
                    NativeMethods.DeleteObject(hBitmap);
                if (image != null)
                    image.Dispose();
                throw;
            }
        }

        private BitmapSource screen { get; set; }
        private SolidColorBrush mask { get; set; }
        private Pen pen { get; set; }

        public void Dispose()
        {
            this.Dispose(true);
        }
        private bool disposed = false;
        /// <summary>
        /// Repeat calls do nothing because of the disposed flag; only managed references and the
        /// toast are released, and the window itself is not closed here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                this.UnregisterEvent();

                if (this.toast != null)
                {
                    this.toast.Dispose();
                    this.toast = null;
                }

                this.Engine = null;
                this.screen = null;
                this.mask = null;
                this.pen = null;
                this.toolTip = null;
            }

            this.disposed = true;
        }
        private void UnregisterEvent()
        {
            this.Loaded -= this_Loaded;
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Returning null exposes no automation peer for this window.
            return null;
        }

        /// <summary>
        /// The toast is created once and reused if Loaded fires again. Activate gives the window
        /// keyboard focus so Escape reaches OnKeyDown.
        /// </summary>
        private void this_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.toast == null)
            {
                this.toast = new Toast(Engine);
                this.toast.WorkingRect = this.WorkingRect;
            }
            this.Activate();
            this.toast.Show(this, Engine.StringManager.GetString("IDS_T_ScreenCapture", false));
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // The tooltip opens in its own popup, so it is closed explicitly when the window
            // closes.
            this.toolTip.IsOpen = false;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            ModifierKeys modifiers = e.KeyboardDevice.Modifiers;
            Key key = e.GetRealKey();

            // Closing without setting DialogResult makes ShowDialog return false, so GetImage
            // returns null for both Alt+F4 and Escape.
            if (modifiers == ModifierKeys.Alt && key == Key.F4)
            {
                this.Close();
                e.Handled = true;
            }
            if (e.Key == Key.Escape)
            {
                this.Close();
                e.Handled = true;
            }
        }
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);

            // Any mouse button starts a selection. Start and last are equal here, so dragRect has
            // zero size at the press point.
            this.start = e.GetPosition(this);
            this.last = e.GetPosition(this);
            this.dragRect = CalcDragRect(start, last, this.ActualWidth, this.ActualHeight);

            string toolTipFormat = Engine.StringManager.GetFormatString("IDS_SizeScreenToolTipFormat", ContainerType.None);
            // DIPs are converted to pixels so the tooltip reports real pixels; for example, at
            // 150% scaling a 100-DIP drag shows as 150.
            Point pixelSize = new Point(dragRect.Width, dragRect.Height).DipPointToPixelPoint();
            toolTip.Content = string.Format(toolTipFormat, (int)pixelSize.X, (int)pixelSize.Y);
            Point point = this.PointToScreen(new Point(this.dragRect.X, this.dragRect.Y));
            // PlacementRectangle needs screen coordinates, and PlacementMode.Top puts the tooltip
            // above the selection's starting point.
            this.toolTip.PlacementRectangle = new Rect(point.X, point.Y, dragRect.Width, dragRect.Height);
            this.toolTip.IsOpen = true;
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Moves with no button held are ignored, so the pointer can roam before the press
            // without changing the selection.
            if (e.LeftButton == MouseButtonState.Pressed || e.RightButton == MouseButtonState.Pressed)
            {
                last = e.GetPosition(this);
                this.dragRect = CalcDragRect(start, last, this.ActualWidth, this.ActualHeight);

                string toolTipFormat = Engine.StringManager.GetFormatString("IDS_SizeScreenToolTipFormat", ContainerType.None);
                Point pixelSize = new Point(dragRect.Width, dragRect.Height).DipPointToPixelPoint();
                this.toolTip.Content = string.Format(toolTipFormat, (int)pixelSize.X, (int)pixelSize.Y);
                this.InvalidateVisual();
            }
        }
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);

            // Uses last from the final mouse move, not the release position. Setting DialogResult
            // to true closes the modal window and makes ShowDialog return true.
            this.dragRect = CalcDragRect(start, last, this.ActualWidth, this.ActualHeight);
            this.InvalidateVisual();
            this.toolTip.IsOpen = false;
            this.DialogResult = true;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            if (screen == null)
            {
                return;
            }

            Rect whole = new Rect(0, 0, this.ActualWidth, this.ActualHeight);
            // The snapshot is stretched over the full client area, which matches the screen 1:1
            // because of the sizing done in the constructor.
            drawingContext.DrawImage(screen, whole);

            if (this.dragRect == Int32Rect.Empty)
            {
                drawingContext.DrawRectangle(mask, null, whole);
            }
            else
            {
                // Four bands leave the selection unmasked without overlapping: full-width bands
                // above and below, and selection-height bands to the left and right. For a
                // 1000x800 window and a selection of (100,50,200,100) they are (0,0,1000,50),
                // (0,150,1000,650), (0,50,100,100) and (300,50,700,100).
                drawingContext.DrawRectangle(mask, null, new Rect(whole.Left, whole.Top, whole.Width, dragRect.Y - whole.Top));
                drawingContext.DrawRectangle(mask, null, new Rect(whole.Left, dragRect.Y + dragRect.Height, whole.Width, whole.Bottom - (dragRect.Y + dragRect.Height)));
                drawingContext.DrawRectangle(mask, null, new Rect(whole.Left, dragRect.Y, dragRect.X - whole.Left, dragRect.Height));
                drawingContext.DrawRectangle(mask, null, new Rect(dragRect.X + dragRect.Width, dragRect.Y, whole.Right - (dragRect.X + dragRect.Width), dragRect.Height));
            }
            drawingContext.DrawRectangle(null, pen, new Rect(dragRect.X, dragRect.Y, dragRect.Width, dragRect.Height));
        }

        private BitmapSource CreateCaptureImage()
        {
            // A click without dragging gives zero width or height, and no selection at all gives
            // Empty; both cases produce null, which GetImage treats as no image.
            if (dragRect == Int32Rect.Empty)
            {
                return null;
            }
            if (dragRect.Width == 0 || dragRect.Height == 0)
            {
                return null;
            }

            Rect dragDipRect = new Rect(dragRect.X, dragRect.Y, dragRect.Width, dragRect.Height);
            // The snapshot is stored in screen pixels, so the DIP selection must be scaled before
            // cropping; the casts then truncate any fractions.
            Rect pixelRect = dragDipRect.DipRectToPixelRect();

            CroppedBitmap cropImg = new CroppedBitmap(screen, new Int32Rect((int)pixelRect.X, (int)pixelRect.Y, (int)pixelRect.Width, (int)pixelRect.Height));
            return cropImg;
        }

        public static Image GetImage(Window parent, Engine engine)
        {
            IntPtr handle = new WindowInteropHelper(parent).Handle;
            WindowState state = parent.WindowState;

            // The parent is minimized and hidden so it is not part of the screen copy taken by the
            // constructor.
            NativeMethods.ShowWindow(handle, (int)ShowWindowConsts.SW_MINIMIZE);
            NativeMethods.ShowWindow(handle, (int)ShowWindowConsts.SW_HIDE);
            CaptureWindowImpl captureWindow = null;
            bool? flag = null;

            try
            {
                captureWindow = new CaptureWindowImpl(engine, parent, parent.RestoreBounds.GetWorkingRect());
            }
            catch (Exception)
            {
                // A constructor failure, such as running out of memory for the full-screen bitmap,
                // skips the dialog; flag stays null and the method returns null.
                engine.Framework.WarningMessageUsingKey("IDS_W_OutOfMemory");
                captureWindow = null;
            }

            if (captureWindow != null)
            {
                flag = captureWindow.ShowDialog();
            }

            // The parent is restored to maximized or normal state whether or not the capture
            // succeeded, using the state saved before it was hidden.
            if (state == WindowState.Maximized)
            {
                NativeMethods.ShowWindow(handle, (int)ShowWindowConsts.SW_SHOW);
                NativeMethods.ShowWindow(handle, (int)ShowWindowConsts.SW_MAXIMIZE);
            }
            else
            {
                NativeMethods.ShowWindow(handle, (int)ShowWindowConsts.SW_SHOW);
                NativeMethods.ShowWindow(handle, (int)ShowWindowConsts.SW_RESTORE);
            }

            // An Image is returned only when the dialog ended through mouse up and the selection
            // has a non-zero area.
            if (flag != null && flag.Value)
            {
                BitmapSource bitmapSource = captureWindow.CreateCaptureImage();
                if (bitmapSource != null)
                {
                    Image image = new Image(engine, bitmapSource, null);

                    return image;
                }
            }

            return null;
        }

        /// <summary>
        /// Orders the two corners so a drag in any direction gives a positive size. The left and
        /// top edges are rounded and the width and height rounded up, then capped to the window
        /// size. For example, start (10.4,20) and last (5.2,30.1) give (5,20,6,11).
        /// </summary>
        private static Int32Rect CalcDragRect(Point start, Point last, double maxWidth, double maxHeight)
        {
            double left = Math.Min(start.X, last.X);
            double top = Math.Min(start.Y, last.Y);
            double right = Math.Max(start.X, last.X);
            double bottom = Math.Max(start.Y, last.Y);

            return new Int32Rect((int)Math.Round(left), (int)Math.Round(top), (int)Math.Min(Math.Ceiling(right - left), maxWidth), (int)Math.Min(Math.Ceiling(bottom - top), maxHeight));
        }
    }
}
