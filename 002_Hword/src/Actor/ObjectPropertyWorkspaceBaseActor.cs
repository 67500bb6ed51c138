/*
 * Steers the object property workspace to a given page. OnSelectTab selects tab TabIndex of the
 * IDC_ShapeProperty tab. If ZoneId is set, it expands that zone inside the selected tab item. If
 * DetailTabId is also set, it selects DetailTabIndex in the tab found within that zone. Each step
 * stops quietly when its id is empty or its view is not found, so a subclass sets only as many
 * levels as it needs.
 */
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Hword.Dlg;
using HwordDefine;
using HwordDefine.Default;

namespace Hword.Actor
{
    class ObjectPropertyWorkspaceBaseActor : HwordWorkspaceViewActor ///<前端属性栏
    {
        public ObjectPropertyWorkspaceBaseActor()
        {
            // Every instance uses this workspace id; subclasses choose only the tab, zone and
            // detail tab.
            WorkspaceId = "IDC_WORKSPACE_ObjectPropertyDlg";
        }

        protected int TabIndex
        {
            get;
            set;
        }
        protected string ZoneId
        {
            get;
            set;
        }
        protected string DetailTabId
        {
            get;
            set;
        }
        protected int DetailTabIndex
        {
            get;
            set;
        }

        protected override void OnSelectTab(WorkspaceItem workspaceitem)
        {
            Talretec.Foundation.Interface.ITalretecView tempView = workspaceitem.Find("IDC_ShapeProperty",true);
            Tab propertyTab = tempView as Tab;
            if(propertyTab==null)
            {
                return;
            }
            // TabIndex defaults to 0, so a subclass that sets nothing lands on the first tab.
            propertyTab.SelectedIndex = TabIndex;
            TabItem tabItem = propertyTab.SelectedTabItem;
            if (tabItem == null)
            {
                return;
            }
            // Without a ZoneId, only the top-level tab is selected.
            if (string.IsNullOrEmpty(ZoneId))
            {
                return;
            }
            tempView = tabItem.Find(ZoneId, true);
            Zone zone = tempView as Zone;
            if(zone == null)
            {
                return;
            }
            zone.IsExpanded = true;

            if (string.IsNullOrEmpty(DetailTabId))
            {
                return;
            }
            tempView = zone.Find(DetailTabId, true);
            Tab detailTab = tempView as Tab;
            if (detailTab == null)
            {
                return;
            }
            detailTab.SelectedIndex = DetailTabIndex;
        }

        /// <summary>
        /// Named positions numbered from Shape = 0 to Chart3DRotation = 11 in declaration order.
        /// </summary>
        protected enum ObjectPropertyTab
        {
            Shape,
            ShapeEffect,
            Text,
            TextEffect,
            SizeProperty,
            Picture,
            ChartSeriesOption,
            ChartAxisOption,
            ChartAxisDateOption,
            ChartDataLabel,
            ChartDataLegend,
            Chart3DRotation,
        }

    }
}
