/*
 * Wraps the WPF timeline context button in a Talretec widget. The native element is created on
 * first request, and Dispose releases it. Updates reach the Updater only while the widget is
 * visible.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// Widget wrapper that lazily creates the WPF timeline context button and owns its disposal.
    /// </summary>
    public class HslTimeLineContextButton : Talretec.Controls.Widgets.Widget
    {
        private HslTimeLineContextButtonImpl m_Impl;
        private bool disposed;

        public HslTimeLineContextButton(Engine engine)
            : base(engine)
        {
        }

        protected override void Dispose(bool bDisposing)
        {
            // The flag makes repeated Dispose calls do nothing; the inner element is released only
            // on a disposing call, not from a finalizer.
            if (this.disposed)
                return;
            if (bDisposing && m_Impl != null)
            {
                m_Impl.Dispose();
                m_Impl = null;
            }
            base.Dispose(bDisposing);
            this.disposed = true;
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            // The widget exposes no child views, so a search by id never finds anything below it.
            return null;
        }

        public override void Update(int flag)
        {
            // Updates are skipped while hidden or when no Updater is set.
            if (Visibility != Talretec.Foundation.Interface.AttrType.Visibility.Visible)
                return;
            if (Updater == null)
                return;
            Updater.Update(this, flag);
        }

        public override System.Windows.FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        private HslTimeLineContextButtonImpl GetImpl()
        {
            // The element is created once and reused; after Dispose the field is null, so a later
            // request builds a new one.
            if (m_Impl == null)
            {
                m_Impl = new HslTimeLineContextButtonImpl();
            }
            return m_Impl;
        }
    }
}
