/*
 * Mirrors the current slide's shapes into an object tree view and reports where the list commands
 * apply. SelectObjectListUpdater.OnUpdate fetches the shape id data and reverses it for display.
 * It then resizes the root items to match and fills each item's caption, check, lock and tag,
 * recursing into groups through UpdateChildItem. A WSUF_SELECT update skips all of this and only
 * maps selected flags onto the visible items, using a depth-first flattening from
 * ExpandShapeIdDatas. Children take restrictions from their parent: an unchecked or locked parent
 * disables its children, and a locked parent locks them. ToggleSelectionShapeUpdater reports
 * checked while not every shape is hidden.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Hsl.Layout;
using HslAppModule;
using System;
using System.Collections.Generic;

namespace Hsl.Updater.Workspace
{
    class SelectObjectListUpdater : HslUpdater
    {
        /// <summary>
        /// Brings parentItem's children in line with parentsData.child. It returns true when a
        /// selection was applied somewhere beneath, and on any mismatch it empties the children and
        /// returns false. parentsData.child is reversed in place, so the caller's data changes.
        /// </summary>
        bool UpdateChildItem(ObjectTreeView tree, HslWSSelectObjectBase WSSelectObjectBase, Engine engine, ObjectTreeViewItem parentItem, HslShapeIdData parentsData)
        {
            // A null or empty child list means a leaf, so any stale child items are removed.
            if (parentsData.child == null)
            {
                parentItem.RemoveAllChildItem();
                return false;
            }

            if (parentsData.child.Count < 1)
            {
                parentItem.RemoveAllChildItem();
                return false;
            }

            // Child lists are reversed here, before their items are filled, for the same display
            // order as the root list.
            parentsData.child.Reverse();

            // 선택된 아이템이 생겨서 트리를 갱신할 필요가 있는지
            List<ObjectTreeViewItem> updateSelectedItems = new List<ObjectTreeViewItem>();
            bool needUpdateTree = false;

            int itemsCount = 0;
            if (parentItem.Children != null)
            {
                itemsCount = parentItem.Children.Count;
            }

            if (parentsData.child.Count != itemsCount)
            {
                // Adds blank items or removes items from the end until the counts match. Example:
                // 5 data entries and 3 items add 2; 2 entries and 3 items remove the last one.
                int nDiff = parentsData.child.Count - itemsCount;
                bool bIsAdd = nDiff > 0;

                // nDiff가 음수일 경우 .이런건 없겠지만 .
                if (nDiff < 0)
                {
                    nDiff *= -1;
                }

                for (int i = 0; i < nDiff ; ++i)
                {
                    if(bIsAdd)
                        parentItem.AddItem(ObjectTreeViewItem.Create(engine));
                    else
                        parentItem.RemoveItem(parentItem.Children.Count - 1);
                }
            }

            // 그래도 갯수가 맞지 않다면 .
            // @exception
            if (parentsData.child.Count != parentItem.Children.Count)
            {
                // If resizing could not reach the data count, the group falls back to having no
                // children.
                parentItem.RemoveAllChildItem();
                return false;
            }

            // 형변환 체크
            // @exception
            ObjectTreeViewItem childItem = (parentItem.GetChildItem()) as ObjectTreeViewItem;

            // Data and items are walked in parallel by index. The loop stops at the last item, so
            // data beyond it is not visited.
            int nIndex = 0;
            foreach (HslShapeIdData item in parentsData.child)
            {
                if (childItem == null)
                {
                    parentItem.RemoveAllChildItem();
                    return false;
                }

                // 모든 정보를 갱신
                string strCaption = "";
                bool isCheck = false;
                bool isLock = false;

                // An item whose shape data is not found keeps its previous caption, check and lock
                // state and is not recursed into, but the index still advances.
                if (WSSelectObjectBase.GetShapeDataByID(item.shapeID, item.IsInk, ref strCaption, ref isCheck, ref isLock))
                {
                    childItem.Style = TreeViewItemStyle.Object;

                    // 캡션 변경
                    childItem.Caption = strCaption;

                    // 체크 업데이트
                    // 부모가 체크가 안되어있으면 자식도 체크가 불가능 하도록 만든다.
                    childItem.IsChecked = (parentItem.IsChecked == true && isCheck == false);

                    // 수정 가능
                    childItem.Editable = true;

                    // 서브 아이템이 있으므로 확장.
                    childItem.IsExpanded = true;

                    if (parentItem.IsLocked == true)
                    {
                        // 그룹 잠금시 그룹원도 잠금표시..
                        // 부모가 선택되어 있으면 자식 선택도 불가능 하도록 만든다.
                        // 자식 잠금은 부모의 영향을 받기땜에 다른 컬러로 보여지지 않는다.
                        childItem.IsLocked = true;
                    }
                    else
                    {
                        // 그룹잠금시 상태바 변경필요 됨.
                        // 부모의 영향을 받지 않는 잠금 값을 넘긴다.
                        childItem.IsLocked = isLock;
                    }
                    // Tag holds the HslShapeIdData this item was filled from.
                    childItem.Tag = item;

                    // The child is enabled only when the parent is checked and not locked; a null
                    // parent IsChecked leaves it enabled. Example: a checked but locked parent
                    // gives false.
                    bool isEnabled = true;
                    if (parentItem.IsChecked != null)
                    {
                        isEnabled = parentItem.IsChecked.Value;

                        //부모가 잠김일 경우 체크 가능
                        if (isEnabled && parentItem.IsLocked != null)
                        {
                            if (parentItem.IsLocked == true)
                            {
                                isEnabled = false;
                            }
                        }
                    }
                    childItem.IsEnabled = isEnabled;

                    if (item.IsSelected)
                        updateSelectedItems.Add(childItem);

                    // 아이템을 갱신
                    needUpdateTree = UpdateChildItem(tree, WSSelectObjectBase, engine, childItem, item);
                }


                // 나는 마지막 아이템일까
                if(parentItem.IsLastItem(childItem))
                {
                    break;
                }
                // 다음 아이템 획득
                childItem = (parentItem.GetAt(++nIndex)) as ObjectTreeViewItem;
            }

            // 선택된 항목을 갱신해줍시다 __!
            if (updateSelectedItems.Count > 0)
            {
                // needUpdateTree가 true라는 말은 아래쪽 어딘가에 선택된 항목이 있다는 말이다.
                // 근데 아래에서 OnUpdate 함수를 호출하니까 이러면 OnUpdate 함수 호출하고 이벤트 중복.
                // 사실 OnUpdate에서 처리해도 상관은 없는데 OnUpdate를 안해서 로직도 안타고..
                // SelectedItems 설정할 때 변경됬다는 이벤트 발생시키니까 원하는 부분에서 OnUpdate 들어갈거..
                if (!needUpdateTree)
                {
                    // Selection is assigned here only when nothing deeper assigned it. Returning
                    // true tells the callers above not to assign it again.
                    tree.SelectedItems = updateSelectedItems;
                    return true;
                }

            }

            return needUpdateTree;
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            ObjectTreeView tree = widget as ObjectTreeView;

            if (tree == null)
            {
                return;
            }

            // HasLock is set before any early return, so it is set even when no frame is open.
            tree.HasLock = true;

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

            HslWSSelectObjectBase WSSelectObjectBase = new HslWSSelectObjectBase(workspaceManager.GetSelectObjectBase());
            if(WSSelectObjectBase == null)
            {
                return;
            }

            // 오브잭트 리스트를 업데이트

            List<ObjectTreeViewItem> updateSelectedItems = new List<ObjectTreeViewItem>();
            if (updateSelectedItems == null)
            {
                return;
            }
            
            // 이벤트를 무시하길 원한다면 .. 갱신을 중단
            if (widget.IsEventLock == true)
            {
                return;
            }

            List<HslShapeIdData> treeDatas = WSSelectObjectBase.GetAllShapeId();
            // Root data is reversed for display, matching the reversal applied to child lists.
            treeDatas.Reverse();

            bool needUpdateTree = false;

            // A selection-only update leaves the items untouched and matches visible items to data
            // by position in depth-first order.
            if (flag == (int)WSUF.WSUF_SELECT)
            {
                tree.SelectedItems.Clear();

                List<HslShapeIdData> tempDatas = new List<HslShapeIdData>();
                // ExpandShapeIdDatas also reverses each child list in place, giving the same order
                // the full update shows.
                ExpandShapeIdDatas(tempDatas, treeDatas);

                int viewItemIdx = 0;
                TreeViewItem temp = tree.GetRootItem();

                // Pairs the nth item from GetNextItem with the nth flattened entry and stops when
                // either runs out. Example: a root group G with children x and y flattens to G, y,
                // x, so the third item visited takes x's IsSelected.
                while(temp != null)
                {
                    if(tempDatas.Count <= viewItemIdx)
                        break;

                    // 형변환 체크
                    ObjectTreeViewItem viewItem = (temp) as ObjectTreeViewItem;

                    if (viewItem != null)
                    {
                        if (tempDatas[viewItemIdx].IsSelected)
                            updateSelectedItems.Add(viewItem);
                    }
                    temp = tree.GetNextItem(temp);
                    viewItemIdx++;
                }


                tree.SelectedItems = updateSelectedItems;

                return;
            }
            // Full update: selection is cleared here and rebuilt from the IsSelected flags below.
            tree.SelectedItems.Clear();

            // A slide with no shapes empties the tree.
            if (treeDatas.Count == 0)
            {
                tree.RemoveAllItem();
                return;
            }
            
            // Header state: checked only if no root shape reports isCheck, and locked if any root
            // shape is locked. An isCheck of true shows an item as unchecked.
            bool isCheckedTop = true;
            bool isLockedTop = false;

            // 트리의 왼쪽 문자열의 길이가 길지 않다면 트리 갯수는 바뀔일이 없다.
            if (treeDatas.Count != tree.ItemsCount)
            {
                // Root items are added at the end, or removed from the front through GetRootItem,
                // until the count matches the data.
                int nDiff = treeDatas.Count - tree.ItemsCount;
                bool bIsAdd = nDiff > 0;

                // nDiff가 음수일 경우 .이런건 없겠지만 .
                if (nDiff < 0)
                {
                    nDiff *= -1;
                }

                // 슬라이드 아이템도 마찬가지임
                for (int i = 0; i < nDiff; ++i)
                {
                    if (bIsAdd)
                        tree.AddItem(ObjectTreeViewItem.Create(widget.Engine));
                    else
                        tree.RemoveItem(tree.GetRootItem());
                }

            }

            if (treeDatas.Count != tree.ItemsCount)
            {
                // If the counts still differ, the whole tree is emptied.
                tree.RemoveAllItem();
                return;
            }
            // 형변환 체크
            // @exception
            ObjectTreeViewItem item = (tree.GetRootItem()) as ObjectTreeViewItem;
            
            int nIndex = 0;
            // Root items are visited through tree.Children by index, in step with the reversed
            // data.
            foreach (HslShapeIdData child in treeDatas)
            {
                if (item == null)
                {
                    tree.RemoveAllItem();
                    return;
                }

                // 모든 정보를 갱신
                string strCaption = string.Empty;
                bool isCheck = false;
                bool isLock = false;

                if (WSSelectObjectBase.GetShapeDataByID(child.shapeID, child.IsInk, ref strCaption, ref isCheck, ref isLock))
                {
                    item.Style = TreeViewItemStyle.Object;

                    // 캡션 변경
                    item.Caption = strCaption;

                    // 체크 업데이트
                    item.IsChecked = !isCheck;

                    // 수정 가능
                    item.Editable = true;

                    // 아이템 확장
                    item.IsExpanded = true;
                    item.IsLocked = isLock;
                    item.Tag = child;

                    if ( child.IsSelected )
                        updateSelectedItems.Add(item);

                    // Each root overwrites needUpdateTree, so after the loop it holds the result
                    // of the last root whose data was found.
                    needUpdateTree = UpdateChildItem(tree, WSSelectObjectBase, widget.Engine, item, child);

                    if(isCheck)
                        isCheckedTop = false;

                    if (isLock)
                        isLockedTop = true;
                }

                if(tree.IsLastItem(item))
                {
                    break;
                }

                item = (tree.Children[++nIndex]) as ObjectTreeViewItem;
            }

            // Header check and lock are written with IsEventLock set, which makes a re-entrant
            // OnUpdate return early.
            widget.IsEventLock = true;
            tree.IsChecked = isCheckedTop;
            tree.IsLocked = isLockedTop;
            widget.IsEventLock = false;

            // 선택된 항목을 갱신해줍시다 __!
            if (updateSelectedItems.Count > 0)
            {
                // needUpdateTree가 true라는 말은 아래쪽 어딘가에 선택된 항목이 있다는 말이다.
                // 근데 아래에서 OnUpdate 함수를 호출하니까 이러면 OnUpdate 함수 호출하고 이벤트 중복.
                // 사실 OnUpdate에서 처리해도 상관은 없는데 OnUpdate를 안해서 로직도 안타고..
                // SelectedItems 설정할 때 변경됬다는 이벤트 발생시키니까 원하는 부분에서 OnUpdate 들어갈거..
                if(!needUpdateTree)
                {
                    tree.SelectedItems = updateSelectedItems;
                } 
                
            }

            return;
        }
        protected override bool OnIsEnabled()
        {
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

            // Enabled for normal, note, master, handout master, note master and outline layouts;
            // LAYOUT_HANDOUT and any other layout return false.
            int nActiveLayout = frame.LayoutManager.GetActiveLayoutType();

            switch (nActiveLayout)
            {
                case HslLayoutManager.LAYOUT_NORMAL:
                case HslLayoutManager.LAYOUT_NOTE:
                case HslLayoutManager.LAYOUT_MASTER:
                case HslLayoutManager.LAYOUT_HANDOUT_MASTER:
                case HslLayoutManager.LAYOUT_NOTE_MASTER:
                case HslLayoutManager.LAYOUT_OUTLINE:
                    {
                        return true;
                    }
                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// Appends the items in depth-first pre-order, each item before its children. Each child
        /// list is reversed in place, so a second call on the same data flips the child order back.
        /// </summary>
        void ExpandShapeIdDatas(List<HslShapeIdData> expandItems, List<HslShapeIdData> items)
        {
            foreach(HslShapeIdData item in items)
            {
                expandItems.Add(item);
                if (item.child != null)
                {
                    item.child.Reverse();
                    ExpandShapeIdDatas(expandItems, item.child);
                }
            }
        }

    }

    class ToggleSelectionShapeUpdater : HslCheckableUpdater
    {
        /// <summary>
        /// Checked while IsAllShapeHidden is false, meaning at least one shape is visible. It is
        /// false when there is no frame or workspace manager.
        /// </summary>
        protected override bool OnIsChecked()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }
            
            HslWorkspaceManager workspaceManager = frame.FrameProxy.GetWorkspaceManager();

            if (workspaceManager == null)
            {
                return false;
            }
            
            HslWSSelectObjectBase WSSelectObjectBase = new HslWSSelectObjectBase(workspaceManager.GetSelectObjectBase());

            return (!WSSelectObjectBase.IsAllShapeHidden());
        }
        protected override bool OnIsEnabled()
        {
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

            // Uses the same layout set as SelectObjectListUpdater.OnIsEnabled.
            int nActiveLayout = frame.LayoutManager.GetActiveLayoutType();

            switch (nActiveLayout)
            {
                case HslLayoutManager.LAYOUT_NORMAL:
                case HslLayoutManager.LAYOUT_NOTE:
                case HslLayoutManager.LAYOUT_MASTER:
                case HslLayoutManager.LAYOUT_HANDOUT_MASTER:
                case HslLayoutManager.LAYOUT_NOTE_MASTER:
                case HslLayoutManager.LAYOUT_OUTLINE:
                    {
                        return true;
                    }
                default:
                    break;
            }

            return false;
        }
    }
}
