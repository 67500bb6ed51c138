/*
 * Provides the time ruler for the animation timeline: a Talretec widget that wraps a lazily
 * created ListBox impl. The impl's first item hosts an HslTimeLineRulerControl taken from its
 * template. When its template is applied, that item gives the control one "Thumb" data item
 * spanning 1000 ms from a fixed base date, plus its stored unit size. The widget sends scroll,
 * scale and animation calls only to the first item. The timeline list reads GetAnimScrollPosition
 * and GetRulerScroll to place its progress line and to reset the ruler.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace Hsl.Controls.Widget
{
    public class HslAnimationTimelineRulerItem : ListBoxItem
    {
        /// <summary>
        /// Cached template parts, filled in by OnApplyTemplate or on the first getter call, and set
        /// to null by Dispose.
        /// </summary>
        private System.Windows.Controls.ScrollViewer scroll;
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        /// <summary>
        /// Scale value for the ruler control. It is kept here so that a value set before the
        /// template arrives is still applied in OnApplyTemplate.
        /// </summary>
        public double UnitSize { get; set; }
        private HslTimeLineRulerControl timelineRuler;

        #region Caption
        public string Caption
        {
            get { return (string)this.GetValue(CaptionProperty); }
            set { this.SetValue(CaptionProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Caption.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(string), typeof(HslAnimationTimelineRulerItem), new PropertyMetadata(null));
        #endregion

        /// <summary>
        /// Fixed base date. The thumb's start and end and the ruler's StartDate are all measured
        /// from it, so only the offsets from it matter.
        /// </summary>
        static readonly DateTime currentDate = new DateTime(2016, 1, 1, 0, 0, 0);

        static HslAnimationTimelineRulerItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HslAnimationTimelineRulerItem), new FrameworkPropertyMetadata(typeof(HslAnimationTimelineRulerItem)));
        }

        public HslAnimationTimelineRulerItem()
        {
        }

        bool disposed = false;
        public virtual void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// The disposed flag turns later calls into no-ops. Disposing drops the scroll reference
        /// and disposes the ruler control; there is no base Dispose to call.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                this.scroll = null;
                if (this.timelineRuler != null)
                {
                    this.timelineRuler.Dispose();
                    this.timelineRuler = null;
                }
            }

            disposed = true;
        }

        /// <summary>
        /// Returns the cached viewer, or looks up the template part by name on the first call if
        /// OnApplyTemplate has not set it. Returns null before the template is applied.
        /// </summary>
        public ScrollViewer GetScroll()
        {
            if(this.scroll == null)
            {
                scroll = this.GetTemplateChild("TimelineBarScroll") as ScrollViewer;
            }
            return this.scroll;
        }

        /// <summary>
        /// Cached like GetScroll. Returns null until the template containing "TimeLineRuler" is
        /// applied.
        /// </summary>
        public HslTimeLineRulerControl GetTimelineRulerControl()
        {
            if (this.timelineRuler == null)
            {
                this.timelineRuler = this.GetTemplateChild("TimeLineRuler") as HslTimeLineRulerControl;
            }
            
            return this.timelineRuler;
        }

        /// <summary>
        /// The size is always stored. The control is updated only if it has already been resolved;
        /// otherwise OnApplyTemplate copies the stored value later.
        /// </summary>
        public void SetSecondsScale(double size)
        {
            this.UnitSize = size;

            if (this.timelineRuler != null)
            {
                this.timelineRuler.UnitSize = this.UnitSize;
            }
        }

        /// <summary>
        /// Looks up both template parts again on every template application. It then replaces the
        /// control's items with a new collection holding a single thumb item from 0 to 1000 ms
        /// after the base date, and sets its StartDate and UnitSize. The template must contain the
        /// ruler control.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();            

            this.scroll = this.GetTemplateChild("TimelineRulerScroll") as ScrollViewer;
            this.timelineRuler = this.GetTemplateChild("TimeLineRuler") as HslTimeLineRulerControl;
            TimeLineData lineData = new TimeLineData()
            {
                StartTime = currentDate.AddMilliseconds(0),
                EndTime = currentDate.AddMilliseconds(1000),
                Name = "Thumb"
                                          
        };

            System.Collections.ObjectModel.ObservableCollection<Hsl.Controls.Widget.ITimeLineDataItem> list = new System.Collections.ObjectModel.ObservableCollection<Hsl.Controls.Widget.ITimeLineDataItem>();
            list.Add(lineData);
           
            timelineRuler.StartDate = currentDate;
            timelineRuler.Items = list;
            timelineRuler.UnitSize = this.UnitSize;          
           
            
        }
    }

    /// <summary>
    /// ListBox that holds the ruler items and keeps a reference back to the timeline list so it can
    /// reach its notifier.
    /// </summary>
    public sealed class HslAnimationTimelineRulerImpl : System.Windows.Controls.ListBox, IDisposable
    {
        static HslAnimationTimelineRulerImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HslAnimationTimelineRulerImpl), new FrameworkPropertyMetadata(typeof(HslAnimationTimelineRulerImpl)));
        }

        public HslAnimationTimelineRulerImpl()
        {
        }

        bool disposed = false;
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Clears the selection, disposes every item, empties Items and drops the timeline
        /// reference. Each item is cast in the loop, so all items must be
        /// HslAnimationTimelineRulerItem.
        /// </summary>
        void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                if (this.SelectedItems != null && this.SelectedItems.Count > 0)
                {
                    this.SelectedItems.Clear();
                }

                if(this.Items != null)
                {
                    foreach(HslAnimationTimelineRulerItem item in this.Items)
                    {
                        if(item != null)
                        {
                            item.Dispose();
                        }
                    }
                    this.Items.Clear();
                }

                this.m_Timeline = null;
            }

            disposed = true;
        }

        /// <summary>
        /// Returning null means this list box exposes no UI Automation peer.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return null;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        private HslAnimationTimelineList m_Timeline = null;

        /// <summary>
        /// This reference is used only by GetNotifier.
        /// </summary>
        public void SetTimeline(HslAnimationTimelineList timeline)
        {
            this.m_Timeline = timeline;
        }

        public HslAnimationTimelineList GetTimeline()
        {
            return m_Timeline;
        }

        /// <summary>
        /// Scales only the first item, and needs at least one item to be present.
        /// </summary>
        public void SetSecondsScale(double size)
        {
            HslAnimationTimelineRulerItem item = (HslAnimationTimelineRulerItem)this.Items.GetItemAt(0);
            if (item != null)
            {
                item.SetSecondsScale(size);
            }
        }

        /// <summary>
        /// Returns the timeline list's notifier, or null when no timeline is set.
        /// </summary>
        public ITimeLineNotify GetNotifier()
        {
            if (this.m_Timeline != null)
            {
                return this.m_Timeline.GetNotifier();
            }
            return null;
        }
    }

    /// <summary>
    /// Widget that hosts the ruler list box; the timeline list holds it through SetRuler.
    /// </summary>
    public class HslAnimationTimelineRuler : Talretec.Controls.Widgets.Widget
    {
        private HslAnimationTimelineRulerImpl m_Impl = null;

        public HslAnimationTimelineRuler(Talretec.Controls.Engine engine) : base(engine)
        {
        }

        bool disposed = false;
        /// <summary>
        /// Same guard and order as the list widget: the impl is disposed only when disposing is
        /// true, and base.Dispose always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                if (this.m_Impl != null)
                {
                    this.m_Impl.Dispose();
                    this.m_Impl = null;
                }
            }

            base.Dispose(disposing);

            disposed = true;
        }

        /// <summary>
        /// Always returns null, so no child view can be found through this widget.
        /// </summary>
        public override Talretec.Foundation.Interface.ITalretecView Find(string id, bool descendant)
        {
            return null;
        }

        /// <summary>
        /// Does nothing while the widget is hidden or has no Updater.
        /// </summary>
        public override void Update(int flag)
        {
            if (this.Visibility != Talretec.Foundation.Interface.AttrType.Visibility.Visible)
            {
                return;
            }

            if (this.Updater == null)
            {
                return;
            }

            this.Updater.Update(this, flag);
        }

        public override FrameworkElement GetNativeImpl()
        {
            return this.GetImpl();
        }

        /// <summary>
        /// Focuses the ruler list and selects all of its items before the base mnemonic handling.
        /// </summary>
        public override Talretec.Controls.Manager.IMnemonicContainer DoMnemonic()
        {
            this.GetImpl().Focus();
            this.GetImpl().SelectAll();

            return base.DoMnemonic();
        }

        /// <summary>
        /// Creates the list box on first use; every member goes through this method.
        /// </summary>
        private HslAnimationTimelineRulerImpl GetImpl()
        {
            if (this.m_Impl == null)
            {
                this.m_Impl = new HslAnimationTimelineRulerImpl();
            }

            return this.m_Impl;
        }

        /// <summary>
        /// Sets this widget's own IsEventLock, not the impl's, around the change.
        /// </summary>
        public void AddItem(HslAnimationTimelineRulerItem item)
        {
            this.IsEventLock = true;
            this.GetImpl().Items.Add(item);
            this.IsEventLock = false;
        }

        public void Clear()
        {
            this.IsEventLock = true;
            this.GetImpl().Items.Clear();
            this.IsEventLock = false;
        }

        public int GetCount()
        {
            return this.GetImpl().Items.Count;
        }

        public void SetTimeline(HslAnimationTimelineList timeline)
        {
            this.GetImpl().SetTimeline(timeline);
        }

        public HslAnimationTimelineList GetTimeline()
        {
            return this.GetImpl().GetTimeline();
        }

        public double GetItemWidth()
        {
            return this.ActualWidth;
        }

        public void SetSecondsScale(double size)
        {
            this.GetImpl().SetSecondsScale(size);
        }

        /// <summary>
        /// Passes the call to the first item's ruler control. Does nothing when the list is empty
        /// or the template has not been applied yet.
        /// </summary>
        public void UpdateScrollPosition(double maxWidth, double pos, double deltaX, bool isAbs)
        {
            if(this.GetCount() > 0)
            {
                HslAnimationTimelineRulerItem item = (HslAnimationTimelineRulerItem)this.GetImpl().Items.GetItemAt(0);
                if (item != null)
                {
                    if (item.GetTimelineRulerControl() != null)
                    {
                        item.GetTimelineRulerControl().UpdateScrollPos(maxWidth, pos, deltaX, isAbs);

                    }
                }
            }
        }

        public void UpdateAbstractScrollPos(double pos, bool positive)
        {
            if (this.GetCount() > 0)
            {
                HslAnimationTimelineRulerItem item = (HslAnimationTimelineRulerItem)this.GetImpl().Items.GetItemAt(0);
                if (item != null)
                {
                    if (item.GetTimelineRulerControl() != null)
                    {
                        item.GetTimelineRulerControl().UpdateAbstractScrollPos(pos, positive);
                    }
                }
            }
        }

        /// <summary>
        /// Moves the ruler for the played time. OnAnimationProgress calls it before moving the
        /// progress line.
        /// </summary>
        public void UpdateAnimScrollPos(int nPlayedMsec)
        {
            if (this.GetCount() > 0)
            {
                HslAnimationTimelineRulerItem item = (HslAnimationTimelineRulerItem)this.GetImpl().Items.GetItemAt(0);
                if (item != null)
                {
                    if (item.GetTimelineRulerControl() != null)
                    {
                        item.GetTimelineRulerControl().UpdateAnimScrollPos(nPlayedMsec);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the thumb centre in the ruler's visible area: control left plus half the thumb
        /// width, minus the scroll offset. Example: width 10, left 100 and offset 30 give 105 − 30
        /// = 75. When the result is negative because the thumb has scrolled off to the left, half
        /// the width is returned instead: an offset of 120 gives −15, so 5 is returned. Returns 0
        /// when there is no item or control.
        /// </summary>
        public double GetAnimScrollPosition()
        {
            if(this.GetCount() > 0)
            {
                HslAnimationTimelineRulerItem rulerItem = (HslAnimationTimelineRulerItem)this.GetImpl().Items.GetItemAt(0);
                if (rulerItem != null)
                {
                    var ctrl = rulerItem.GetTimelineRulerControl();
                    if (ctrl != null)
                    {
                        double fThumbWidth = ctrl.GetThumbControlWidth();
                        double fHalf = fThumbWidth / 2.0f;
                        double fThumbPos = ctrl.GetMyLeft() + fHalf;
                        fThumbPos = fThumbPos - rulerItem.GetScroll().HorizontalOffset;

                        if(fThumbPos < 0)
                        {
                            fThumbPos = fThumbWidth / 2.0f;
                        }
                        return fThumbPos;
                    }
                }
            }

                return 0;
        }

        /// <summary>
        /// Returns the first item's scroll viewer, or null when there are no items or no template
        /// part. OnEndAnimationProgress uses it to scroll back to 0.
        /// </summary>
        public System.Windows.Controls.ScrollViewer GetRulerScroll()
        {
            if (this.GetImpl().Items != null && this.GetImpl().Items.Count > 0) 
            {
                HslAnimationTimelineRulerItem item = (HslAnimationTimelineRulerItem)this.GetImpl().Items.GetItemAt(0);
                if (item != null)
                {
                    if (item.GetScroll() != null)
                    {
                        return item.GetScroll();
                    }
                }
            }

            return null;
        }
    }
}
