/*
 * A WPF TreeView of LanneliaCommentItem entries whose raise methods take an item and fire plain
 * events: mouse enter and leave, finished edits and replies, removal, collapse and expand.
 * LanneliaCommentTreeView subscribes to these events and turns them into commands. A
 * DispatcherTimer started in the constructor refreshes each top-level item's date text once a
 * minute until Dispose stops it. OnApplyTemplate picks up the animated scroll viewer that
 * ScrollAdjust moves to keep the selection visible. IsEventLock, set by the wrapper, suppresses
 * the collapse and expand events here.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Lannelia.Controls.Widget
{
    [TemplatePart(Name = "PART_ScrollViewer", Type = typeof(LanneliaAnimationScrollViewer))]
    public class LanneliaCommentTreeViewImpl : System.Windows.Controls.TreeView, IDisposable, IEventLocker
    {
        #region private fields
        /// <summary>
        /// Stays null until a template supplies PART_ScrollViewer; ScrollAdjust does nothing while
        /// it is null.
        /// </summary>
        private LanneliaAnimationScrollViewer _scrollViewer;
        private FrameworkElement m_RootPartPanel;
        #endregion

        #region DependencyProperty
        /// <summary>
        /// Defaults to ContainerType.Document. The wrapper reads it to tell the actor manager where
        /// a command came from.
        /// </summary>
        public static readonly DependencyProperty ContainerTypeProperty =
            DependencyProperty.Register("ContainerType", typeof(ContainerType), typeof(LanneliaCommentTreeViewImpl), new PropertyMetadata(ContainerType.Document));
        #endregion

        #region public property
        public ContainerType ContainerType
        {
            get { return (ContainerType)GetValue(ContainerTypeProperty); }
            set { SetValue(ContainerTypeProperty, value); }
        }
        #endregion

        #region private fields
        /// <summary>
        /// Created and started in the constructor, so the one-minute refresh runs from construction
        /// onward, even before the tree is shown.
        /// </summary>
        private DispatcherTimer m_DateUpdateTimer;
        private bool disposed = false;
        #endregion

        #region public event
        public event EventHandler MouseEnterCommentItemEvent;
        public event EventHandler MouseLeaveCommentItemEvent;
        public event EventHandler DoneEditCommentText;
        public event EventHandler DoneAddChildComment;
        public event EventHandler OnRemoveCommentItem;
        public event EventHandler OnCollapsedItem;
        public event EventHandler OnExpandedItem;
        public bool IsEventLock { get; set; } = false;
        #endregion

        /// <summary>
        /// Points the default style key at this type, so its own theme style is used instead of the
        /// plain TreeView look. That template is the one declared to contain PART_ScrollViewer.
        /// </summary>
        static LanneliaCommentTreeViewImpl() { DefaultStyleKeyProperty.OverrideMetadata(typeof(LanneliaCommentTreeViewImpl), new FrameworkPropertyMetadata(typeof(LanneliaCommentTreeViewImpl))); }
        public LanneliaCommentTreeViewImpl()
        {
            if (m_DateUpdateTimer == null)
            {
                m_DateUpdateTimer = new DispatcherTimer();
                m_DateUpdateTimer.Interval = TimeSpan.FromMinutes(1);
                m_DateUpdateTimer.Tick += (sender, e) => { UpdateCommentItemDate(); };
                m_DateUpdateTimer.Start();
            }
        }
        public void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// Detaches LostFocus, drops the scroll viewer reference and stops the timer so its Tick no
        /// longer reaches the items. The flag makes a second call do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {

            if (disposed) return;
            if (disposing)
            {
                UnregisterEvent();
                if (_scrollViewer != null)
                {
                    _scrollViewer = null;
                }
                if (m_DateUpdateTimer != null)
                {
                    m_DateUpdateTimer.Stop();
                    m_DateUpdateTimer = null;
                }
            }
            disposed = true;
        }

        /// <summary>
        /// A template part that is missing, or of another type, leaves the previously stored
        /// reference unchanged.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            var element = GetTemplateChild("PART_ScrollViewer") as LanneliaAnimationScrollViewer;
            if (element != null)
            {
                _scrollViewer = element;
            }

            var panel = GetTemplateChild("PART_RootPanel") as FrameworkElement;
            if (panel != null)
            {
                m_RootPartPanel = panel;
            }

            RegisterEvent();
        }
        /// <summary>
        /// Whenever the selection is a comment item, every key is consumed here and base.OnKeyDown
        /// is skipped, including keys not listed. The TreeView's own keyboard handling therefore
        /// runs only when no comment item is selected. Left collapses, Right expands and Return
        /// starts editing. Delete only raises the remove event; it does not take the item out of
        /// Items.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (this.SelectedItem != null)
            {
                var item = this.SelectedItem as LanneliaCommentItem;
                if (item != null)
                {
                    if (e.Key == Key.Left)
                        item.IsExpanded = false;
                    else if (e.Key == Key.Right)
                        item.IsExpanded = true;
                    else if (e.Key == Key.Return)
                        item.EditComment();
                    else if (e.Key == Key.Delete)
                        CommentItemOnRemove(item);
                    return;
                }
            }
            base.OnKeyDown(e);
        }
        private void RegisterEvent()
        {
            LostFocus += LanneliaCommentTreeViewImpl_LostFocus;
        }

        private void UnregisterEvent()
        {
            LostFocus -= LanneliaCommentTreeViewImpl_LostFocus;
        }

        /// <summary>
        /// Covers only the direct Items. Whether nested replies are refreshed depends on
        /// UpdateDateText inside each item.
        /// </summary>
        private void UpdateCommentItemDate()
        {
            foreach (var i in this.Items)
            {
                var item = i as LanneliaCommentItem;
                if (item != null)
                    item.UpdateDateText();
            }
        }
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
        }
        private void LanneliaCommentTreeViewImpl_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// TranslatePoint gives the item's top-left corner in scroll viewer coordinates. A negative
        /// Y means the top is above the viewport, so the target offset moves up by that amount.
        /// Otherwise, if the item's bottom passes the viewport height, the offset moves down by the
        /// overflow. Example: a viewport 300 high and an item at Y 280 that is 40 high gives 280 +
        /// 40 - 300 = 20, so TargetVerticalOffset grows by 20.
        /// </summary>
        public void ScrollAdjust()
        {
            if (_scrollViewer != null && SelectedItem != null)
            {
                var commentItem = this.SelectedItem as LanneliaCommentItem;
                if (commentItem != null)
                {
                    Point point = commentItem.TranslatePoint(new Point(0, 0), _scrollViewer);
                    if ((point.Y) < 0)
                    {
                        _scrollViewer.TargetVerticalOffset += point.Y;
                    }
                    else if (point.Y + commentItem.RenderSize.Height > _scrollViewer.RenderSize.Height)
                    {
                        _scrollViewer.TargetVerticalOffset += (point.Y + commentItem.RenderSize.Height - _scrollViewer.RenderSize.Height);
                    }
                }
            }
        }
        /// <summary>
        /// Raises the event with the item as sender, which is how the wrapper's handlers recover
        /// it.
        /// </summary>
        public void MouseEnterCommentItem(LanneliaCommentItem commentItem)
        {
            EventArgs args = new EventArgs();
            MouseEnterCommentItemEvent(commentItem, args);
        }
        public void MouseLeaveCommentItem(LanneliaCommentItem commentItem)
        {
            EventArgs args = new EventArgs();
            MouseLeaveCommentItemEvent(commentItem, args);
        }
        public void CommentItemTextLostKeyboardFocus(LanneliaCommentItem commentItem)
        {
            EventArgs args = new EventArgs();
            DoneEditCommentText(commentItem, args);
        }
        public void CommentItemReplyLostKeyboardFocus(LanneliaCommentItem commentItem)
        {
            EventArgs args = new EventArgs();
            DoneAddChildComment(commentItem, args);
        }
        public void CommentItemOnRemove(LanneliaCommentItem commentItem)
        {
            EventArgs args = new EventArgs();
            OnRemoveCommentItem(commentItem, args);
        }
        /// <summary>
        /// Unlike the other raise methods, these two check IsEventLock here. While the wrapper
        /// holds the lock, an expand state changed from code never produces an event.
        /// </summary>
        public void CommentItemOnCollapsed(LanneliaCommentItem commentItem)
        {
            if (IsEventLock == true)
                return;

            EventArgs args = new EventArgs();
            OnCollapsedItem(commentItem, args);
        }
        public void CommentItemOnExpanded(LanneliaCommentItem commentItem)
        {
            if (IsEventLock == true)
                return;

            EventArgs args = new EventArgs();
            OnExpandedItem(commentItem, args);
        }
        /// <summary>
        /// Applies only to top-level items. Entries that are not a LanneliaCommentItem are skipped
        /// by the null-conditional call.
        /// </summary>
        public void SetItemReadOnly(bool isReadOnly)
        {
            int cnt = this.Items.Count;
            for (int i = 0; i < cnt; ++i)
            {
                var item = this.Items[i] as LanneliaCommentItem;
                item?.SetReadOnly(isReadOnly);
            }
        }
    }
}
