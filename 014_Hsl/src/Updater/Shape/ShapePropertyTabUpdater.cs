/*
 * Shows, hides and selects the pages of a property Tab to match the current shape selection and
 * chart form. OnUpdate stores the Tab in propertyTab, which every helper here reads, so the
 * helpers work only after that assignment. It derives one object type code and one chart form,
 * then runs the page setters in a fixed order: description, effect, text, picture, size, chart,
 * diagram. The order matters because earlier setters change visibility and SelectedIndex, and
 * later ones read those values. The diagram step runs last, can rebuild a TreeView from a
 * parameter set and may move the selection again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Hsl.Define;
using HslAppModule;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using Visibility = Talretec.Foundation.Interface.AttrType.Visibility;
namespace Hsl.Updater.Shape
{
    class ShapePropertyTabUpdater : HslUpdater
    {
        /// <summary>
        /// propertyTab is overwritten before any check, so a non-Tab widget leaves it null. No page
        /// is touched when the widget is not a Tab or when there is no frame or UI helper.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            propertyTab = widget as Tab;
            if (propertyTab == null)
            {
                return;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            var uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }

            // Object type code: 0 when nothing is selected (the block below is skipped), the first
            // object's type for a single selection, and -1 for a multiple selection, which the
            // text and picture setters handle through a group check.
            int firstSelectedObjectType = 0;
            int selectedShapeCount = frame.FrameProxy.GetSelectShapeCount();
            if ((selectedShapeCount == 1) || (selectedShapeCount > 1))
            {
                if (selectedShapeCount == 1)
                {
                    firstSelectedObjectType = frame.FrameProxy.GetObjectTypeAtFirst();
                }
                else
                {
                    firstSelectedObjectType = -1;
                }                
            }
            // Read once and shared by the text, size and chart setters, so they all work from the
            // same chart form.
            int selectedChartForm = uiHelper.GetSelectedChartForm();

            //描述
            SetDrawingPropertyTabVisibility(firstSelectedObjectType, uiHelper);
            //效果
            SetEffectTabVisibility(firstSelectedObjectType, uiHelper);
            //文本
            SetTextTabVisibility(firstSelectedObjectType, selectedChartForm, uiHelper);
            //图片
            SetPictureTabVisibility(firstSelectedObjectType, uiHelper);
            //大小
            SetSizeTabVisibility(firstSelectedObjectType, selectedChartForm);
            //图表
            SetChartPropertyVisibility(uiHelper, selectedChartForm);
            //图示
            SetDiagramTextVisibility(uiHelper, firstSelectedObjectType);
        }

        /// <summary>
        /// 描述
        /// </summary>
        /// <param name="selectedObjectType"></param>
        /// <param name="uiHelper"></param>
        private void SetDrawingPropertyTabVisibility(int selectedObjectType, HslUIHelper uiHelper)
        {
            // Page 0 is hidden for object types 9 and 19; every other type shows it and leaves the
            // selection as it is.
            bool isVisible = true;
            int selectedIndex = -1;
            switch (selectedObjectType)
            {
                case 9:
                    isVisible = false;
                    break;

                case 19:
                    isVisible = false;
                    // Type 19 keeps page 5 visible in SetSizeTabVisibility, and
                    // SetChartPropertyVisibility keeps a visible selection outside 6–13, so this
                    // selection lasts through the rest of OnUpdate.
                    selectedIndex = 5;
                    break;
            }
            propertyTab.Children[0].Visibility = (isVisible == true ? Visibility.Visible : Visibility.Hidden);
            if (selectedIndex != -1)
            {
                propertyTab.SelectedIndex = selectedIndex;
            }
        }

        /// <summary>
        /// 效果
        /// </summary>
        /// <param name="selectedObjectType"></param>
        /// <param name="uiHelper"></param>
        private void SetEffectTabVisibility(int selectedObjectType, HslUIHelper uiHelper)
        {
            // Page 1 is hidden only for types 9 and 19.
            bool isVisible = true;
            switch (selectedObjectType)
            {
                case 9:
                case 19:
                    isVisible = false;
                    break;
            }
            propertyTab.Children[1].Visibility = (isVisible == true ? Visibility.Visible : Visibility.Hidden);
        }

        /// <summary>
        /// 文本
        /// </summary>
        /// <param name="selectedObjectType"></param>
        /// <param name="selectedChartForm"></param>
        /// <param name="uiHelper"></param>
        private void SetTextTabVisibility(int selectedObjectType, int selectedChartForm, HslUIHelper uiHelper)
        {
            // Pages 2 and 3 share one visibility. They are hidden by default, so no selection
            // (type 0) hides them, while chart types 7 and 8 depend on IsChartTextEnabled.
            bool isVisible = false;
            switch (selectedObjectType)
            {
                case 2:
                case 3:
                case 6:
                case 11:
                case 21:
                    isVisible = true;
                    break;
                case 7:
                case 8:
                    isVisible = IsChartTextEnabled(selectedChartForm);
                    break;
            }

            // For a multiple selection (-1) or type 5, the switch result is replaced by asking the
            // helper whether any listed type is selected; type 5 has no case above, so this is its
            // only route to visible.
            if (selectedObjectType == -1 || selectedObjectType == 5)
            {
                int[] arr = {2, 21, 3, 11, 6, 7, 8};
                isVisible = CheckGroupObjectType(arr, uiHelper);
            }
            propertyTab.Children[2].Visibility = (isVisible == true ? Visibility.Visible : Visibility.Hidden);
            propertyTab.Children[3].Visibility = (isVisible == true ? Visibility.Visible : Visibility.Hidden);
        }

        /// <summary>
        /// 图片
        /// </summary>
        /// <param name="selectedObjectType"></param>
        /// <param name="uiHelper"></param>
        private void SetPictureTabVisibility(int selectedObjectType, HslUIHelper uiHelper)
        {
            // Same scheme as the text pages, but for page 4 and with type 4 added; types 7 and 8
            // appear in neither list, so a chart alone never shows this page.
            bool isVisible = false;
            switch (selectedObjectType)
            {
                case 2:
                case 3:
                case 4:
                case 6:
                case 11:
                case 21:
                    isVisible = true;
                    break;
            }
            if (selectedObjectType == -1 || selectedObjectType == 5)
            {
                int[] arr = {2, 21, 3, 11, 4, 6};
                isVisible = CheckGroupObjectType(arr, uiHelper);
            }
            propertyTab.Children[4].Visibility = (isVisible == true ? Visibility.Visible : Visibility.Hidden);
        }

        /// <summary>
        /// 大小
        /// </summary>
        /// <param name="selectedObjectType"></param>
        /// <param name="selectedChartForm"></param>
        private void SetSizeTabVisibility(int selectedObjectType, int selectedChartForm)
        {
            // 默认显示大小tab
            bool isVisible = true;
            // Only chart types consult IsChartSizeEnabled, and only type 9 is always hidden; every
            // other code, including 0 and -1, shows page 5.
            switch (selectedObjectType)
            {
                case 7:
                case 8:
                    isVisible = IsChartSizeEnabled(selectedChartForm);
                    break;
                case 9:
                    isVisible = false;
                    break;
            }
            propertyTab.Children[5].Visibility = (isVisible == true ? Visibility.Visible : Visibility.Hidden);
        }

        /// <summary>
        /// 图示
        /// </summary>
        /// <param name="uiHelper"></param>
        /// <param name="selectedObjectType"></param>
        private void SetDiagramTextVisibility(HslUIHelper uiHelper, int selectedObjectType)
        {
            // For type 9 the earlier setters have already hidden pages 0 to 5. Page 14 is then
            // forced visible and selected, and its tree is rebuilt on every update.
            Widget page = propertyTab.Children[14];
            if (selectedObjectType == 9)
            {
                if (page.Visibility != Visibility.Visible)
                {
                    page.Visibility = Visibility.Visible;
                }
                propertyTab.Select(14);
                UpdateDataModel(uiHelper, page);
            }
            else
            {
                page.Visibility = Visibility.Hidden;
                // If the hidden page was the selected one, the selection moves to the lowest-index
                // visible page; if no page is visible, SelectedIndex stays 14.
                if (propertyTab.SelectedIndex == 14)
                {
                    for (int i = 0; i < propertyTab.Count; ++i)
                    {
                        if (propertyTab.GetAt(i).Visibility == Visibility.Visible)
                        {
                            propertyTab.Select(i);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 更新图示组织结构
        /// </summary>
        /// <param name="uiHelper"></param>
        /// <param name="widget"></param>
        private void UpdateDataModel(HslUIHelper uiHelper, Widget widget)
        {
            if (uiHelper == null)
            {
                return;
            }

            TreeView treeView = widget.Find("IDC_DiagramTextTree", true) as TreeView;
            if (treeView == null)
            {
                return;
            }
            // The tree is emptied before the model is read, so a missing set, a missing array or a
            // zero count all end with an empty tree and an unchanged info label.
            treeView.RemoveAllItem();
            treeView.RemoveAllData();
            if (treeView.Children != null)
            {
                treeView.Children.Clear();
            }

            TalretecParameterSet set = uiHelper.GetDiagramModelSet();
            if (set == null)
            {
                return;
            }
            // Key 40962 of the outer set names the position whose node gets selected; key 40961
            // holds the item array.
            string activePos = null;
            if (set.ItemExist(40962))
            {
                activePos = set.GetString(40962);
            }

            if (!set.ItemExist(40961))
            {
                // Each early exit disposes the set it fetched; the end of the method disposes both
                // the array and the set.
                set.Dispose();
                set = null;
                return;
            }

            TalretecParameterArray array = set.GetItemArray(40961);
            if (array == null)
            {
                set.Dispose();
                set = null;
                return;
            }
            int count = array.GetCount();
            if (0 >= count)
            {
                set.Dispose();
                set = null;
                return;
            }

            // Set when any item has a nonzero 40967; it switches the info label to the overflow
            // message.
            bool bOverflow = false;

            // Event locks stay on the tree and on each new item while they are configured, and are
            // released afterwards.
            treeView.IsEventLock = true;
            treeView.Style = TreeViewItemStyle.None;
            for (int i = 0; i < count; ++i)
            {
                TreeViewItem parentItem = TreeViewItem.Create(HslApp.ControlEngine);
                parentItem.IsEventLock = true;
                parentItem.Width = -2d;
                parentItem.Style = TreeViewItemStyle.None;

                string pos = null;

                // Item keys used below: 40963 caption, 40961 own position, 40962 parent position
                // (read by AddChild), 40964 and 40965 hint flag and hint text, 40966 and 40967
                // image choice.
                TalretecParameterSet itemSet = array.GetItemSet(i);
                if (itemSet.ItemExist(40963))
                {
                    parentItem.Caption = itemSet.GetString(40963);
                }

                if (itemSet.ItemExist(40961))
                {
                    pos = itemSet.GetString(40961);
                }
                // The hint text is applied only when the flag under 40964 is nonzero and the text
                // key exists.
                if (itemSet.ItemExist(40964)
                    && (itemSet.GetUInt(40964) != 0)
                    && itemSet.ItemExist(40965))
                {
                    parentItem.HintText = itemSet.GetString(40965);
                }


                // Image precedence: a nonzero 40967 gives bullet 03 and disables the node;
                // otherwise 40966 picks bullet 01 for zero and bullet 02 for nonzero; with neither
                // key, bullet 01.
                if (itemSet.ItemExist(40967) &&
                    itemSet.GetUInt(40967) != 0)
                {
                    parentItem.Image = HslApp.ImageManager.GetImage("common_diagram_bullet_03.png");
                    parentItem.IsEnabled = false;
                    if (!bOverflow)
                    {
                        bOverflow = true;
                    }
                }
                else if (itemSet.ItemExist(40966))
                {
                    if (itemSet.GetUInt(40966) == 0)
                    {
                        parentItem.Image = HslApp.ImageManager.GetImage("common_diagram_bullet_01.png");
                    }
                    else
                    {
                        parentItem.Image = HslApp.ImageManager.GetImage("common_diagram_bullet_02.png");
                    }
                }
                else
                {
                    parentItem.Image = HslApp.ImageManager.GetImage("common_diagram_bullet_01.png");
                }

                // The item set stays in Tag and is not disposed here, because AddChild reads
                // parent and own positions from it.
                parentItem.Tag = itemSet;
                parentItem.IsChecked = false;

                // A node nests under an already added node whose own position equals its parent
                // position, and otherwise becomes a root. Parents must therefore come before their
                // children in the array.
                if (!(AddChild(treeView.Children, parentItem)))
                {
                    treeView.AddItem(parentItem);
                }

                // The node whose position string equals the active position is selected; when
                // either string is missing, nothing is selected.
                if (activePos != null && pos != null &&
                    activePos.CompareTo(pos) == 0)
                {
                    parentItem.IsSelected = true;
                }
                parentItem.IsEventLock = false;
            }
            treeView.IsEventLock = false;

            // Label text is the outer set's 40963 string (or nothing) plus a newline, followed by
            // either the overflow message in dark red or the outer 40964 string in dark gray.
            Label infoLabel = widget.Find("IDC_DiagramInfoLabel", true) as Label;
            if (infoLabel != null)
            {
                if (set.ItemExist(40963))
                {
                    infoLabel.Caption = set.GetString(40963) + "\n";
                }
                else
                {
                    infoLabel.Caption = "\n";
                }

                if (bOverflow)
                {
                    infoLabel.Caption += HslApp.StringManager.GetString("IDS_DiagramOverflowInfo", false);
                    infoLabel.FontColor = System.Windows.Media.Colors.DarkRed;
                }
                else
                {
                    if (set.ItemExist(40964))
                    {
                        infoLabel.Caption += set.GetString(40964);
                    }
                    infoLabel.FontColor = System.Windows.Media.Colors.DarkGray;
                }
            }
            array.Dispose();
            array = null;
            set.Dispose();
            set = null;
        }

        /// <summary>
        /// 更新图示组织结构树结点
        /// </summary>
        /// <param name="list"></param>
        /// <param name="item"></param>
        bool AddChild(List<TreeViewItem> list, TreeViewItem item)
        {
            // Depth-first search: each node is compared first, then its subtree, and the item is
            // attached to the first match. Returns false for a null list, an item without a
            // parameter set or one with no parent key, and the caller then adds the item as a
            // root.
            if (list == null)
                return false;

            TalretecParameterSet set = item.Tag as TalretecParameterSet;
            if (set == null)
                return false;

            if (!set.ItemExist(40962))
                return false;

            String parentPos = set.GetString(40962);

            foreach (TreeViewItem it in list)
            {
                TalretecParameterSet tmpSet = it.Tag as TalretecParameterSet;
                if (tmpSet != null && tmpSet.ItemExist(40961))
                {
                    // String CompareTo is culture-sensitive, so this equality follows the current
                    // culture's comparison rather than an ordinal match.
                    if (parentPos.CompareTo(tmpSet.GetString(40961)) == 0)
                    {
                        it.AddItem(item);

                        return true;
                    }
                }

                if (AddChild(it.Children, item))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 图表
        /// </summary>
        /// <param name="uiHelper"></param>
        /// <param name="selectedChartForm"></param>
        private void SetChartPropertyVisibility(HslUIHelper uiHelper, int selectedChartForm)
        {
            //xml中图表部分tab范围
            int startIndex = 6;
            int endIndex = 13;
            // Chart pages 6 through 13 are all hidden first, so at most one of them is visible
            // afterwards.
            for (int i = startIndex; i <= endIndex; i++)
            {
                propertyTab.Children[i].Visibility = Visibility.Hidden;
            }
            // 0 means no chart page; it is kept out of the visibility step below because index 0
            // is the description page.
            int selectedIndex = 0;
            switch (selectedChartForm)
            {
                case 1:
                    selectedIndex = 10;
                    break;
                case 13:
                case 22:
                    selectedIndex = 7;
                    break;
                case 9:
                case 18:
                    selectedIndex = 8;
                    break;
                default:
                    // Upper bounds are exclusive: 100–359 gives 6, 1000–9999 gives 9, 10000–35999
                    // gives 12 and 36000–39999 gives 13. For example, form 150 selects page 6, and
                    // form 500 matches nothing and stays 0.
                    if (selectedChartForm >= 100 && selectedChartForm < 360)
                    {
                        selectedIndex = 6;
                    }
                    else if (selectedChartForm >= 1000 && selectedChartForm < 10000)
                    {
                        selectedIndex = 9;
                    }
                    else if (selectedChartForm >= 10000 && selectedChartForm < 36000)
                    {
                        selectedIndex = 12;
                    }
                    else if (selectedChartForm >= 36000 && selectedChartForm < 40000)
                    {
                        selectedIndex = 13;
                    }
                    break;
            }
            // Forms 9 and 18 start on page 8 and switch to page 7 when the helper returns a bar
            // chart set; that set is only checked for null and then disposed.
            if (selectedChartForm == 9
                || selectedChartForm == 18)
            {
                //3d柱状图3D收起时传3D，属性仍为2D柱状图（框选置相反）
                TalretecParameterSet chartSet = uiHelper.GetChartSet(ParameterType.HSL_PARAMETER_TYPE_BARCHART);
                if (chartSet != null)
                {
                    selectedIndex = 7;
                    chartSet.Dispose();
                    chartSet = null;
                }
            }
            if (selectedIndex != 0)
            {
                propertyTab.Children[selectedIndex].Visibility = Visibility.Visible;
            }

            // If a chart page was selected, the selection follows to the newly chosen chart page,
            // and with no chart (0) it moves to page 0. Example: selected page 12 with form 5000
            // gives SelectedIndex 9.
            int nowSelectedIndex = propertyTab.SelectedIndex;

            if (nowSelectedIndex >= startIndex && nowSelectedIndex <= endIndex)
            {
                propertyTab.SelectedIndex = selectedIndex;
            }
            else
            {
                // Any index outside 6–13 is used directly on Children; -1 when nothing is
                // selected falls to 0.
                if (nowSelectedIndex < 0 || propertyTab.Children[nowSelectedIndex].Visibility == Visibility.Hidden)
                {
                    nowSelectedIndex = 0;
                }
                propertyTab.SelectedIndex = nowSelectedIndex;
            }
        }

        /// <summary>
        /// 图表文本页面是否启用
        /// </summary>
        /// <param name="selectedChartForm"></param>
        /// <returns></returns>
        private bool IsChartTextEnabled(int selectedChartForm)
        {
            // Accepted forms are the fifteen listed values plus 1000–9999 and 40000–75699 (upper
            // bounds exclusive); everything else, including 100–359, gives false.
            if (selectedChartForm == 0 ||
                selectedChartForm == 1 ||
                selectedChartForm == 4 ||
                selectedChartForm == 9 ||
                selectedChartForm == 10 ||
                selectedChartForm == 13 ||
                selectedChartForm == 14 ||
                selectedChartForm == 17 ||
                selectedChartForm == 18 ||
                selectedChartForm == 19 ||
                selectedChartForm == 22 ||
                selectedChartForm == 23 ||
                selectedChartForm == 26 ||
                selectedChartForm == 27 ||
                selectedChartForm == 2
                )
            {
                return true;
            }
            if (selectedChartForm >= 1000 && selectedChartForm < 10000)
            {
                return true;
            }
            if (selectedChartForm >= 40000 && selectedChartForm < 75700)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 图表大小页面是否启用
        /// </summary>
        /// <param name="selectedChartForm"></param>
        /// <returns></returns>
        private bool IsChartSizeEnabled(int selectedChartForm)
        {
            // Same fixed list as IsChartTextEnabled but without 1, plus 1000–9999 and not
            // 40000–75699. For example, form 1 shows the text pages but hides page 5.
            switch (selectedChartForm)
            {
                case 0:
                case 4:
                case 9:
                case 10:
                case 13:
                case 14:
                case 17:
                case 18:
                case 19:
                case 22:
                case 23:
                case 26:
                case 27:
                case 2:
                    return true;
            }
            if (selectedChartForm >= 1000 && selectedChartForm < 10000)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 检测框选选中形状的类型是否包含types的类型
        /// </summary>
        /// <param name="types"></param>
        /// <param name="uiHelper"></param>
        /// <returns></returns>
        private bool CheckGroupObjectType(int[] types, HslUIHelper uiHelper)
        {
            // Stops at the first type the helper reports as selected; an empty array returns
            // false.
            for (int i = 0; i < types.Length; ++i)
            {
                if (uiHelper.IsObjectSelected(types[i]))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Assigned at the start of each OnUpdate and read by every setter; it is null before the
        /// first update or after an update with a non-Tab widget.
        /// </summary>
        private Tab propertyTab;
    }
}
