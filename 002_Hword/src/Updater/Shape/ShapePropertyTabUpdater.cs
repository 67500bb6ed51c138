/*
 * Chooses which pages of the object property tab are visible and which one is selected, based on
 * what the active frame's marker and the selection state report. Each update first collapses every
 * page. It then picks one branch in a fixed order: shape or textbox first, then picture, chart,
 * ink, and finally a default set of pages. The branch helpers each reveal their own pages and move
 * the selection to a fallback page when the current page ends up hidden. The chart helper also
 * maps the selected chart form to a chart-specific page. Finally, the whole tab is disabled when
 * the document is read-only.
 */
using System;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;

namespace Hword.Updater.Shape
{
    /// <summary>
    /// 更新文档单个图形属性面板Tab项选中
    /// </summary>
    class ShapePropertyTabUpdater : HwordUpdater
    {
        /// <summary>
        /// Runs the normal update with flag -1 and then enables the tab unconditionally. After a
        /// forced update, the enabled state therefore no longer reflects the read-only check at the
        /// end of OnUpdate.
        /// </summary>
        protected override void ForcedUpdate(Widget widget)
        {
            OnUpdate(widget, -1);
            widget.IsEnabled = true;
        }
        protected override void OnUpdate(Widget widget, Int32 flag)
        {
            if (widget == null)
                return;

            Tab objectPropertyTab = widget as Tab;
            if (objectPropertyTab == null)
                return;



            // Every page is collapsed before any lookup, so an early return below leaves all pages
            // hidden.
            for (int i = 0; i < objectPropertyTab.Children.Count; i++)
            {
                objectPropertyTab.Children[i].Visibility = AttrType.Visibility.Collapsed;
            }

            HwordAppModule.HwordUIHelper hwordHelper = HwordFrame.GetUIHelper();
            if (hwordHelper == null)
                return;


            HwordFrame hwordFrame = HwordFrameManager.Instance.ActiveFrame;
            //获得当前光标位置
            HwordAppModule.HwordMarkerProxy markerProxy = hwordFrame.Marker;
            if (markerProxy == null)
                return;

            HwordAppModule.SelectionType selectType = markerProxy.GetSelectionType();
            Boolean isWaterMark = markerProxy.IsWaterMark();
            Boolean isInTextBox = markerProxy.HasTextboxInSeletedShape();
            // Each state flag is compared with 1, and any other value counts as not selected.
            TalretecParameterSet shapeParam =
                hwordHelper.GetParameterSet(HwordAppModule.ParameterType.State, -1, -1);
            int isPictureSelected = shapeParam.GetInt((UInt32)HwordAppModule.Parameters.SelectionStateKey.IsOnlyPicture);
            int isShapeSelected = shapeParam.GetInt((UInt32)HwordAppModule.Parameters.SelectionStateKey.IsOnlyShape);
            int isChartSelected = shapeParam.GetInt((UInt32)HwordAppModule.Parameters.SelectionStateKey.IsSelectedChart);
            int isInkSelected = shapeParam.GetInt((UInt32)HwordAppModule.Parameters.SelectionStateKey.IsSelectedInk);
            // The branches are checked in order, so when several flags are set the earlier branch
            // wins. For example, a selection reporting both shape and chart goes to the shape
            // pages. A shape that contains a textbox also takes this branch.
            if (isShapeSelected == 1 || isInTextBox)
            {
                SetShapeTabVisibility(objectPropertyTab, isInTextBox);
                // In a math range or a math-only selection, every shape page except page 2 is
                // collapsed again, and page 2 is selected directly.
                if (markerProxy.IsInMathRange() || markerProxy.IsOnlyMathSelection())
                {
                    objectPropertyTab.Children[0].Visibility = AttrType.Visibility.Collapsed;
                    objectPropertyTab.Children[1].Visibility = AttrType.Visibility.Collapsed;
                    objectPropertyTab.Children[3].Visibility = AttrType.Visibility.Collapsed;
                    objectPropertyTab.Children[4].Visibility = AttrType.Visibility.Collapsed;
                    objectPropertyTab.SelectedIndex = 2;
                }
            }
            else if (isPictureSelected == 1 && !isWaterMark)
            {
                SetPictureTabVisibility(objectPropertyTab);
            }
            else if (isChartSelected == 1)
            {
                SetChartTabVisibility(objectPropertyTab);
            }
            else if (isInkSelected == 1)
            {
                //设置墨迹选项卡显隐性
                SetEmbedeedObjectTabVisibility(objectPropertyTab);
            }
            else
            {
                // The default branch shows pages 2 and 3 and selects page 2 when the current page
                // is hidden.
                objectPropertyTab.Children[2].Visibility = AttrType.Visibility.Visible;
                objectPropertyTab.Children[3].Visibility = AttrType.Visibility.Visible;
                int index = objectPropertyTab.SelectedIndex;
                if (objectPropertyTab.Children[index].Visibility != AttrType.Visibility.Visible)
                {
                    objectPropertyTab.SelectedIndex = 2;
                }

                // This math check runs after the hidden-page check, so page 3 is collapsed without
                // the selection being re-evaluated.
                if (markerProxy.IsInMathRange() || markerProxy.IsOnlyMathSelection())
                {
                    objectPropertyTab.Children[3].Visibility = AttrType.Visibility.Collapsed;
                }
            }

            // The enabled state is set last, after visibility and selection, from the document's
            // read-only mode.
            Boolean isReadOnly = hwordFrame.Document.GetReadOnlyMode();
            objectPropertyTab.IsEnabled = !isReadOnly;

            shapeParam.Dispose();
            shapeParam = null;
        }

