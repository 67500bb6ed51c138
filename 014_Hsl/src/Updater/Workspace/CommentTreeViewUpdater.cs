/*
 * Mirrors the current page's comments into a comment tree widget. OnUpdate acts only in normal and
 * outline layouts. It uses the update flag, and when needed a comparison of node counts between
 * the comment data and the tree items, to decide whether to rebuild the tree. It then syncs hover,
 * selection and read-only state. Every change to the tree's items or selection is made with the
 * tree's IsEventLock set, which also makes OnUpdate itself return early, and the lock is released
 * or restored afterwards. Any other layout gets an empty, disabled tree.
 */
using Talretec.Controls.Widgets;
using Hsl.Controls.Widget;
using Hsl.Layout;
using HslAppModule;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using HslCommentTreeView = Lannelia.Controls.Widget.LanneliaCommentTreeView;
using HslCommentItem = Lannelia.Controls.Widget.LanneliaCommentItem;

namespace Hsl.Updater.Workspace
{
    class CommentTreeViewUpdater : HslUpdater
    {
        /// <summary>
        /// Reports true to the base class's IsDisableUpdate query on every call.
        /// </summary>
        protected override bool IsDisableUpdate()
        {
            return true;
        }

        /// <summary>
        /// Counts a data node plus all of its descendants; a node with a null child list counts as
        /// 1. Example: a comment with two replies, one of which has a reply, gives 1 + 1 + (1 + 1)
        /// = 4.
        /// </summary>
        int GetCountCommentItemData(HslCommentItemData commentItemData)
        {
            if(commentItemData.m_Child == null)
            {
                return 1;
            }

            int count = 1;
            foreach(HslCommentItemData childData in commentItemData.m_Child)
            {
                count += GetCountCommentItemData(childData);
            }
            return count;
        }

