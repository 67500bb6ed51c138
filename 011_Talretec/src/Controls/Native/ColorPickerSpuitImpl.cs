/*
 * A screen eyedropper. Start sets an override cursor from CursorPath, installs system-wide
 * low-level keyboard and mouse hooks, and captures the mouse. On each mouse move the hook copies a
 * 21×21 screen patch centered on the cursor into Image and sets Color to the center pixel. A
 * left-button release raises SelectedColorChanged, and Escape raises Canceled. End and Dispose
 * restore the cursor and remove the hooks, so a Start must be paired with one of them.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// ColorPickerPart의 Impl
    /// </summary>
    internal sealed class ColorPickerSpuitImpl
        : ContentControl, IDisposable
    {
        #region Windows API
        private const int SPIF_UPDATEINIFILE = 0x1;
        private const int SPIF_SENDCHANGE = 0x2;
        private const int SPI_SETCURSORS = 0x0057;
        #endregion

        /// <summary>
        /// Point Property
        /// </summary>
        public static readonly DependencyProperty PointProperty =
                   DependencyProperty.Register("Point", typeof(System.Windows.Point), typeof(ColorPickerSpuitImpl),
                   new PropertyMetadata());

        /// <summary>
        /// Image Property
        /// </summary>
        public static readonly DependencyProperty ImageProperty =
                   DependencyProperty.Register("Image", typeof(ImageSource), typeof(ColorPickerSpuitImpl),
                   new PropertyMetadata());

        /// <summary>
        /// Spuit Color Property
        /// </summary>
        public static readonly DependencyProperty ColorProperty =
                   DependencyProperty.Register("Color", typeof(System.Windows.Media.Color), typeof(ColorPickerSpuitImpl),
                   new PropertyMetadata(System.Windows.Media.Colors.Transparent));

        /// <summary>
        /// Point
        /// </summary>
        public System.Windows.Point Point
        {
            get
            {
                return (System.Windows.Point)GetValue(PointProperty);
            }
            set
            {
                SetValue(PointProperty, value);
            }
        }

        /// <summary>
        /// Image
        /// </summary>
        public ImageSource Image
        {
            get
            {
                return (ImageSource)GetValue(ImageProperty);
            }
            set
            {
                SetValue(ImageProperty, value);
            }
        }

        /// <summary>
        /// Spuit Color.
        /// </summary>
        public System.Windows.Media.Color Color
        {
            get
            {
                return (System.Windows.Media.Color)GetValue(ColorProperty);
            }
            set
            {
                SetValue(ColorProperty, value);
            }
        }

        /// <summary>
        /// Cursor경로.
        /// </summary>
        public string CursorPath
        {
            private get;
            set;
        }
        #region HookProc
        /// <summary>
        /// Zero means the hook is not installed. SetHook installs only hooks that are still zero,
        /// and SetUnHook resets both to zero.
        /// </summary>
        private IntPtr keyboardHookId = IntPtr.Zero, mouseHookId = IntPtr.Zero;
        #endregion

        /// <summary>
        /// 정적 생성자.
        /// </summary>
        static ColorPickerSpuitImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ColorPickerSpuitImpl),
                                                        new FrameworkPropertyMetadata(typeof(ColorPickerSpuitImpl)));
        }

        /// <summary>
        /// 소멸자.
        /// </summary>
        ~ColorPickerSpuitImpl()
        {
            // The finalizer path only sets the disposed flag; hooks and the cursor are released
            // only through Dispose() or End.
            Dispose(false);
        }

        /// <summary>
        /// 리소스 해제.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private Stopwatch stopwatch;

        /// <summary>
        /// 리소스 해제.
        /// </summary>
        /// <param name="disposing">Managed 리소스 해제 여부.</param>
        private bool disposed = false;
        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();

                if (Image != null)
                {
                    Image = null;
                }
                CursorPath = null;
                // Clears Mouse.OverrideCursor, which is application-wide, before the hooks are
                // removed.
                RestoreCursor();

                if (keyboardHookId != System.IntPtr.Zero
                 || mouseHookId != System.IntPtr.Zero)
                {
                    SetUnHook();
                }

                // The hook delegates are released only here, after unhooking, because native code
                // calls them for as long as a hook is installed.
                keyboardHookProc = null;
                mouseHookProc = null;
                stopwatch = null;
            }
            disposed = true;
        }
        /// <summary>
        /// ColorPickerSpuit에 등록된 이벤트를 해제한다.
        /// </summary>
        private void UnregisterEvent()
        {
            Canceled.Dispose();
            SelectedColorChanged.Dispose();
        }
        /// <summary>
        /// 전역 이벤트-악센트 등록 취소
        /// </summary>
        public event EventHandler Canceled;

        /// <summary>
        /// 전역 이벤트-마우스 선택
        /// </summary>
        public event EventHandler SelectedColorChanged;

        /// <summary>
        /// Cursor 설정.
        /// </summary>
        private void SetCursor()
        {
            // CursorPath must name a cursor file before Start, since the Cursor constructor reads
            // the file here.
            System.Windows.Input.Mouse.OverrideCursor = new System.Windows.Input.Cursor(CursorPath);
        }

        /// <summary>
        /// Cursor 원
        /// </summary>
        private void RestoreCursor()
        {
            System.Windows.Input.Mouse.OverrideCursor = null;
        }

        #region KeyBoard HookProc

        /// <summary>
        /// KeyboardHookProcDelegate
        /// </summary>
        private event NativeMethods.HookProc keyboardHookProc;

        /// <summary>
        /// KeyboardHookProc
        /// </summary>
        /// <param name="nCode"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <returns></returns>
        private IntPtr KeyboardHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            bool isHook = false;

            // A negative nCode must go straight to CallNextHookEx. Otherwise wParam is the message
            // and lParam points to the hook record, whose first 32-bit field is the virtual-key
            // code.
            if (nCode >= 0)
            {
                var keyEvent = (int)wParam;
                if (keyEvent == 0x0100 //WM_KEYDOWN
                    && KeyInterop.KeyFromVirtualKey(Marshal.ReadInt32(lParam)) == Key.Escape)
                {
                    if (Canceled != null)
                    {
                        Canceled(this, null);
                        // Escape is swallowed only when a Canceled subscriber exists; every other
                        // key, and Escape with no subscriber, is passed along the hook chain.
                        isHook = true;
                    }
                }
            }

            if (isHook)
            {
                return new IntPtr(1);
            }
            else
            {
                return NativeMethods.CallNextHookEx(keyboardHookId, nCode, wParam, lParam);
            }
        }

        #endregion

        #region MouseHookProc

        /// <summary>
        /// MouseHookProcDelegate
        /// </summary>
        private event NativeMethods.HookProc mouseHookProc;

        /// <summary>
        /// MouseHookProc
        /// </summary>
        /// <param name="nCode"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <returns></returns>
        private IntPtr MouseHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            if (nCode >= 0)
            {
                var mouseEvent = (int)wParam;
                if (mouseEvent == 0x0200) //WM_MOUSEMOVE
                {
                    // Low-level mouse coordinates are screen pixels, so Point is in screen space,
                    // not in WPF units.
                    HOOKINFO hookInfo = (HOOKINFO)Marshal.PtrToStructure(lParam, typeof(HOOKINFO));
                    // Sampling is skipped when the cursor has not moved and an image already
                    // exists. Start clears Image so the first move always samples.
                    if (this.Image == null || (Point.X != hookInfo.pt.x || Point.Y != hookInfo.pt.y))
                    {
                        Point = new System.Windows.Point(hookInfo.pt.x, hookInfo.pt.y);

                        stopwatch.Start();
                        try
                        {
                            using (var bmp = new Bitmap(21, 21, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
                            {
                                IntPtr hbmp = IntPtr.Zero;
                                using (var g = System.Drawing.Graphics.FromImage(bmp))
                                {
                                    // Copying from 10 pixels left and above puts the cursor pixel
                                    // at (10, 10) of the 21×21 bitmap. For example, a cursor at
                                    // (500, 300) copies the square from (490, 290) through (510,
                                    // 310).
                                    g.CopyFromScreen((int)Point.X - 10, (int)Point.Y - 10, 0, 0, bmp.Size);
                                    hbmp = bmp.GetHbitmap();
                                    this.Image = Imaging.CreateBitmapSourceFromHBitmap(hbmp, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                                }
                                // Only the RGB channels are kept, so Color is always fully opaque.
                                // The GDI bitmap from GetHbitmap is freed with DeleteObject after
                                // the image source has been built from it. Any exception during
                                // capture is ignored, which leaves the previous Image and Color.
                                Color = System.Windows.Media.Color.FromRgb(bmp.GetPixel(10, 10).R, bmp.GetPixel(10, 10).G, bmp.GetPixel(10, 10).B);
                                NativeMethods.DeleteObject(hbmp);
                            }
                        }
                        catch { }
                    }
                    stopwatch.Stop();
                    // Mouse moves are passed along the hook chain, so the cursor keeps moving
                    // normally.
                    return NativeMethods.CallNextHookEx(mouseHookId, nCode, wParam, lParam);
                }
                else if (mouseEvent == 0x0202 //WM_LBUTTONUP
                        && SelectedColorChanged != null)
                {
                    SelectedColorChanged(this, null);
                }
            }

            // Every other case returns 1 without calling CallNextHookEx. This keeps those
            // messages, including clicks, from the rest of the hook chain and from their target
            // windows while the hook is installed.
            return new IntPtr(1);
        }

        #endregion

        #region HOOK

        /// <summary>
        /// 전역 HOOK 설정.
        /// </summary>
        private void SetHook()
        {
            // The delegates and the stopwatch are created once and reused across repeated Start
            // calls.
            if (keyboardHookProc == null)
            {
                keyboardHookProc = KeyboardHookProc;
            }
            if (mouseHookProc == null)
            {
                mouseHookProc = MouseHookProc;
            }
            if (stopwatch == null)
            {
                stopwatch = new Stopwatch();
            }

            // The hooks are registered against the main module's handle with thread id 0, which
            // makes them low-level hooks that see input for the whole desktop.
            using (Process currentProcess = Process.GetCurrentProcess())


            using (ProcessModule currentModule = currentProcess.MainModule)
            {
                if (keyboardHookId == IntPtr.Zero)
                {
                    keyboardHookId = NativeMethods.SetWindowsHookEx((int)Talretec.Controls.Native.Constants.WM.WH_KEYBOARD_LL
                                                                    , keyboardHookProc
                                                                    , NativeMethods.GetModuleHandle(currentModule.ModuleName)
                                                                    , 0
                                                                    );
                }

                if (mouseHookId == IntPtr.Zero)
                {
                    mouseHookId = NativeMethods.SetWindowsHookEx((int)Talretec.Controls.Native.Constants.WM.WH_MOUSE_LL
                                                                  , mouseHookProc
                                                                  , NativeMethods.GetModuleHandle(currentModule.ModuleName)
                                                                  , 0
                                                                  );
                }
            }
        }

        /// <summary>
        /// UnHook 설정.
        /// </summary>
        private void SetUnHook()
        {
            // Each hook is removed only if installed and then zeroed, so repeated calls from End
            // and Dispose are harmless.
            if (keyboardHookId != IntPtr.Zero)
            {
                NativeMethods.UnhookWindowsHookEx(keyboardHookId);
                keyboardHookId = IntPtr.Zero;
            }

            if (mouseHookId != IntPtr.Zero)
            {
                NativeMethods.UnhookWindowsHookEx(mouseHookId);
                mouseHookId = IntPtr.Zero;
            }

            if (stopwatch != null)
            {
                stopwatch.Stop();
            }
        }

        #endregion

        /// <summary>
        /// 시작.
        /// </summary>
        public void Start()
        {
            // Clearing Image forces the first mouse move to sample, even if the cursor has not
            // moved since the last session.
            this.Image = null;
            SetCursor();
            SetHook();
            // Mouse capture is taken last, after the cursor and hooks are in place, and End
            // releases it.
            System.Windows.Input.Mouse.Capture(this);
        }

        /// <summary>
        /// 종료.
        /// </summary>
        public void End()
        {
            // Undoes Start in reverse order: the cursor is restored, the hooks are removed, then
            // the capture is released.
            RestoreCursor();
            SetUnHook();
            ReleaseMouseCapture();
        }
    }
}
