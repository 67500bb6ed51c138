/*
 * Manages a separate frame window for the show. The constructor creates a frame parented to the
 * owner's window, installs the view and a new title bar copied from the owner, and wires Loaded,
 * Closing and Activated. The engine then places and shows the frame in device pixels with Show,
 * reads its position back with GetRect, and can lock it down for movie creation. Two flags stop
 * closing from looping: a user close is passed to the owner's slideshow action, while CloseFrame
 * closes the window directly and lets Closing through. Dispose releases the title bar, the view
 * and the references once.
 */
using System;
using System.ComponentModel;
using System.Windows;
using HslAppModule;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Native;

namespace Hsl.ShowType
{
	/// <summary>
    /// WebShowType
	/// </summary>
    public sealed class WebShowType : IDisposable
	{
        /// <summary>
        /// These are the window-style index and the system-menu bit, used by InitCreateMovieValue
        /// to clear that bit on the native window.
        /// </summary>
        private const int GWL_STYLE = -16;
        private const int WS_SYSMENU = 0x00080000;

        private WebShowTypeView view;
        private HslFrame ownerFrame;
        private int slideShowMode;
        /// <summary>
        /// Set when a user close has been handed to the owner, so a later CloseFrame returns
        /// without closing again.
        /// </summary>
        private bool isClosing;
        /// <summary>
        /// Set by CloseFrame just before Close, so the Closing event it raises skips the owner
        /// notification.
        /// </summary>
        private bool isCloseFrame;
        private bool isCreateMovie;
        private HslFrameProxy frameProxy;
        private bool disposed = false;

        public FrameWindow webShowTypeFrame { get; private set; }
        

        public WebShowType(int showMode, HslFrame owner)
        {
            this.ownerFrame = owner;
            this.slideShowMode = showMode;
            FrameWindow parent = null;
            if (owner != null)
            {
                parent = owner.FrameWindow;
            }
            this.webShowTypeFrame = HslApp.FrameManager.CreateFrame(null, true, false, false, false, parent);
            
            // The view is also kept in a field so that Loaded can attach it and Dispose can
            // release it.
            this.webShowTypeFrame.View = view = new WebShowTypeView(this.slideShowMode, owner);
            RegisterEvent();
            if (this.webShowTypeFrame.TitleBar != null)
            {
                // Any title bar the new frame came with is disposed before being replaced, so it
                // is not left alive.
                this.webShowTypeFrame.TitleBar.Dispose();
            }
            this.webShowTypeFrame.TitleBar = new TitleBar(HslApp.ControlEngine, webShowTypeFrame);
            this.webShowTypeFrame.TitleBar.Caption = owner.FrameWindow.TitleBar.Caption;
            this.webShowTypeFrame.AppTitle = owner.FrameWindow.AppTitle;
            // Movie mode drops the minimum size so the frame can take any rectangle the engine
            // asks for. Other modes keep a 160 by 120 minimum.
            if (showMode == (int)WebShowType_ShowMode.PRESENT_MODE_MOVIE)
            {
                this.webShowTypeFrame.MinWidth = 0;
                this.webShowTypeFrame.MinHeight = 0;
                this.webShowTypeFrame.IsSizeToContent = false;
            }
            else
            {
                this.webShowTypeFrame.MinWidth = 160;
                this.webShowTypeFrame.MinHeight = 120;
                this.webShowTypeFrame.IsSizeToContent = false;
            }
            this.isClosing = false;
            this.isCloseFrame = false;
        }

        #region Destructor
        public void Dispose()
        {
            this.Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            // Repeated calls return here, so cleanup runs at most once.
            if (this.disposed)
            {
                return;
            }
            if (disposing)
            {
                // Handlers are removed first, while webShowTypeFrame is still set. UnregisterEvent
                // dereferences it and could not run after it is nulled below.
                this.UnregisterEvent();
                if (this.webShowTypeFrame != null)
                {
                    if (this.webShowTypeFrame.TitleBar != null)
                    {
                        this.webShowTypeFrame.TitleBar.Dispose();
                        this.webShowTypeFrame.TitleBar = null;
                    }
                    // The view is detached from the frame before it is disposed, so the frame is
                    // not left holding a disposed view.
                    this.webShowTypeFrame.View = null;
                }
                if (view != null)
                {
                    this.view.Dispose();
                    this.view = null;
                }
                if (this.webShowTypeFrame != null)
                {
                    this.webShowTypeFrame = null;
                }
                this.ownerFrame = null;
                this.frameProxy = null;
            }
            this.disposed = true;
        }

        #endregion

