/*
 * Fills the object-selection tree with one checkable item per shape in the marker's shape list,
 * and reports for a toggle whether any listed shape is visible. SelectObjectListUpdater clears and
 * rebuilds the tree on each update. Each item's caption comes from a group label or a localized
 * shape type name plus the shape id. Its check follows the hidden flag, and it is enabled only
 * when the shape is unlocked and the document is editable. It then selects the item whose id
 * matches the selected shape, and sets the tree's own check while events are locked.
 * ToggleSelectionShapeUpdater scans the same list and returns true at the first shape not marked
 * hidden.
 */
using System.Collections.Generic;
using System.Text;

using HwordAppModule;

using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

namespace Hword.Updater.Shape
{
    /// <summary>
    /// 选择对象窗口列表更新程序类。
    /// </summary>
    class SelectObjectListUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            ObjectTreeView treeView = widget as ObjectTreeView;

            if (treeView == null)

                return;

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;

            if (frame == null)

                return;

            // A tree with its event lock set is left untouched, so its current items and selection
            // stay as they are.
            if (treeView.IsEventLock)

                return;

            treeView.RemoveAllItem();
            treeView.SelectedItems.Clear();

            HwordUIHelper helper = frame.FrameProxy.GetUIHelper();
            HwordMarkerProxy markerProxy = frame.Marker;

            int idxSeleted = markerProxy.GetSeletedShapeId();

            // 文档视图模式下树视图置灰
            bool readOnly = frame.Document.GetReadOnlyMode();
            // Editing counts as allowed only when the DRM authority mask contains every bit of
            // hpfeEdit; without them the tree is treated as read-only.
            bool canEdit =
                (frame.Document.GetDRMAuthority() & (long)TalretecPrivilegeFormattingExistence.hpfeEdit) ==
                (long)TalretecPrivilegeFormattingExistence.hpfeEdit;

            if (!canEdit)

                readOnly = true;

            List<ObjectTreeViewItem> selected = new List<ObjectTreeViewItem>();

            bool bSelected = false;

            TalretecParameterSetModule.TalretecParameterSet talretecParameterSet = markerProxy.GetShapeList();
            if(talretecParameterSet == null)
            {
                return;
            }

