/*
 * Wraps a lazily created native content control that hosts one framework element as the document
 * area. Setting View stores the element and puts it into that control, creating the control first
 * if needed. Dispose releases the control. Find always returns null and Update does nothing, so
 * nothing inside the hosted element can be found or updated through this view.
 */
using System.Windows;
using System.Windows.Controls;
using Talretec.Foundation.Interface;
using Talretec.Controls.Native;

namespace Talretec.Controls.Views
{
    sealed class DocumentSpace : View
    {
        DocumentSpaceImpl impl;
        FrameworkElement view;

        bool disposed;

        /// <summary>
        /// The setter calls GetImpl, so assigning a view is enough to create the native control
        /// even before GetNativeImpl is called.
        /// </summary>
        public FrameworkElement View
        {
            get 
            { 
                return view; 
            }
            set 
            { 
                view = value;
                GetImpl().Content = view;
            }
        }

        public DocumentSpace(Engine engine)
            : base(engine)
        {
        }

        /// <summary>
        /// Runs once: the disposed flag turns later calls into no-ops, and the flag is set only
        /// after the base class has run its own disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();

                // Only the reference is dropped here; the hosted element itself is not disposed by
                // this view.
                view = null;
                if (impl != null)
                {
                    impl.Dispose();
                    impl = null;
                }
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        private void UnregisterEvent()
        {

        }

        public override ITalretecView Find(string id, bool descendant)
        {
            return null;
        }

        public override void Update(int flag)
        {
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        /// <summary>
        /// Creates the native control on first use and keeps it, so the View setter and
        /// GetNativeImpl always work on the same instance until Dispose.
        /// </summary>
        private ContentControl GetImpl()
        {
            if (impl == null)
            {
                impl = new DocumentSpaceImpl();
            }
            return impl;
        }
    }
}
