/*
 * Wraps a WebBrowserCtrlImpl as a Widget so a browser view can sit in the widget tree, navigate to
 * URLs and report load and navigation events. Instances come only from Create, which constructs
 * the control and then runs Init. Init's layout setters reach GetNativeImpl, which lazily builds
 * the impl and subscribes to its events. The impl's LoadCompleted and Navigated events are raised
 * again with this control as sender. Dispose detaches those subscriptions and disposes the impl
 * before the base widget cleans up.
 */
using System;

using Talretec.Foundation.Interface;
using Talretec.Controls.Manager;
using Talretec.Controls.Panels;
using Talretec.Controls.Native;
using Talretec.Controls.Views;

using System.Windows;
using System.Windows.Controls;


namespace Talretec.Controls.Widgets
{
	public class WebBrowserCtrl : Widget
    {
        private WebBrowserCtrlImpl impl = null;
        private bool disposed = false;

        /// <summary>
        /// Reads and writes the impl's Width directly, so callers holding a WebBrowserCtrl
        /// reference bypass the -1 and -2 size codes of Widget.Width. Init still goes through
        /// Widget.Width.
        /// </summary>
        public double Width
        {
            get { return GetImpl().Width; }
            set { GetImpl().Width = value; }
        }
        public double Height
        {
            get { return GetImpl().Height; }
            set { GetImpl().Height = value; }
        }
        public String Title
        {
            get { return GetImpl().Title; }
            set { GetImpl().Title = value; }
        }
        public event System.Windows.Navigation.LoadCompletedEventHandler LoadCompleted;
        public event System.Windows.Navigation.NavigatedEventHandler Navigated;

        private WebBrowserCtrl(Engine engine)
        : base(engine)
        {
        }

        public static WebBrowserCtrl Create(Engine engine)
        {
            var ctrl = new WebBrowserCtrl(engine);
            ctrl.Init();
            return ctrl;
        }

        protected override void Dispose(bool disposing)
        {
            // A second Dispose call returns at once; this flag is separate from Widget's own.
            if (disposed)
                return;
            if (disposing)
            {
                UnregisterEvent();

                if (impl != null)
                {
                    impl.Dispose();
                    impl = null;
                }
            }
            base.Dispose(disposing);
            disposed = true;
        }

        private void UnregisterEvent()
        {
            if (impl != null)
            {
                impl.LoadCompleted -= impl_LoadCompleted;
                impl.Navigated -= impl_Navigated;
            }
            LoadCompleted.Dispose();
            Navigated.Dispose();
        }

        /// <summary>
        /// Matches only this control's own Id. It has no child views, so descendant is ignored and
        /// an empty id finds nothing.
        /// </summary>
        public override ITalretecView Find(string id, bool descendant)
        {
            if (String.IsNullOrEmpty(id))
            {
                return null;
            }

            if (Id == id)
            {
                return this;
            }
            return null;
        }

        public override System.Windows.FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        /// <summary>
        /// Raises the event again with this control, not the impl, as sender.
        /// </summary>
        private void impl_LoadCompleted(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            if (LoadCompleted != null)
            {
                LoadCompleted(this, e);
            }
        }
        private void impl_Navigated(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            if (Navigated != null)
            {
                Navigated(this, e);
            }
        }

        /// <summary>
        /// Creation and event subscription happen together, so handlers are attached once per impl.
        /// After Dispose clears impl, a later call would build and subscribe a new one.
        /// </summary>
        public virtual WebBrowserCtrlImpl GetImpl()
        {
            if (impl == null)
            {
                impl = new WebBrowserCtrlImpl();
                impl.LoadCompleted += impl_LoadCompleted;
                impl.Navigated += impl_Navigated;
            }
            return impl;
        }

        public void Navigate(string url)
        {
            GetImpl().Navigate(url);
        }
    }
}