        /// <summary>
        /// 设置形状面板显隐性
        /// </summary>
        /// <param name="objectPropertyTab"></param>
        /// <returns></returns>
        private int SetShapeTabVisibility(Tab objectPropertyTab, Boolean isInTextBox)
        {
            // Pages 0, 1 and 4 are always shown for shapes, and pages 2 and 3 only when a textbox
            // is in the selected shape. Page 0 is the fallback selection. The return value is
            // always 1, and OnUpdate does not use it.
            objectPropertyTab.Children[0].Visibility = AttrType.Visibility.Visible;
            objectPropertyTab.Children[1].Visibility = AttrType.Visibility.Visible;
            if (isInTextBox)
            {
                objectPropertyTab.Children[2].Visibility = AttrType.Visibility.Visible;
                objectPropertyTab.Children[3].Visibility = AttrType.Visibility.Visible;
            }
            objectPropertyTab.Children[4].Visibility = AttrType.Visibility.Visible;
            int index = objectPropertyTab.SelectedIndex;
            if (objectPropertyTab.Children[index].Visibility != AttrType.Visibility.Visible)
            {
                objectPropertyTab.SelectedIndex = 0;//填充
            }
            return (1);
        }

        /// <summary>
        /// 设置墨迹面板显隐性
        /// </summary>
        /// <param name="objectPropertyTab"></param>
        /// <returns></returns>
        private int SetEmbedeedObjectTabVisibility(Tab objectPropertyTab)
        {
            // Ink selections reveal only page 0, which is also the fallback when the current page
            // is hidden.
            objectPropertyTab.Children[0].Visibility = AttrType.Visibility.Visible;
            int index = objectPropertyTab.SelectedIndex;
            if (objectPropertyTab.Children[index].Visibility != AttrType.Visibility.Visible)
            {
                objectPropertyTab.SelectedIndex = 0;
            }
            return (1);
        }

        /// <summary>
        /// 设置图片面板显隐性
        /// </summary>
        /// <param name="objectPropertyTab"></param>
        /// <returns></returns>
        private int SetPictureTabVisibility(Tab objectPropertyTab)
        {
            // Pictures reveal pages 0, 1, 4 and 5, with page 0 as the fallback.
            objectPropertyTab.Children[0].Visibility = AttrType.Visibility.Visible;
            objectPropertyTab.Children[1].Visibility = AttrType.Visibility.Visible;
            objectPropertyTab.Children[4].Visibility = AttrType.Visibility.Visible;
            objectPropertyTab.Children[5].Visibility = AttrType.Visibility.Visible;
            int index = objectPropertyTab.SelectedIndex;
            if (objectPropertyTab.Children[index].Visibility != AttrType.Visibility.Visible)
            {
                objectPropertyTab.SelectedIndex = 0;
            }
            return (1);
        }

