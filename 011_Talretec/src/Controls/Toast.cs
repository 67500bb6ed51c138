/*
 * Shows short messages in a single popup tied to a target element. The first Show or ShowUsingRect
 * creates that popup with the target and the WorkingRect set at that moment. Later calls reuse it,
 * even for a different target, so WorkingRect must be set beforehand. Each call adds its message
 * and opens the popup if it is closed. Dispose disposes the popup and drops the engine reference.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;

namespace Talretec.Controls
{
    public sealed class Toast : IDisposable
    {
        Engine Engine { get; set; }

        public Rect WorkingRect
        {
            get;
            set;
        }

        public Toast(Engine engine)
        {
            this.Engine = engine;
            WorkingRect = Rect.Empty;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (disposed == true)
                return;

            if (disposing == true)
            {
                this.Engine = null;

                if (impl != null)
                {
                    impl.Dispose();
                    impl = null;
                }
            }

            disposed = true;
        }

        public void Show(FrameworkElement target, string message)
        {
            GetImpl(target).Add(message);

            if (GetImpl(target).IsOpen == false)
                GetImpl(target).IsOpen = true;
        }

        public void ShowUsingRect(FrameworkElement target, string message, Rect rect)
        {
            GetImpl(target).Add(message);
            // Unlike WorkingRect, this rectangle is applied on every call.
            GetImpl(target).SetWorkingRect(target, rect);

            if (GetImpl(target).IsOpen == false)
                GetImpl(target).IsOpen = true;
        }

        ToastPopupImpl GetImpl(FrameworkElement target)
        {
            if (impl == null)
                impl = new ToastPopupImpl(this.Engine, target, this.WorkingRect);

            return impl;
        }

        ToastPopupImpl impl;


        bool disposed = false;
    }
}
