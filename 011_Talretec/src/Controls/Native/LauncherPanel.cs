/*
 * Wraps a launcher page as a View whose native element is a LauncherPanelImpl created lazily by
 * GetImpl. Init loads the view named by FileName through the engine's frame site and puts its
 * native element into that impl's Content; until then, Find returns null and Update does nothing.
 * Loaded, Unloaded, IsVisibleChanged and SizeChanged on the impl are forwarded to empty virtual
 * hooks that subclasses override, and OnCheck and IsAncestorOf give default answers. Dispose
 * detaches those handlers and disposes the loaded view.
 */
namespace Talretec.Controls.Native
{
    using System;

    using Talretec.Foundation.Interface;
    using Talretec.Controls.Views;

    public class LauncherPanel : View, IDisposable
    {
        LauncherPanelImpl impl;
        Talretec.Controls.Views.View innerView;
        bool disposed;

        string FileName
        {
            get;
            set;
        }

        /// <summary>
        /// This becomes true after the first Init even when LoadView returned no view; the private
        /// setter means only OninitPanel can set it.
        /// </summary>
        public bool IsInit
        {
            get;
            private set;
        }

        public LauncherPanel(Engine engine, string fileName)
            : base(engine)
        {
            FileName = fileName;
            IsInit = false;
        }

        /// <summary>
        /// The impl is only detached and dropped, while the loaded inner view is disposed; base
        /// cleanup runs after that.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed == true) {
                return;
            }

            if (disposing == true) {
                UnregisterEvent();
                if (impl != null) {
                    impl = null;
                }

                if (innerView != null) {
                    innerView.Dispose();
                    innerView = null;
                }

                FileName = null;
            }

            base.Dispose(disposing);

            disposed = true;
        }

        private void UnregisterEvent()
        {
            if (impl != null)
            {
                impl.Loaded -= impl_Loaded;
                impl.Unloaded -= impl_Unloaded;
                impl.IsVisibleChanged -= impl_IsVisibleChanged;
                impl.SizeChanged -= impl_SizeChanged;
            }
        }

        /// <summary>
        /// The inner view's own id is tested before its descendants are searched, and a panel that
        /// was never initialized finds nothing.
        /// </summary>
        public override ITalretecView Find(string id, bool descendant)
        {
            if (innerView != null)
            {
                if (innerView.Id == id)
                    return innerView;
                else
                    return innerView.Find(id, descendant);
            }

            return null;
        }

        public override void Update(int flag)
        {
            // A panel that is not Visible skips the update entirely; otherwise the flag goes to
            // the inner view unchanged.
            if (this.Visibility != AttrType.Visibility.Visible)
            {
                return;
            }

            if (innerView != null)
            {
                innerView.Update(flag);
            }
        }

        public override System.Windows.FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        protected virtual void OninitPanel()
        {
            // GetImpl creates the impl on demand, so Init works even before GetNativeImpl has been
            // called. A subclass override that skips this base method leaves IsInit false.
            innerView = Engine.FrameSite.LoadView(FileName, ContainerType.None);
            if (innerView != null)
            {
                GetImpl().Content = innerView.GetNativeImpl();
            }

            IsInit = true;
        }

        protected virtual void OnLoaded()
        {
        }

        protected virtual void UnLoaded()
        {
        }

        protected virtual void OnVisibiliyChanged(bool isVisible)
        {
        }

        protected virtual void OnSizeChanged()
        {
        }

        public virtual bool OnCheck()
        {
            return true;
        }

        /// <summary>
        /// By default, no window handle counts as belonging to this panel.
        /// </summary>
        public virtual bool IsAncestorOf(IntPtr hwnd)
        {
            return false;
        }

        public void Init()
        {
            OninitPanel();
        }

        public LauncherPanelImpl GetImpl()
        {
            if (impl == null)
            {
                // The impl and its four handlers are created together, once per instance while the
                // impl exists, so the hooks fire for whichever element the host displays.
                impl = new LauncherPanelImpl();
                impl.Loaded += impl_Loaded;
                impl.Unloaded += impl_Unloaded;
                impl.IsVisibleChanged += impl_IsVisibleChanged;
                impl.SizeChanged += impl_SizeChanged;
            }

            return impl;
        }

        private void impl_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            OnSizeChanged();
        }

        private void impl_IsVisibleChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // IsVisible is a bool property, so the unboxing cast always succeeds.
            OnVisibiliyChanged((bool)e.NewValue);
        }

        private void impl_Unloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            UnLoaded();
        }

        private void impl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            OnLoaded();
        }
    }
}
