using System.Windows;
using System.Windows.Controls;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Empty slot of a UI description (CustomControlHost element) into which code puts its own
    /// WPF element: the frame's CustomControlHostLoader gives it only the common layout
    /// attributes and no command; the owner finds it by Id and sets Control.
    /// </summary>
    public sealed class CustomControlHost : Widget
    {
        private ContentControl impl;
        private bool disposed;

        private CustomControlHost(Engine engine)
            : base(engine)
        {
        }

        public static CustomControlHost Create(Engine engine)
        {
            CustomControlHost view = new CustomControlHost(engine);
            view.Init();
            return view;
        }

        /// <summary>
        /// The hosted element, or null while the slot is empty. Replacing it detaches the
        /// previous one.
        /// </summary>
        public FrameworkElement Control
        {
            get { return GetImpl().Content as FrameworkElement; }
            set { GetImpl().Content = value; }
        }

        public override bool IsSupportMnemonic
        {
            get { return false; }
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            return this.Id == id ? this : null;
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        private ContentControl GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new ContentControl();
                this.impl.Focusable = false;
                this.impl.HorizontalContentAlignment = HorizontalAlignment.Stretch;
                this.impl.VerticalContentAlignment = VerticalAlignment.Stretch;
            }

            return this.impl;
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing && this.impl != null)
            {
                this.impl.Content = null;
                this.impl = null;
            }

            base.Dispose(disposing);
            this.disposed = true;
        }
    }
}
