/*
 * Opens a separate frame window for the presenter view and acts as the site through which the
 * native presenter calls back into managed code. The constructor builds the frame, view and title
 * and registers frame events. CreatePresenter must then obtain the native proxy before the frame's
 * Loaded event, which attaches the view to it. Closing runs in two directions: a user close is
 * sent to the owner as a quit action, while a close requested from native code goes through
 * CloseFrame. Two flags stop each path from triggering the other. Dispose unregisters the events,
 * then releases the title bar, view and proxies.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using HslAppModule;
using System;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Input;

namespace Hsl.Presenter
{
    public sealed class Presenter : IHslPresenterSiteCli, IDisposable
    {
        private PresenterView view;
        private HslFrame ownerFrame;
        /// <summary>
        /// Set when the user closes the frame and the quit action has been sent, so that a later
        /// CloseFrame call from native code returns without closing a frame that is already
        /// closing.
        /// </summary>
        private bool isClosing;
        /// <summary>
        /// Set by CloseFrame so the Closing handler lets the close go ahead without sending the
        /// quit action a second time.
        /// </summary>
        private bool isCloseFrame;
        /// <summary>
        /// Assigned in CreatePresenter and used in Dispose to destroy the native presentator.
        /// </summary>
        private HslFrameProxy frameProxy;
        public FrameWindow presenterFrame { get; private set; }
        public HslPresenterProxy presenterProxy { get; private set; }
        private bool disposed;

        public Presenter(HslFrame owner, bool isRTLView)
        {
            this.ownerFrame = owner;
            FrameWindow parent = null;
            if (owner != null)
            {
                parent = owner.FrameWindow;
            }

            // The presenter frame is parented to the owner's frame window when an owner is given.
            this.presenterFrame = HslApp.FrameManager.CreateFrame(null, true, true, true, true, parent);
            this.presenterFrame.View = this.view = new PresenterView(owner);

            this.presenterFrame.IgnoreTaskbarOnMaximize = true;

            StringBuilder titleSB = new StringBuilder();
            // Any title bar the frame came with is disposed before it is replaced.
            if (this.presenterFrame.TitleBar != null)
            {
                this.presenterFrame.TitleBar.Dispose();
            }
            this.presenterFrame.TitleBar = new TitleBar(HslApp.ControlEngine, presenterFrame);
            // Caption and AppTitle are each the owner's value, a space, then the localized
            // resource text; for example, owner caption "A" and resource "B" give "A B".
            titleSB.AppendFormat("{0} {1}", owner.FrameWindow.TitleBar.Caption, HslApp.StringManager.GetString("IDS_PresenterTitle", false));
            this.presenterFrame.TitleBar.Caption = titleSB.ToString();
            titleSB.Clear();
            titleSB.AppendFormat("{0} {1}", owner.FrameWindow.AppTitle, HslApp.StringManager.GetString("IDS_PresenterTitle", false));
            this.presenterFrame.AppTitle = titleSB.ToString();

            this.presenterFrame.MinWidth = 800;
            this.presenterFrame.MinHeight = 600;

            this.isClosing = false;
            this.isCloseFrame = false;

            this.view.SetRTLView(isRTLView);

            //register event
            this.RegisterEvent();
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// Events are unregistered first so that no frame handler runs during teardown;
        /// presenterProxy is disposed before frameProxy.DestroyPresentator is called. When
        /// disposing is false, nothing is released, but the object is still marked disposed.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                this.UnregisterEvent();

                this.ownerFrame = null;
                if (null != presenterFrame)
                {
                    if (null != presenterFrame.TitleBar) 
                    {
                        presenterFrame.TitleBar.Dispose();
                        presenterFrame.TitleBar = null;
                    }
                    presenterFrame.View = null;
                }
                if (null != this.view)
                {
                    this.view.Dispose();
                    this.view = null;
                }

                if (null != this.presenterProxy)
                {
                    this.presenterProxy.Dispose();
                    this.presenterProxy = null;
                }
                if (null != this.frameProxy)
                {
                    this.frameProxy.DestroyPresentator();
                    this.frameProxy = null;
                }
                if (null != this.presenterFrame)
                {
                    this.presenterFrame = null;
                }
            }
            this.disposed = true;
        }

        #region EventHandler
        /// <summary>
        /// Relies on CreatePresenter having set presenterProxy before the frame loads.
        /// </summary>
        void frameWindow_Loaded(object sender, EventArgs e)
        {
            this.view.AttachView(this.presenterProxy);
            this.view.InitControl(0);
        }
        void frameWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
             ownerFrame.UpdatePresenterLayout();
        }

        /// <summary>
        /// The close is never cancelled here; the owner's quit action handles the rest of the
        /// shutdown.
        /// </summary>
        void frameWindow_Closing(object sender, CancelEventArgs e)
        {
            if (this.isCloseFrame)
            {
                return;
            }

            if (ownerFrame != null)
            {
                this.isClosing = true;
                ownerFrame.ExecuteAction(Hsl.Define.HslAID.HSLAID_SHOW_QUIT_RUN_SHOW);
            }
        }
        void frameWindow_Closed(object sender, EventArgs e)
        { }

        void frameWindow_Activated(object sender, EventArgs e)
        { }

        /// <summary>
        /// Escape is first offered to RestoreSpotlightMode; if that returns true, the key is left
        /// unhandled and shortcuts are skipped. Otherwise Handled is true only when shortcut
        /// processing returns a value.
        /// </summary>
        void frameWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                if (this.presenterProxy != null && this.presenterProxy.RestoreSpotlightMode())
                {
                    return;
                }
            }
            if (this.presenterFrame != null)
            {
                e.Handled = this.presenterFrame.ProcessShortCut(e, ShortCutMode.SlideShow | ShortCutMode.SlideShow, false).HasValue;
            }
        }
        #endregion

        #region IHslPresenterSiteCli members

        /// <summary>
        /// Registering this object as the site lets native code call the members below.
        /// </summary>
        public void CreatePresenter(HslFrameProxy FrameProxy)
        {
            this.frameProxy = FrameProxy;
            this.presenterProxy = this.frameProxy.CreateNativePresentator();
            this.presenterProxy.SetPresenterSite(this);
        }

        /// <summary>
        /// The frame is shown only when more than one screen exists; with a single screen this does
        /// nothing. The pixel rectangle is converted to device-independent units, so left 100 and
        /// right 900 give a width of 800 pixels before conversion; the frame is then maximized.
        /// </summary>
        public void Show(int left, int top, int right, int bottom)
        {
            if (System.Windows.Forms.Screen.AllScreens.Length > 1)
            {
                this.presenterFrame.Left = CoordinateUtil.PixelToDip(left, true);
                this.presenterFrame.Top = CoordinateUtil.PixelToDip(top, false);
                this.presenterFrame.Width = CoordinateUtil.PixelToDip(right - left, true);
                this.presenterFrame.Height = CoordinateUtil.PixelToDip(bottom - top, false);

                this.presenterFrame.Show();
                this.presenterFrame.Maximize();
            }
        }

        /// <summary>
        /// Returns early during a user-started close, because that close is already in progress.
        /// </summary>
        public void CloseFrame()
        {
            if (this.isClosing)
            {
                return;
            }
            if (this.presenterFrame != null)
            {
                this.isCloseFrame = true;
                this.presenterFrame.Close();
            }
        }

        /// <summary>
        /// Converts the frame bounds back to pixels, the reverse of Show.
        /// </summary>
        public Rect GetRect()
        {
            Rect rect = new Rect();
            rect.X = CoordinateUtil.DipToPixel(this.presenterFrame.Left, true);
            rect.Y = CoordinateUtil.DipToPixel(this.presenterFrame.Top, false);
            rect.Width = CoordinateUtil.DipToPixel(this.presenterFrame.Width, true);
            rect.Height = CoordinateUtil.DipToPixel(this.presenterFrame.Height, false);

            return rect;
        }

        public IntPtr GetPresentWindowHandle()
        {
            return this.presenterFrame.GetWindowHandle(true);
        }

        /// <summary>
        /// This callback and the ones after it use view directly, so they are valid only until
        /// Dispose clears it.
        /// </summary>
        public void ChangePage(int pageIndex)
        {
            view.ChangePage(pageIndex);
        }

        public void UpdateTime()
        {
            view.UpdateTime();
        }

        public void UpdateControl(int width)
        {
            view.UpdateControl(width);
        }

        public void UpdateZoomControl()
        {
            view.UpdateZoomControl();
        }

        public void SetFocusMainView()
        {
            view.SetFocusMainView();
        }
        #endregion

        /// <summary>
        /// Each subscription here has a matching removal in UnregisterEvent; the new delegates used
        /// there still remove these, because delegates compare equal by target and method.
        /// </summary>
        private void RegisterEvent()
        {
            this.presenterFrame.SizeChanged += new SizeChangedEventHandler(this.frameWindow_SizeChanged);
            this.presenterFrame.Loaded += new FrameEventHandler(this.frameWindow_Loaded);
            this.presenterFrame.Closed += new FrameEventHandler(this.frameWindow_Closed);
            this.presenterFrame.Closing += new CancelEventHandler(this.frameWindow_Closing);
            this.presenterFrame.Activated += new FrameEventHandler(this.frameWindow_Activated);
            this.presenterFrame.KeyDown += new KeyEventHandler(this.frameWindow_KeyDown);
        }

        private void UnregisterEvent()
        {
            this.presenterFrame.SizeChanged -= new SizeChangedEventHandler(this.frameWindow_SizeChanged);
            this.presenterFrame.Loaded -= new FrameEventHandler(this.frameWindow_Loaded);
            this.presenterFrame.Closed -= new FrameEventHandler(this.frameWindow_Closed);
            this.presenterFrame.Closing -= new CancelEventHandler(this.frameWindow_Closing);
            this.presenterFrame.Activated -= new FrameEventHandler(this.frameWindow_Activated);
            this.presenterFrame.KeyDown -= new KeyEventHandler(this.frameWindow_KeyDown);
        }
    }
}
