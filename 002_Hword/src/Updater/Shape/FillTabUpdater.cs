/*
 * Refreshes the fill tab control for the current selection. On each update it reads the selection
 * type from the active frame's marker, picks which fill page to select, and shows or hides pages
 * for ink selections before selecting that page. Chart selections take the page from the chart
 * brush type, with some values remapped, and keep the automatic-colour page visible. Other
 * selections use the shape fill type index and collapse that page. The updater is enabled only
 * when a marker exists and the selection is not a line shape.
 */
using System;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;

namespace Hword.Updater.Shape
{
    class FillTabUpdater : HwordUpdater
    {
        /// <summary>
        /// Returns without changing the tab when the widget is not a Tab, when no UI helper exists,
        /// or when either named tab item cannot be found.
        /// </summary>
        protected override void OnUpdate(Widget widget, Int32 flag)
        {
            if (widget == null)
                return;

            Tab tab = widget as Tab;
            if (tab == null)
                return;

            HwordAppModule.HwordUIHelper hwordHelper = HwordFrame.GetUIHelper();
            if (hwordHelper == null)
                return;

            HwordFrame hwordFrame = HwordFrameManager.Instance.ActiveFrame;
            //获得光标对象
            HwordAppModule.HwordMarkerProxy markerProxy = hwordFrame.Marker;
            HwordAppModule.SelectionType selectType = markerProxy.GetSelectionType();
            int selectIndex = -1;

            //获取自动颜色页
            TabItem autoColorTabItem = tab.Find("IDC_AutoColorTabItem", false) as TabItem;
            if (autoColorTabItem == null)
                return;

            //获取图片TabItem
            TabItem fillImageTabItem = tab.Find("IDC_FillImageTabItem", false) as TabItem;
            if (fillImageTabItem == null)
                return;


            // Both pages are reset to visible and enabled first, so nothing left over from an
            // earlier update persists; only the non-chart branch collapses the automatic-colour
            // page again.
            autoColorTabItem.Visibility = AttrType.Visibility.Visible;
            fillImageTabItem.IsEnabled = true;

            if (selectType == HwordAppModule.SelectionType.Chart)
            {
                selectIndex = hwordHelper.GetChartBrushType(false);
                // 3,4
                if (selectIndex == 3)
                {
                    selectIndex = 4;
                }
                else if (selectIndex == 4)
                {
                    selectIndex = 3;
                }                
                else if (selectIndex == 7)
                {
                    selectIndex = 5;
                }
            }
            else
            {
                selectIndex = hwordHelper.GetShapeFillTypeIndex();
                autoColorTabItem.Visibility = AttrType.Visibility.Collapsed;
            }

            TalretecParameterSet shapeParam =
                hwordHelper.GetParameterSet(HwordAppModule.ParameterType.State, -1, -1);
            int isInkSelected = shapeParam.GetInt((UInt32)HwordAppModule.Parameters.SelectionStateKey.IsSelectedInk);
            // Pages 2 to 4 are collapsed for an ink selection and made visible again otherwise, so
            // their visibility always follows the current selection.
            if (isInkSelected == 1)
            {
                tab.GetAt(2).Visibility = AttrType.Visibility.Collapsed;
                tab.GetAt(3).Visibility = AttrType.Visibility.Collapsed;
                tab.GetAt(4).Visibility = AttrType.Visibility.Collapsed;
            }
            else
            {
                tab.GetAt(2).Visibility = AttrType.Visibility.Visible;
                tab.GetAt(3).Visibility = AttrType.Visibility.Visible;
                tab.GetAt(4).Visibility = AttrType.Visibility.Visible;
            }                
            tab.SelectedIndex = selectIndex;

            // The state set is released once its ink flag has been read and the page has been
            // selected.
            shapeParam.Dispose();
            shapeParam = null;
        }

        protected override Boolean OnIsEnabled()
        {
            HwordFrame hwordFrame = HwordFrameManager.Instance.ActiveFrame;
            HwordAppModule.HwordMarkerProxy markerProxy = hwordFrame.Marker;
            if (markerProxy == null)
            {
                return false;
            }
            if (!markerProxy.IsLineShapeType())
            {
                return true;
            }
            return false;
        }
    }
}
