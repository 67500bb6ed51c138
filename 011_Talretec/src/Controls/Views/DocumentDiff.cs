/*
 * Wraps a lazily built native control that shows three documents (origin, target and merged)
 * behind the View interface. Every property and method goes through GetImpl, which builds the
 * native control on first use and subscribes to its twelve scroll and page events. Each of those
 * handlers re-raises the matching public event with this view as the sender. The header properties
 * are write-only and pass straight through. Dispose detaches the handlers before disposing and
 * dropping the native control, so a GetImpl call after that would build a new one.
 */
using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Views
{
    public class DocumentDiff : View
    {
        /// <summary>
        /// Write-only: the value goes straight to the native control, which is created here if it
        /// does not exist yet, so setting a header alone is enough to build it.
        /// </summary>
        public string OriginDocHeader
        {
            set
            {
                GetImpl().OriginDocHeader = value;
            }
        }
        public string TargetDocHeader
        {
            set
            {
                GetImpl().TargetDocHeader = value;
            }
        }
        public string MergedDocHeader
        {
            set
            {
                GetImpl().MergedDocHeader = value;
            }
        }
        /// <summary>
        /// The scroll-bar info properties read and write the native control's state directly and
        /// keep nothing in this view, so a get returns whatever the native side holds at that
        /// moment.
        /// </summary>
        public ScrollBarInfo OriginDocHorizScrollBarInfo
        {
            get
            {
                return GetImpl().OriginDocHorizScrollBarInfo;
            }
            set
            {
                GetImpl().OriginDocHorizScrollBarInfo = value;
            }
        }
        public ScrollBarInfo OriginDocVertScrollBarInfo
        {
            get
            {
                return GetImpl().OriginDocVertScrollBarInfo;
            }
            set
            {
                GetImpl().OriginDocVertScrollBarInfo = value;
            }
        }
        public ScrollBarInfo TargetDocHorizScrollBarInfo
        {
            get
            {
                return GetImpl().TargetDocHorizScrollBarInfo;
            }
            set
            {
                GetImpl().TargetDocHorizScrollBarInfo = value;
            }
        }
        public ScrollBarInfo TargetDocVertScrollBarInfo
        {
            get
            {
                return GetImpl().TargetDocVertScrollBarInfo;
            }
            set
            {
                GetImpl().TargetDocVertScrollBarInfo = value;
            }
        }
        public ScrollBarInfo MergedDocHorizScrollBarInfo
        {
            get
            {
                return GetImpl().MergedDocHorizScrollBarInfo;
            }
            set
            {
                GetImpl().MergedDocHorizScrollBarInfo = value;
            }
        }
        public ScrollBarInfo MergedDocVertScrollBarInfo
        {
            get
            {
                return GetImpl().MergedDocVertScrollBarInfo;
            }
            set
            {
                GetImpl().MergedDocVertScrollBarInfo = value;
            }
        }
        /// <summary>
        /// The layout and scrolling flags are stored only in the native control; reading one before
        /// any other member forces the control to be created.
        /// </summary>
        public bool IsVertical
        {
            get
            {
                return GetImpl().IsVertical;
            }
            set
            {
                GetImpl().IsVertical = value;
            }
        }
        public bool IsMerged
        {
            get
            {
                return GetImpl().IsMerged;
            }
            set
            {
                GetImpl().IsMerged = value;
            }
        }
        public bool IsSyncScrolling
        {
            get
            {
                return GetImpl().IsSyncScrolling;
            }
            set
            {
                GetImpl().IsSyncScrolling = value;
            }
        }
        /// <summary>
        /// The public events mirror the native control's events one to one, and they can only fire
        /// after GetImpl has run, because that is where the forwarding handlers are attached.
        /// </summary>
        public event EventHandler<ScrollEventArgs> OriginDocHorizScrolling;
        public event EventHandler<ScrollEventArgs> OriginDocVertScrolling;
        public event EventHandler<EventArgs> OriginDocPageUpClicked;
        public event EventHandler<EventArgs> OriginDocPageDownClicked;
        public event EventHandler<ScrollEventArgs> TargetDocHorizScrolling;
        public event EventHandler<ScrollEventArgs> TargetDocVertScrolling;
        public event EventHandler<EventArgs> TargetDocPageUpClicked;
        public event EventHandler<EventArgs> TargetDocPageDownClicked;
        public event EventHandler<ScrollEventArgs> MergedDocHorizScrolling;
        public event EventHandler<ScrollEventArgs> MergedDocVertScrolling;
        public event EventHandler<EventArgs> MergedDocPageUpClicked;
        public event EventHandler<EventArgs> MergedDocPageDownClicked;

        /// <summary>
        /// Null until the first GetImpl call and null again after Dispose, so other members should
        /// reach the native control through GetImpl rather than this field.
        /// </summary>
        DocumentDiffImpl impl;

        public DocumentDiff(Engine engine) : base(engine)
        {
        }

        /// <summary>
        /// Guards Dispose so that a second call returns at once, without detaching events or
        /// calling the base class again.
        /// </summary>
        bool disposed;
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            // Managed cleanup only: handlers are detached before the native control is disposed,
            // so it cannot call back into this view while it is being torn down.
            if (disposing)
            {
                UnregisterEvent();
                if (this.impl != null)
                {
                    this.impl.Dispose();
                    this.impl = null;
                }
            }
            base.Dispose(disposing);
            disposed = true;
        }

        /// <summary>
        /// Removes exactly the twelve handlers that GetImpl adds; the null check covers a view that
        /// is disposed without ever creating its native control.
        /// </summary>
        void UnregisterEvent()
        {
            if (this.impl != null)
            {
                impl.OriginDocHorizScrolling -= impl_OriginDocHorizScrolling;
                impl.OriginDocVertScrolling -= impl_OriginDocVertScrolling;
                impl.OriginDocPageUpClicked -= impl_OriginDocPageUpClicked;
                impl.OriginDocPageDownClicked -= impl_OriginDocPageDownClicked;
                impl.TargetDocHorizScrolling -= impl_TargetDocHorizScrolling;
                impl.TargetDocVertScrolling -= impl_TargetDocVertScrolling;
                impl.TargetDocPageUpClicked -= impl_TargetDocPageUpClicked;
                impl.TargetDocPageDownClicked -= impl_TargetDocPageDownClicked;
                impl.MergedDocHorizScrolling -= impl_MergedDocHorizScrolling;
                impl.MergedDocVertScrolling -= impl_MergedDocVertScrolling;
                impl.MergedDocPageUpClicked -= impl_MergedDocPageUpClicked;
                impl.MergedDocPageDownClicked -= impl_MergedDocPageDownClicked;
            }
            // These Dispose calls on the public events run whether or not the native control was
            // ever created.
            OriginDocHorizScrolling.Dispose();
            OriginDocVertScrolling.Dispose();
            OriginDocPageUpClicked.Dispose();
            OriginDocPageDownClicked.Dispose();
            TargetDocHorizScrolling.Dispose();
            TargetDocVertScrolling.Dispose();
            TargetDocPageUpClicked.Dispose();
            TargetDocPageDownClicked.Dispose();
            MergedDocHorizScrolling.Dispose();
            MergedDocVertScrolling.Dispose();
            MergedDocPageUpClicked.Dispose();
            MergedDocPageDownClicked.Dispose();
        }

        /// <summary>
        /// Matches only this view's own Id; descendant is not used, so any other id returns null
        /// even when a descendant search is requested.
        /// </summary>
        public override Talretec.Foundation.Interface.ITalretecView Find(string id, bool descendant)
        {
            if (id == this.Id)
                return this;

            return null;
        }

        /// <summary>
        /// Empty, so any flag value is accepted and ignored.
        /// </summary>
        public override void Update(int flag)
        {
        }

        /// <summary>
        /// Returns the native control as a FrameworkElement, creating it and wiring its events on
        /// the first call.
        /// </summary>
        public override System.Windows.FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        /// <summary>
        /// Each forwarding handler replaces the native sender with this view and passes the
        /// original event args on unchanged; the null check skips raising the event when nobody has
        /// subscribed.
        /// </summary>
        void impl_OriginDocHorizScrolling(object sender, ScrollEventArgs e)
        {
            if (OriginDocHorizScrolling != null)
                OriginDocHorizScrolling(this, e);
        }
        void impl_OriginDocVertScrolling(object sender, ScrollEventArgs e)
        {
            if (OriginDocVertScrolling != null)
                OriginDocVertScrolling(this, e);
        }

        void impl_OriginDocPageUpClicked(object sender, EventArgs e)
        {
            if (OriginDocPageUpClicked != null)
                OriginDocPageUpClicked(this, e);
        }
        void impl_OriginDocPageDownClicked(object sender, EventArgs e)
        {
            if (OriginDocPageDownClicked != null)
                OriginDocPageDownClicked(this, e);
        }

        void impl_TargetDocHorizScrolling(object sender, ScrollEventArgs e)
        {
            if (TargetDocHorizScrolling != null)
                TargetDocHorizScrolling(this, e);
        }
        void impl_TargetDocVertScrolling(object sender, ScrollEventArgs e)
        {
            if (TargetDocVertScrolling != null)
                TargetDocVertScrolling(this, e);
        }

        void impl_TargetDocPageUpClicked(object sender, EventArgs e)
        {
            if (TargetDocPageUpClicked != null)
                TargetDocPageUpClicked(this, e);
        }
        void impl_TargetDocPageDownClicked(object sender, EventArgs e)
        {
            if (TargetDocPageDownClicked != null)
                TargetDocPageDownClicked(this, e);
        }

        void impl_MergedDocHorizScrolling(object sender, ScrollEventArgs e)
        {
            if (MergedDocHorizScrolling != null)
                MergedDocHorizScrolling(this, e);
        }
        void impl_MergedDocVertScrolling(object sender, ScrollEventArgs e)
        {
            if (MergedDocVertScrolling != null)
                MergedDocVertScrolling(this, e);
        }

        void impl_MergedDocPageUpClicked(object sender, EventArgs e)
        {
            if (MergedDocPageUpClicked != null)
                MergedDocPageUpClicked(this, e);
        }
        void impl_MergedDocPageDownClicked(object sender, EventArgs e)
        {
            if (MergedDocPageDownClicked != null)
                MergedDocPageDownClicked(this, e);
        }

        /// <summary>
        /// The native control is created here and nowhere else: the first call constructs it and
        /// attaches all twelve forwarding handlers, and later calls return the same instance. A new
        /// native event needs a subscription here and a matching removal in UnregisterEvent, or it
        /// stays attached after Dispose.
        /// </summary>
        DocumentDiffImpl GetImpl()
        {
            if (impl == null)
            {
                impl = new Native.DocumentDiffImpl();
                impl.OriginDocHorizScrolling += impl_OriginDocHorizScrolling;
                impl.OriginDocVertScrolling += impl_OriginDocVertScrolling;
                impl.OriginDocPageUpClicked += impl_OriginDocPageUpClicked;
                impl.OriginDocPageDownClicked += impl_OriginDocPageDownClicked;
                impl.TargetDocHorizScrolling += impl_TargetDocHorizScrolling;
                impl.TargetDocVertScrolling += impl_TargetDocVertScrolling;
                impl.TargetDocPageUpClicked += impl_TargetDocPageUpClicked;
                impl.TargetDocPageDownClicked += impl_TargetDocPageDownClicked;
                impl.MergedDocHorizScrolling += impl_MergedDocHorizScrolling;
                impl.MergedDocVertScrolling += impl_MergedDocVertScrolling;
                impl.MergedDocPageUpClicked += impl_MergedDocPageUpClicked;
                impl.MergedDocPageDownClicked += impl_MergedDocPageDownClicked;
            }
            return impl;
        }

        /// <summary>
        /// Each document view is handed to the native control, and this view keeps no reference of
        /// its own to it.
        /// </summary>
        public void SetOriginDocView(System.Windows.FrameworkElement docView)
        {
            GetImpl().OriginDocView = docView;
        }
        public void SetTargetDocView(System.Windows.FrameworkElement docView)
        {
            GetImpl().TargetDocView = docView;
        }
        public void SetMergedDocView(System.Windows.FrameworkElement docView)
        {
            GetImpl().MergedDocView = docView;
        }

        /// <summary>
        /// Delegates to the native control, which decides how the split sizes are computed.
        /// </summary>
        public void FitSplitedSize()
        {
            GetImpl().FitSplitedSize();
        }
    }
}