            if (talretecParameterSet.ItemExist((int)HwordShapeListItem.ITEM_SHAPE_LIST)) //SHAPELIST
            {
                TalretecParameterSetModule.TalretecParameterArray paramArray = talretecParameterSet.GetItemArray((int)HwordShapeListItem.ITEM_SHAPE_LIST);
                string shapeName = "";
                int type = 0;
                int shapeId = 0;
                // The tree's check starts as true once a shape list exists, and any
                // visible-unchecked, enabled item clears it below; with no list item it stays
                // false.
                bSelected = true;

                // These flags, like type and shapeId, are declared outside the loop, so an entry
                // lacking a key keeps the previous entry's value.
                bool isLock = false;
                bool isHidden = false;
                bool isLocked = false;
                bool isGroup = false;
                for (int i = 0; i < paramArray.GetCount(); i++)
                {
                    TalretecParameterSetModule.TalretecParameterSet item = paramArray.GetItemSet(i);

                    if ((item.ItemExist((int)HwordShapeListItem.ITEM_GROUP_TYPE)))
                    {
                        isGroup = item.GetInt((int)HwordShapeListItem.ITEM_GROUP_TYPE) == 1;
                    }
                    if (item.ItemExist((int)HwordShapeListItem.ITEM_TYPE))
                    {
                        type = item.GetInt((int)HwordShapeListItem.ITEM_TYPE);
                    }
                    // Groups get one shared localized label; other shapes map their type to a
                    // resource key through the helper, and that key is then localized.
                    if (isGroup)
                    {
                        shapeName = HwordApp.StringManager.GetString("IDS_ObjectGroup", false);
                    }
                    else
                    {
                        shapeName = helper.GetShapeName(type);
                        if (!string.IsNullOrEmpty(shapeName))
                        {
                            shapeName = HwordApp.StringManager.GetString(shapeName, false);
                        }
                    }

                    if (item.ItemExist((int)HwordShapeListItem.ITEM_ID))
                    {
                        shapeId = item.GetInt((int)HwordShapeListItem.ITEM_ID);
                        // The id is appended only to a non-empty name, giving a caption such as
                        // name followed by " 5"; an empty name stays empty.
                        if (!string.IsNullOrEmpty(shapeName))
                        {
                            shapeName = shapeName + " " + shapeId.ToString();
                        }
                    }
                    if (item.ItemExist((int)HwordShapeListItem.ITEM_IS_LOCK))
                    {
                        isLock = (item.GetInt((int)HwordShapeListItem.ITEM_IS_LOCK) == 1);
                    }
                    if (item.ItemExist((int)HwordShapeListItem.ITEM_IS_HIDE))
                    {
                        isHidden = (item.GetInt((int)HwordShapeListItem.ITEM_IS_HIDE) == 1);
                    }
                    if (item.ItemExist((int)HwordShapeListItem.ITEM_IS_LOCKED))
                    {
                        isLocked = (item.GetInt((int)HwordShapeListItem.ITEM_IS_LOCKED) == 1);
                    }

                    ObjectTreeViewItem stItem = ObjectTreeViewItem.Create(widget.Engine);

                    stItem.Style = TreeViewItemStyle.Checkable;

                    stItem.Caption = shapeName;

                    stItem.IsChecked = !isHidden;

                    stItem.Editable = false;

                    stItem.IsExpanded = true;

                    stItem.Tag = shapeId;

                    // An item is disabled if either lock flag is 1; the second check can only
                    // disable, never re-enable.
                    stItem.IsEnabled = !isLock;
                    if (isLocked)
                    {
                        stItem.IsEnabled = !isLocked;
                    }

                    // Read-only mode, whether from the document or from a missing edit right,
                    // disables every item.
                    if (readOnly)
                    {
                        stItem.IsEnabled = false;
                    }

                    // Every item whose id equals the selected shape id is collected and applied as
                    // the tree selection after the loop.
                    if (shapeId == idxSeleted)

                        selected.Add(stItem);

                    // One hidden shape that is still enabled is enough to make the tree's own
                    // check false; disabled hidden items do not affect it.
                    if (stItem.IsChecked == false && stItem.IsEnabled)

                        bSelected = false;

                    treeView.AddItem(stItem);
                }

                // 设置当前为选中项
                if (selected.Count > 0)

                    treeView.SelectedItems = selected;
            }


            // 屏蔽事件处理
            treeView.IsEventLock = true;

            // The tree's check is true only when no enabled item is unchecked, e.g. three visible
            // shapes give true and one enabled hidden shape gives false.
            treeView.IsChecked = bSelected;

            treeView.IsEventLock = false;
            talretecParameterSet.Dispose();
            talretecParameterSet = null;
        }
    }


    /// <summary>
    /// Checked state for a toggle: true when at least one listed shape is not marked hidden.
    /// </summary>
    class ToggleSelectionShapeUpdater : HwordCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;

            if (frame == null)

                return false;

            bool IsMySelected = false;

            HwordMarkerProxy markerProxy = frame.Marker;

            TalretecParameterSetModule.TalretecParameterSet talretecParameterSet = markerProxy.GetShapeList();

            if (talretecParameterSet.ItemExist((int)HwordShapeListItem.ITEM_SHAPE_LIST)) //SHAPELIST
            {
                TalretecParameterSetModule.TalretecParameterArray paramArray = talretecParameterSet.GetItemArray((int)HwordShapeListItem.ITEM_SHAPE_LIST);

                for (int i = 0; i < paramArray.GetCount(); i++)
                {
                    TalretecParameterSetModule.TalretecParameterSet item = paramArray.GetItemSet(i);

                    if (item.ItemExist((int)HwordShapeListItem.ITEM_IS_HIDE))
                    {
                        // A hide value of 1 gives false and any other value gives true. An entry
                        // without the key keeps the last value, which can only be false here
                        // because a true value returns at once.
                        IsMySelected = (item.GetInt((int)HwordShapeListItem.ITEM_IS_HIDE) == 1) ? false : true;
                    }

                    if (IsMySelected)
                    {
                        return true;
                    }
                }
            }

            // An empty or absent list gives false; e.g. hidden, hidden, visible returns true at
            // the third entry.
            return IsMySelected;
         }
    }
}