        private void frameWindow_Loaded(object sender, EventArgs e)
        {
            // The view is attached only after the frame has loaded.
            view.AttachView();
        }
        private void frameWindow_Closing(object sender, CancelEventArgs e)
        {
            // A close started by CloseFrame passes through untouched.
            if (this.isCloseFrame)
            {
                return;
            }

            if (ownerFrame != null)
            {
                // A user close becomes the owner's slideshow-type action. The close itself is not
                // cancelled, and isClosing makes any later CloseFrame call a no-op.
                this.isClosing = true;
                ownerFrame.ExecuteAction((int)FrameType.FrameSlideshowType);
            }
        }

        private void frameWindow_Activated(object sender, EventArgs e)
        {

        }

        public void CreateWebShowType(HslFrameProxy FrameProxy)
        {
            this.frameProxy = FrameProxy;
        }

        /// <summary>
        /// Places the show window on the rectangle the engine gives in device pixels (left, top,
        /// right, bottom), converted per axis to the frame's DIPs, and shows it.
        /// </summary>
        public void Show(int left, int top, int right, int bottom)
        {
            if (this.webShowTypeFrame == null)
            {
                return;
            }

            // Each coordinate is converted on its own axis, with true for horizontal values and
            // false for vertical ones.
            this.webShowTypeFrame.Left = CoordinateUtil.PixelToDip(left, true);
            this.webShowTypeFrame.Top = CoordinateUtil.PixelToDip(top, false);
            // Size comes from the edge differences, floored at zero before conversion. For
            // example, left 100 and right 900 give 800 pixels, and left 100 and right 50 give 0.
            this.webShowTypeFrame.Width = CoordinateUtil.PixelToDip(Math.Max(0, right - left), true);
            this.webShowTypeFrame.Height = CoordinateUtil.PixelToDip(Math.Max(0, bottom - top), false);
            this.webShowTypeFrame.Show();
        }

        /// <summary>
        /// Close Frame
        /// </summary>
        public void CloseFrame()
        {
            // If a user close is already under way, the owner is ending the show, so nothing more
            // is done here.
            if (this.isClosing)
            {
                return;
            }

            if (this.webShowTypeFrame != null)
            {
                // The flag must be set before Close, because Close raises the Closing event
                // synchronously into frameWindow_Closing.
                this.isCloseFrame = true;
                webShowTypeFrame.Close();
            }
        }

        /// <summary>
        /// Change the rectangle of FrameWindow into pixel values
        /// </summary>
        public Rect GetRect()
        {
            // This is the inverse of the conversion in Show: each DIP value is turned back into
            // device pixels on its own axis.
            return new Rect()
            {
                X = CoordinateUtil.DipToPixel(this.webShowTypeFrame.Left, true),
                Y = CoordinateUtil.DipToPixel(this.webShowTypeFrame.Top, false),
                Width = CoordinateUtil.DipToPixel(this.webShowTypeFrame.Width, true),
                Height = CoordinateUtil.DipToPixel(this.webShowTypeFrame.Height, false)
            };
        }

        /// <summary>
        /// GetWebShowTypeWindowHandle
        /// </summary>
        public System.IntPtr GetWebShowTypeWindowHandle()
        {
            return webShowTypeFrame.GetWindowHandle(true);
        }

        public void InitCreateMovieValue()
        {
            // The frame is prepared for movie creation: no minimum size, kept above other windows,
            // and not resizable.
            webShowTypeFrame.MinWidth = 0;
            webShowTypeFrame.MinHeight = 0;
            webShowTypeFrame.Topmost = true;
            webShowTypeFrame.IsResizable = false;
            isCreateMovie = true;

            IntPtr pnt = GetWebShowTypeWindowHandle();
            // A zero handle means there is no native window yet, so only the frame properties
            // above change.
            if (pnt != IntPtr.Zero)
            {
                // The current style is read, the system-menu bit is cleared and the result is
                // written back. This removes the window menu and the caption buttons that depend
                // on it.
                int style = NativeMethods.GetWindowLong(pnt, GWL_STYLE);
                style &= ~(WS_SYSMENU);
                NativeMethods.SetWindowLong(pnt, GWL_STYLE, style);
            }
        }
        private void RegisterEvent()
        {
            this.webShowTypeFrame.Loaded += new FrameEventHandler(this.frameWindow_Loaded);
            this.webShowTypeFrame.Closing += new CancelEventHandler(this.frameWindow_Closing);
            this.webShowTypeFrame.Activated += new FrameEventHandler(this.frameWindow_Activated);
        }

        private void UnregisterEvent()
        {
            // Removing a newly built delegate works because delegates compare equal by target and
            // method.
            this.webShowTypeFrame.Loaded -= new FrameEventHandler(this.frameWindow_Loaded);
            this.webShowTypeFrame.Closing -= new CancelEventHandler(this.frameWindow_Closing);
            this.webShowTypeFrame.Activated -= new FrameEventHandler(this.frameWindow_Activated);
        }
    }

}
