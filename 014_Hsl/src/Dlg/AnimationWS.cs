/*
 * Hosts the animation timeline list in a workspace panel and passes selection and playback calls
 * on to it. Each public method looks the timeline control up through TimelineList. When the
 * control cannot be found, the method does nothing or returns an empty list or false. Selections
 * go out as pairs of bar index and time-node id. Visibility changes are reported to the current
 * frame, which first gets editor focus whenever the panel stops being visible.
 */
using Talretec.Controls.Views;
using Hsl.Controls.Widget;
using System;
using System.Collections.Generic;
using HslAnimationTimelineListItem = Lannelia.Controls.Widget.LanneliaAnimationTimelineListItem;

namespace Hsl.Dlg
{
    public class AnimationWS : WorkspaceItem
    {
        /// <summary>
        /// Makes Dispose run its unsubscribing and base disposal at most once.
        /// </summary>
        private bool disposed;

        public AnimationWS() : base(HslApp.ControlEngine)
        {
            this.Loaded += new System.Windows.RoutedEventHandler(AnimationWS_Loaded);
            this.VisibilityChanged += new EventHandler(AnimationWS_VisibilityChanged);
        }

        /// <summary>
        /// Removing a new delegate built from the same method detaches the one added in the
        /// constructor, because delegates compare equal by target and method.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;
            if (disposing)
            {
                this.Loaded -= new System.Windows.RoutedEventHandler(AnimationWS_Loaded);
                this.VisibilityChanged -= new EventHandler(AnimationWS_VisibilityChanged);
                this.timelineList = null;
            }
            base.Dispose(disposing);
            disposed = true;
        }

        void AnimationWS_Loaded(object sender, EventArgs e)
        {
            if (TimelineList != null)
                TimelineList.Focus();
        }

        /// <summary>
        /// The frame's editor view takes focus only when the panel leaves the Visible state. The
        /// frame is notified on every change, whichever way it goes.
        /// </summary>
        void AnimationWS_VisibilityChanged(object sender, EventArgs e)
        {
            var frame = HslApp.Instance.Current;
            if (frame != null)
            {
                if (VisibilityStatus != Talretec.Foundation.Interface.AttrType.Visibility.Visible)
                {
                    frame.SetFocusEditorView();
                }
                frame.OnAnimationWorkspaceVisibleChanged();
            }
        }

        HslAnimationTimelineList timelineList;
        /// <summary>
        /// While the backing field is null, every read searches the control tree for the element
        /// named TimeLine_ME. If nothing is found, or the element has another type, the `as` cast
        /// yields null.
        /// </summary>
        HslAnimationTimelineList TimelineList
        {
            get
            {
                if (timelineList == null)
                    return Find("TimeLine_ME", true) as HslAnimationTimelineList;
                return timelineList;
            }
        }
        /// <summary>
        /// Each selected row gives one pair, built from its first bar only: the bar's Index is the
        /// key and its TimenodeID value is the value, both cast to int.
        /// </summary>
        public List<KeyValuePair<int, int>> GetSelectIndex()
        {
            List<KeyValuePair<int, int>> retValue = new List<KeyValuePair<int, int>>();
            if (TimelineList != null)
            {

                HslAnimationTimelineListImpl impl = TimelineList.GetNativeImpl() as HslAnimationTimelineListImpl;
                var selectedItems = impl.SelectedItems;
                foreach (HslAnimationTimelineListItem selectedItem in selectedItems)
                {
                    var newItem = new KeyValuePair<int, int>((int)selectedItem.TimeLineBarDatas[0].Index, (int)selectedItem.TimeLineBarDatas[0].TimenodeID.Value);
                    retValue.Add(newItem);
                }
            }
            return retValue;
        }

        public bool SetSelectIndex(List<KeyValuePair<int, int>> selectItems)
        {
            if (TimelineList != null)
            {
                if (TimelineList.SetSelectedIndex(selectItems))
                {
                    return true;
                }
            }
            return false;
        }

        public void AddSelectItem(List<int> indexs)
        {
            if (TimelineList != null)
            {
                foreach (var index in indexs)
                {
                    // Out-of-range indexes are skipped without notice. For example, with 5 rows
                    // the inputs -1, 0, 4 and 5 add only 0 and 4 to AfterDragIndexs.
                    if (index >= 0 && index < TimelineList.GetCount())
                    {
                        TimelineList.AfterDragIndexs.Add(index);
                    }
                }
            }
        }

        public void AddDirectSelectItem(int index)
        {
            if (TimelineList != null)
            {
                // The same range check applies here. An index outside 0 to count-1 leaves the
                // current selection unchanged.
                if (index >= 0 && index < TimelineList.GetCount())
                {
                    TimelineList.SetSelectedIndexByEventLock(index);
                }
            }
        }

        public void OnAnimationProgress(int nPlayedMsec)
        {
            if (TimelineList != null)
            {
                TimelineList.OnAnimationProgress(nPlayedMsec);
            }
        }

        public void OnStartAnimationProgress(int index)
        {
            if (TimelineList != null)
            {
                TimelineList.OnStartAnimationProgress(index);
            }
        }

        /// <summary>
        /// Gives false when no timeline control exists; otherwise it returns the control's own
        /// result.
        /// </summary>
        public bool OnEndAnimationProgress()
        {
            if (TimelineList != null)
            {
                return TimelineList.OnEndAnimationProgress();
            }
            return false;
        }

        public void SetFocusTimelineList()
        {
            if (TimelineList != null)
                TimelineList.Focus();
        }
    }
}
