/*
 * Opens the object-property workspace "IDC_ObjectProperty" and reports 45857 as its DRM action id.
 * When a tab is selected, it selects the first visible page of the "IDC_ShapeProperty" tab
 * control, starting at index 6.
 */
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HslAppModule;

namespace Hsl.Actor.Chart
{
    class ChartObjectPropertyDlgActor : HslWorkspaceViewActor
    {
        public ChartObjectPropertyDlgActor()
        {
            this.WorkspaceId = "IDC_ObjectProperty";
        }

        protected override int GetDRMActionID()
        {
            return 45857;
        }

        protected override void OnSelectTab(WorkspaceItem workspaceitem)
        {
            // If the found view is missing or is not a Tab, the method returns without changing
            // any selection.
            ITalretecView tabView = workspaceitem.Find("IDC_ShapeProperty", true);
            Tab tab = null;
            if (tabView is Tab)
            {
                tab = tabView as Tab;
            }
            if (null == tab)
            {
                return;
            }

            // The search starts at child 6, so children 0 to 5 are never chosen here. For example,
            // if child 6 is collapsed and child 7 is visible, SelectedIndex becomes 7. If no child
            // from 6 on is visible, the selection stays as it was.
            for (int i = 6; i < tab.Children.Count; ++i)
            {
                if (tab.Children[i].Visibility == AttrType.Visibility.Visible)
                {
                    tab.SelectedIndex = i;
                    return;
                }
            }
        }
    }
}
