/*
 * Adapts a comment TreeView into a widget that reports user actions to the engine as commands.
 * GetImpl creates the inner tree on first use and subscribes eight of its events. Each handler
 * finds the LanneliaCommentItem involved and funnels it into OnCommanding. OnCommanding builds
 * RunEventArgs carrying the item's index and text, and runs them through Engine.ActorManager.
 * IsEventLock, stored on the inner tree, is the shared gate: methods that change items or
 * highlights set it for their duration, so changes made from code are not reported back as
 * commands, and OnCommanding holds it while a command runs.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// Wraps a lazily created LanneliaCommentTreeViewImpl and turns its item events into host
    /// commands run through Engine.ActorManager.
    /// </summary>
    public class LanneliaCommentTreeView : Talretec.Controls.Widgets.Widget
    {
        /// <summary>
        /// Null until the first GetImpl call, and null again after Dispose. A later GetImpl call
        /// would create and subscribe a fresh inner tree.
        /// </summary>
        private LanneliaCommentTreeViewImpl m_Impl = null;
        private bool disposed = false;

        public ContainerType ContainerType { get => GetImpl().ContainerType; set => GetImpl().ContainerType = value; }
        public bool NeedReload { get; set; } = true;
        /// <summary>
        /// Forwards to the inner tree. The same flag is also checked there, in
        /// CommentItemOnCollapsed and CommentItemOnExpanded.
        /// </summary>
        public bool IsEventLock { get => GetImpl().IsEventLock; set => GetImpl().IsEventLock = value; }

        public LanneliaCommentTreeView(Engine engine) : base(engine)
        {
        }

        /// <summary>
        /// Always returns null, whatever the id or descendant flag, so a lookup by id never finds
        /// anything inside this widget.
        /// </summary>
        public override ITalretecView Find(string id, bool descendant)
        {
            return null;
        }

        /// <summary>
        /// The disposed flag makes repeat calls return at once. Handlers are detached before the
        /// inner tree is disposed, so the tree's events no longer point back at this widget.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed) return;
            if (disposing)
            {
                UnregisterEvent();
                if (m_Impl != null)
                {
                    m_Impl.Dispose();
                    m_Impl = null;
                }
            }

            base.Dispose(disposing);
            disposed = true;
        }
        /// <summary>
        /// Reads m_Impl directly instead of calling GetImpl, so disposing a widget whose inner tree
        /// was never created does not create one just to unsubscribe it.
        /// </summary>
        private void UnregisterEvent()
        {
            if (m_Impl != null)
            {
                m_Impl.SelectedItemChanged -= impl_SelectedItemChanged;
                m_Impl.MouseEnterCommentItemEvent -= impl_MouseEnterCommentItemEvent;
                m_Impl.MouseLeaveCommentItemEvent -= impl_MouseLeaveCommentItemEvent;
                m_Impl.DoneEditCommentText -= impl_DoneEditCommentText;
                m_Impl.DoneAddChildComment -= impl_DoneAddChildComment;
                m_Impl.OnRemoveCommentItem -= impl_OnRemoveCommentItem;
                m_Impl.OnCollapsedItem -= impl_OnCollapsedItem;
                m_Impl.OnExpandedItem -= impl_OnExpandedItem;
            }
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        /// <summary>
        /// The lock is saved, set and then restored rather than simply cleared, so a caller that
        /// already held the lock still holds it after the add. While the lock is set, any event the
        /// tree raises as the item is attached is dropped by OnCommanding instead of becoming a
        /// command.
        /// </summary>
        public void AddItem(LanneliaCommentItem item)
        {
            var oldLock = GetImpl().IsEventLock;
            GetImpl().IsEventLock = true;
            GetImpl().Items.Add(item);
            GetImpl().IsEventLock = oldLock;
        }

        /// <summary>
        /// Pushes the hover highlight for the given index pair to each top-level comment item. The
        /// lock keeps any event this raises from reaching the host as a command.
        /// </summary>
        public void HoverCommentIndex(KeyValuePair<int, int> index)
        {
            var oldLock = GetImpl().IsEventLock;
            GetImpl().IsEventLock = true;
            foreach (var i in GetImpl().Items)
            {
                var item = i as LanneliaCommentItem;
                if (item != null)
                    item.HoverCommentIndex(index);
            }
            GetImpl().IsEventLock = oldLock;
        }

        /// <summary>
        /// Same save, lock and restore pattern as HoverCommentIndex, applied to selection instead
        /// of hover.
        /// </summary>
        public void SelectionCommentIndex(KeyValuePair<int, int> index)
        {
            var oldLock = GetImpl().IsEventLock;
            GetImpl().IsEventLock = true;
            foreach (var i in GetImpl().Items)
            {
                var item = i as LanneliaCommentItem;
                if (item != null)
                    item.SelectionCommentIndex(index);
            }
            GetImpl().IsEventLock = oldLock;
        }
        public void EditCommentItem()
        {
            var item = GetImpl().SelectedItem as LanneliaCommentItem;
            if (item != null)
                item.EditComment();
        }
        /// <summary>
        /// Calls Focus on the selected item only while IsTextEditing reports true. With no comment
        /// item selected, or no edit in progress, nothing changes.
        /// </summary>
        public void EditExitCommentItem()
        {
            var item = GetImpl().SelectedItem as LanneliaCommentItem;
            if (item != null && item.IsTextEditing() == true)
                item.Focus();
        }
        public void SetReloadFlag(bool val)
        {
            NeedReload = val;
        }
        /// <summary>
        /// Returns (-1, -1) when nothing is selected or the selection is not a LanneliaCommentItem,
        /// so callers test for -1 rather than for null.
        /// </summary>
        public KeyValuePair<int, int> GetSelectedCommentIndex()
        {
            var item = GetImpl().SelectedItem as LanneliaCommentItem;
            if (item != null)
                return item.GetCommentIndex();

            return new KeyValuePair<int, int>(-1, -1);
        }

        /// <summary>
        /// Subscriptions happen only inside the creation branch, so each handler is attached once
        /// per inner tree however often GetImpl is called. UnregisterEvent removes the same eight
        /// handlers.
        /// </summary>
        public LanneliaCommentTreeViewImpl GetImpl()
        {
            if (m_Impl == null)
            {
                m_Impl = new LanneliaCommentTreeViewImpl();
                m_Impl.SelectedItemChanged += impl_SelectedItemChanged;
                m_Impl.MouseEnterCommentItemEvent += impl_MouseEnterCommentItemEvent;
                m_Impl.MouseLeaveCommentItemEvent += impl_MouseLeaveCommentItemEvent;
                m_Impl.DoneEditCommentText += impl_DoneEditCommentText;
                m_Impl.DoneAddChildComment += impl_DoneAddChildComment;
                m_Impl.OnRemoveCommentItem += impl_OnRemoveCommentItem;
                m_Impl.OnCollapsedItem += impl_OnCollapsedItem;
                m_Impl.OnExpandedItem += impl_OnExpandedItem;
            }
            return m_Impl;
        }
        /// <summary>
        /// Scrolls the newly selected item into view first, then reports it as Select. A new
        /// selection that is not a comment item, or a cleared selection, only scrolls.
        /// </summary>
        public void impl_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            GetImpl().ScrollAdjust();
            var item = e.NewValue as LanneliaCommentItem;
            if (item != null)
                OnCommanding(CommandType.Select, item);
        }
        public void impl_MouseEnterCommentItemEvent(object sender, EventArgs e)
        {
            var commentItem = sender as LanneliaCommentItem;
            if (commentItem != null)
                OnCommanding(CommandType.MouseEnter, commentItem);
        }
        public void impl_MouseLeaveCommentItemEvent(object sender, EventArgs e)
        {
            var commentItem = sender as LanneliaCommentItem;
            if (commentItem != null)
                OnCommanding(CommandType.MouseLeave, commentItem);
        }
        /// <summary>
        /// The sender is the item whose text edit finished; OnCommanding reads the edited text from
        /// it.
        /// </summary>
        public void impl_DoneEditCommentText(object sender, EventArgs e)
        {
            var commentItem = sender as LanneliaCommentItem;
            if (commentItem != null)
                OnCommanding(CommandType.DoneEditCommentText, commentItem);
        }
        public void impl_DoneAddChildComment(object sender, EventArgs e)
        {
            var commentItem = sender as LanneliaCommentItem;
            if (commentItem != null)
                OnCommanding(CommandType.DoneAddChildComment, commentItem);
        }
        public void impl_OnRemoveCommentItem(object sender, EventArgs e)
        {
            var commentItem = sender as LanneliaCommentItem;
            if (commentItem != null)
                OnCommanding(CommandType.OnRemoveCommentItem, commentItem);
        }
        public void impl_OnCollapsedItem(object sender, EventArgs e)
        {
            var commentItem = sender as LanneliaCommentItem;
            if (commentItem != null)
                OnCommanding(CommandType.OnCollapsedCommentItem, commentItem);
        }
        public void impl_OnExpandedItem(object sender, EventArgs e)
        {
            var commentItem = sender as LanneliaCommentItem;
            if (commentItem != null)
                OnCommanding(CommandType.OnExpandedCommentItem, commentItem);
        }
        /// <summary>
        /// Runs only while the lock is clear. It sets the lock for the whole run, so events raised
        /// while the actors react, such as a selection change they cause, are ignored instead of
        /// starting nested commands. It then clears the lock, which matches the clear state on
        /// entry. Nothing runs without a CommandRef or an item.
        /// </summary>
        public void OnCommanding(CommandType commandType, LanneliaCommentItem commentItem)
        {
            if (GetImpl().IsEventLock == false)
            {
                GetImpl().IsEventLock = true;
                if (this.CommandRef != null && commentItem != null)
                {
                    // The constructor is given Select, but the next line replaces it with the
                    // actual commandType.
                    RunEventArgs args = new RunEventArgs(this.Engine, this, CommandType.Select, null);
                    args.CommandType = commandType;
                    // Payload by command: MouseEnter, OnRemoveCommentItem, OnCollapsedCommentItem
                    // and OnExpandedCommentItem carry only the index pair. DoneEditCommentText
                    // adds the comment text after the index, and DoneAddChildComment adds the
                    // reply text. Select and MouseLeave carry nothing extra.
                    if (commandType == CommandType.MouseEnter)
                    {
                        args.AddedDatas.Add(commentItem.GetCommentIndex());
                    }
                    else if (commandType == CommandType.DoneEditCommentText)
                    {
                        args.AddedDatas.Add(commentItem.GetCommentIndex());
                        args.AddedDatas.Add(commentItem.GetCommentText());
                    }
                    else if (commandType == CommandType.DoneAddChildComment)
                    {
                        args.AddedDatas.Add(commentItem.GetCommentIndex());
                        args.AddedDatas.Add(commentItem.GetReplyText());
                    }
                    else if (commandType == CommandType.OnRemoveCommentItem)
                    {
                        args.AddedDatas.Add(commentItem.GetCommentIndex());
                    }
                    else if (commandType == CommandType.OnCollapsedCommentItem)
                    {
                        args.AddedDatas.Add(commentItem.GetCommentIndex());
                    }
                    else if (commandType == CommandType.OnExpandedCommentItem)
                    {
                        args.AddedDatas.Add(commentItem.GetCommentIndex());
                    }

                    // The container type is set on the actor manager before Run, so the run is
                    // tagged with the kind of container the command came from.
                    Engine.ActorManager.SetRunningSourceType(ContainerType);
                    Engine.ActorManager.Run(args, null);
                }
                GetImpl().IsEventLock = false;
            }
        }
    }
}