        /// <summary>
        /// 设置图表面板显隐性
        /// </summary>
        /// <param name="objectPropertyTab"></param>
        /// <returns></returns>
        private int SetChartTabVisibility(Tab objectPropertyTab)
        {
            // A null marker returns -1 before any page is changed. The caller ignores the return
            // value.
            HwordFrame hwordFrame = HwordFrameManager.Instance.ActiveFrame;
            HwordAppModule.HwordMarkerProxy markerProxy = hwordFrame.Marker;
            if (markerProxy == null)
                return (-1);

            objectPropertyTab.Children[0].Visibility = AttrType.Visibility.Visible;
            objectPropertyTab.Children[1].Visibility = AttrType.Visibility.Visible;

            // Pages from 6 upward hold the chart-specific pages and are collapsed so that only the
            // page chosen below can be shown.
            int i = 6;
            for (; i < objectPropertyTab.Children.Count; i++)
            {
                objectPropertyTab.Children[i].Visibility = AttrType.Visibility.Collapsed;
            }
            
            //获取选中图表实例的类型对应的源类型
            Int32 selectedChartForm = markerProxy.GetSelectedChartForm();
            Int32 selectChartID = 0;
            // Maps the chart form to a chart page. Form 1 maps to page 10, forms 13 and 22 to page
            // 7, and forms 9 and 18 to page 8. Forms 100 to 359 map to page 6, 1000 to 9999 to
            // page 9, 10000 to 35999 to page 12, and 36000 to 39999 to page 13. Any other form
            // keeps 0, which means no chart page is shown.
            switch (selectedChartForm)
            {
                case 1:
                    selectChartID = 10;
                    break;
                case 13:
                case 22:
                    selectChartID = 7;
                    break;
                case 9:
                case 18:
                    selectChartID = 8;
                    break;
                default:
                    if (selectedChartForm >= 100 && selectedChartForm < 360)
                    {
                        selectChartID = 6;
                    }
                    else if (selectedChartForm >= 1000 && selectedChartForm < 10000)
                    {
                        selectChartID = 9;
                    }
                    else if (selectedChartForm >= 10000 && selectedChartForm < 36000)
                    {
                        selectChartID = 12;
                    }
                    else if (selectedChartForm >= 36000 && selectedChartForm < 40000)
                    {
                        selectChartID = 13;
                    }
                    break;
            }

            // With no UI helper this returns -1 after pages 0 and 1 have already been made
            // visible.
            HwordAppModule.HwordUIHelper hwordHelper = HwordFrame.GetUIHelper();
            if (hwordHelper == null)
                return -1;

            //特殊情况处理：
            //如果为一般仅标签图表则修改未查看源数据时的面板为星标的查看源数据
            if (selectedChartForm == 9 || selectedChartForm == 18)
            {
                //取出编辑状态参数
                TalretecParameterSet editTypeSet =
                    hwordHelper.GetParameterSet(HwordAppModule.ParameterType.ChartEditType, -1, -1);
                //如果取出参数则置为图表选项页码
                if (editTypeSet != null)
                {
                    // For forms 9 and 18, the presence of a chart edit type set overrides page 8
                    // with page 7. For example, form 18 with that set shows page 7.
                    selectChartID = 7;
                    editTypeSet.Dispose();
                    editTypeSet = null;
                }
            }
            //设置选中图表专属页的显示
            if (selectChartID != 0)
            {
                objectPropertyTab.Children[selectChartID].Visibility = AttrType.Visibility.Visible;
            }

            //设置选中图表文本页的显示
            if (IsChartTextEnabled(selectedChartForm))
            {
                // The text page, index 4, is shown only for forms accepted by IsChartTextEnabled.
                objectPropertyTab.Children[4].Visibility = AttrType.Visibility.Visible;
            }

            //检测当前选择页类型
            int selectIndex = objectPropertyTab.SelectedIndex;
            //如果当前选择页不可见切换至图表专属页
            if (objectPropertyTab.Children[selectIndex].Visibility != AttrType.Visibility.Visible)
            {
                // The fallback is the chart page. When no chart page was chosen, selectChartID is
                // 0, so page 0 is selected, which is always visible here.
                objectPropertyTab.SelectedIndex = selectChartID;
            }
            return (1);
        }

        /// <summary>
        /// 判断是否能选择中图表的文本页
        /// </summary>
        /// <param name="selectedChartForm">选中图表源类型值</param>
        /// <returns></returns>
        private Boolean IsChartTextEnabled(int selectedChartForm)
        {
            // Individual forms 0, 2, 4, 9, 10, 13, 14, 17, 18, 19, 22, 23, 26 and 27 allow the
            // text page.
            if (selectedChartForm == 0
                || selectedChartForm == 2
                || selectedChartForm == 4
                || selectedChartForm == 9
                || selectedChartForm == 10
                || selectedChartForm == 13
                || selectedChartForm == 14
                || selectedChartForm == 17
                || selectedChartForm == 18
                || selectedChartForm == 19
                || selectedChartForm == 22
                || selectedChartForm == 23
                || selectedChartForm == 26
                || selectedChartForm == 27)
            {
                return true;
            }
            else if (selectedChartForm >= 1000 && selectedChartForm < 10000)
            {
                // Forms 1000 to 9999 and 40000 to 75699 also allow it. Everything else, including
                // forms 100 to 359, does not.
                return true;
            }
            else if (selectedChartForm >= 40000 && selectedChartForm < 75700)
            {
                return true;
            }
            return false;
        }
    }
}
