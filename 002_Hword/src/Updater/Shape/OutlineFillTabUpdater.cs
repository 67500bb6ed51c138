/*
 * Selects and shows the outline fill page of a tab control that matches the current selection's
 * fill type. For charts, the type comes from the UI helper's chart pen brush type, remapped to tab
 * order. For other objects, it comes from item 557 of the base-object parameter set, and the
 * auto-colour tab item is collapsed.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Controls.Views;
using HwordAppModule;
using Hword.Util;
using TalretecParameterSetModule;

namespace Hword.Updater.Shape
{
    class OutlineFillTabUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            Tab pTab = widget as Tab;
            if (pTab == null)
                return;

            TabItem pChart3dTabItem = pTab.Find("IDC_AutoColorTabItem", false) as TabItem;
            if (pChart3dTabItem == null)
            {
                return;
            }
            
            HwordUIHelper pUIHelper = HwordFrame.GetUIHelper();
            if (pUIHelper == null) return;

            // Fetched for both branches but read only in the non-chart one; a null set is
            // tolerated, and the disposal at the end is guarded.
            TalretecParameterSet attrSet = pUIHelper.GetParameterSet(ParameterType.eParaSetBaseObject, -1, -1);

            HwordFrame pFrame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy pMarker = pFrame.Marker;
            SelectionType type = pMarker.GetSelectionType();

            int fillValue = 0;
            if (type == SelectionType.eSelectionChart)
            {                
                fillValue = pUIHelper.GetChartPenBrushType();
                // Swaps the order for chart brush types: 3 goes to tab 4, 4 and 7 go to tab 3, and
                // all other values keep their number as the tab index.
                if (fillValue == 3)
                {
                    fillValue = 4;
                }
                else if (fillValue == 4 || fillValue == 7)
                {
                    fillValue = 3;
                }
            }
            else
            {
                if (attrSet != null && attrSet.ItemExist(557))
                {
                    fillValue = attrSet.GetInt(557);
                }
                pChart3dTabItem.Visibility = AttrType.Visibility.Collapsed;
            }
              
            ((Talretec.Controls.Views.View)pTab.Children[fillValue]).Visibility = AttrType.Visibility.Visible;
            pTab.SelectedIndex = fillValue;

            
            if (attrSet != null)
                attrSet.Dispose();
            attrSet = null;
        }
    }
}