        /// <summary>
        /// Counts a tree item and its descendant comment items in the same way. Children that are
        /// not HslCommentItem add nothing, so the two totals stay comparable.
        /// </summary>
        int GetCountCommentItem(HslCommentItem commentItem)
        {
            int count = 1;
            foreach(object item  in commentItem.Items)
            {
                HslCommentItem childCommentItem = item as HslCommentItem;
                if(childCommentItem != null)
                {
                    count += GetCountCommentItem(childCommentItem);
                }
            }

            return count;
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            HslCommentTreeView tree = widget as HslCommentTreeView;

            if (tree == null)
            {
                return;
            }

            HslFrame current = HslApp.Instance.Current;

            if (current == null)
            {
                return;
            }

            HslWorkspaceManager workspaceManager = current.FrameProxy.GetWorkspaceManager();

            if (workspaceManager == null)
            {
                return;
            }

            // 이벤트를 무시하길 원한다면 .. 갱신을 중단
            if (tree.IsEventLock == true)
            {
                return;
            }

            int LayoutType = current.LayoutManager.GetActiveLayoutType();

            switch (LayoutType)
            {
                // Normal and outline share the rebuild path; any other layout falls through to the
                // clearing code after the switch.
                case HslLayoutManager.LAYOUT_NORMAL:
                case HslLayoutManager.LAYOUT_OUTLINE:
                    {
                        HslWSCommentBase WSCommentBase = new HslWSCommentBase(workspaceManager.GetCommentBase());
                        if (WSCommentBase == null)
                        {
                            return;
                        }

                        // Top-level comment data for the current page; each entry may carry
                        // replies in m_Child.
                        List<HslCommentItemData> commentItemData = WSCommentBase.GetPageCommentItems();

                        bool reload = false;

                        // Flag 0x20 always forces a full reload. Flag 0x800 reloads only when the
                        // tree asks for it or its contents no longer match the data. With neither
                        // bit set, the items are left as they are and only hover, selection and
                        // read-only state are refreshed.
                        if ((flag & (0x20)/*WSUF_CHANGE_2005*/) != 0)
                        {
                            reload = true;
                        }
                        else if((flag & (0x800)/*WSUF_CHANGE_2006*/) != 0)
                        {
                            // 댓글 탭을 처음 킨 상태에서 댓글을 수정하면
                            // 트리를 전체 리로드해야한다
                            reload = tree.NeedReload;
                            // The count comparison catches added or removed comments. The two
                            // enabled-state checks catch matching counts with a stale enabled
                            // flag. Example: 0 comments in both the data and the UI while the tree
                            // is still enabled forces a reload that disables it.
                            if (!reload)
                            {
                                // 현재 UI 상태를 확인하여 동일한지 비교해준다 - 너무 심각하지만..
                                int itemCount = 0, uiItemCount = 0;
                                {
                                    foreach (HslCommentItemData childData in commentItemData)
                                    {
                                        itemCount += GetCountCommentItemData(childData);
                                    }

                                    foreach (object childItem in tree.GetImpl().Items)
                                    {
                                        HslCommentItem childCommentItem = childItem as HslCommentItem;
                                        if (childCommentItem != null)
                                        {
                                            uiItemCount += GetCountCommentItem(childCommentItem);
                                        }
                                    }

                                    if(itemCount != uiItemCount)
                                    {
                                        // 댓글 추가, 제거
                                        reload = true;
                                    }
                                    else if((itemCount == 0) && (uiItemCount == 0) && tree.GetImpl().IsEnabled)
                                    {
                                        // 댓글 탭에 슬라이드 표시를 위해 텍스트 입력후
                                        // 다른 슬라이드를 선택하고 댓글 적용을 누르면 댓글 수찾기를 하지 않음
                                        // Disenable -> Enable 상태가 반전되지 않아서
                                        // 강제로 수행되도록 함. Set->SlideNote
                                        reload = true;
                                    }
                                    else if((itemCount > 0) && (uiItemCount > 0) && tree.GetImpl().IsEnabled == false) 
                                    {
                                        // 개별 트리아이템은 전부 Disable인데
                                        // 현재 아이템 갯수가 0보다 크다.
                                        reload = true;
                                    }

                                }
                            }
                        }

                        // The rebuild clears all items under the event lock, so clearing does not
                        // re-enter this updater.
                        if (reload == true)
                        {
                            // 이벤트를 잠그고 모두 리로드 해줍시다 - .ㅗ _ㅗ
                            tree.IsEventLock = true;

                            // 모두 리로드 해줍시다.
                            tree.GetImpl().Items.Clear();

                            // When the current page has no comments, the tree stays empty and
                            // disabled and the result of IsExistCommentDocument is discarded. The
                            // lock is released before the early return so later updates are not
                            // blocked. This return also skips the hover, selection and read-only
                            // steps below.
                            if (!WSCommentBase.IsExistCommentCurrentPage())
                            {
                                // 하위 댓글이 없을 경우 웤스페이스 꺼주도록 합시다 - .ㅗ _ㅗ
                                WSCommentBase.IsExistCommentDocument();

                                tree.GetImpl().IsEnabled = false;

                                // 이벤트 락 해제
                                tree.IsEventLock = false;
                                return;
                            }

                            // 하위 댓글이 있다면 컨트롤을 사용합시다 - .ㅗ _ㅗ
                            tree.GetImpl().IsEnabled = true;

                            // 모든 댓글을 추가해줍니다 - . _.
                            foreach (HslCommentItemData item in commentItemData)
                            {
                                // Only top-level comments and their direct replies become tree
                                // items; the replies' own m_Child lists are not read here.
                                HslCommentItem child = new HslCommentItem((int)item.m_AuthorIdx, (int)item.m_CommentIdx, item.m_Author, item.m_AuthorInitial, (Color)item.m_CommentColor, item.m_Text, (System.DateTime)item.m_DateTime);
                                
                                // The replies' expansion flags are collected in order so they can
                                // be applied once the parent is in the tree.
                                List<bool> childExpand = new List<bool>();
                                
                                if (item.m_Child != null)
                                {
                                    foreach (HslCommentItemData childData in item.m_Child)
                                    {
                                        HslCommentItem childItem = new HslCommentItem((int)childData.m_AuthorIdx, (int)childData.m_CommentIdx, childData.m_Author, childData.m_AuthorInitial, (Color)childData.m_CommentColor, childData.m_Text, (System.DateTime)childData.m_DateTime);
                                        child.Items.Add(childItem);

                                        childExpand.Add(childData.m_IsExpanded);
                                    }

                                }

                                // The parent's IsExpanded is set after AddItem. Reply expansion is
                                // applied only when the flag list holds exactly one entry per
                                // reply item, matched by index.
                                tree.AddItem(child);
                                child.IsExpanded = item.m_IsExpanded;

                                if (childExpand.Count == child.Items.Count)
                                {
                                    for (int i = 0; i < child.Items.Count; ++i)
                                    {
                                        if (child.Items[i] is HslCommentItem)
                                        {
                                            HslCommentItem commentChildItem = child.Items[i] as HslCommentItem;
                                            (commentChildItem as System.Windows.Controls.TreeViewItem).IsExpanded = childExpand[i];
                                        }
                                    }
                                }

                            }

                            // Clears the tree's pending-reload request, so the next 0x800 update
                            // goes back to comparing counts.
                            tree.SetReloadFlag(false);

                            // selected 갱신이 안됨..? - . ㅗ
                            tree.GetImpl().UpdateLayout();

                            // 이벤트 락 해제
                            tree.IsEventLock = false;
                        }

                        // Hover and selection are synced on every enabled update, not only after a
                        // rebuild. The lock's prior value is saved and put back afterwards instead
                        // of simply cleared.
                        if (tree.GetImpl().IsEnabled == true)
                        {
                            bool isLockUpdateEvent = tree.IsEventLock;
                            // 이벤트 잠시 잠궈줍시다 __/ ||
                            tree.IsEventLock = true;

                            // 마우스가 올라간 항목 갱신
                            tree.HoverCommentIndex(WSCommentBase.GetHoverCommentIndex());

                            // 선택된 항목 갱신
                            // UI 상으로는 하나만 볼 수 있지만
                            // 전체 영역으로 보면 많은 설정이 될 수 있고 그것을 모두 잠궈주려면 크기도 커지겠죠
                            tree.SelectionCommentIndex(WSCommentBase.GetSelectedCommentIndex());

                            // 원상 복귀
                            tree.IsEventLock = isLockUpdateEvent;
                        }

                        bool isReadOnly = false;
 
                        // The tree is read-only when the DRM manager rejects the EditCommentWSItem
                        // action for the current frame window's handle. This check runs whether or
                        // not the tree was rebuilt.
                        if (HslDRMManagerProxy.GetInstance().CheckActionEnable("EditCommentWSItem", HslApp.Instance.Current.FrameWindow.GetWindowHandle(true)) == false)
                        {
                            isReadOnly = true;
                        }

                        tree.GetImpl().SetItemReadOnly(isReadOnly);

                        return;
                    }
                default:
                    break;
            }
            // Reached for every layout other than normal and outline: the tree is emptied and
            // disabled under the lock, and its reload flag is cleared.
            tree.IsEventLock = true;

            // 모두 리로드 해줍시다.
            tree.GetImpl().Items.Clear();

            tree.GetImpl().IsEnabled = false;

            // 이벤트 락 해제
            tree.IsEventLock = false;

            tree.SetReloadFlag(false);
        }
        protected override bool OnIsEnabled()
        {
            // Enabled only for a loaded current frame whose active layout is LAYOUT_NORMAL.
            // Outline is handled in OnUpdate but returns false here.
            if (!base.OnIsEnabled())
            {
                return false;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            if (frame.IsLoaded == false)
            {
                return false;
            }

            if (frame.LayoutManager == null)
            {
                return false;
            }

            if (frame.LayoutManager.GetActiveLayoutType() == HslLayoutManager.LAYOUT_NORMAL)
            {
                return true;
            }

            return false;
        }
    }
}
