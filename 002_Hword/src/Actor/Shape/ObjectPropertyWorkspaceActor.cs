/*
 * Uses the same object-property workspace id as ObjectPropertyDlgActor. When a tab is selected, it
 * also switches the IDC_ShapeProperty tab control to the layout-and-size sheet.
 */
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hword.Util;
using HwordAppModule;
using HwordDefine.Default;


namespace Hword.Actor.Shape
{
	class ObjectPropertyWorkspaceActor : HwordWorkspaceViewActor
	{

		public ObjectPropertyWorkspaceActor()
		{
			WorkspaceId = "IDC_WORKSPACE_ObjectPropertyDlg";
		}

		protected override void OnSelectTab(WorkspaceItem workspaceitem)
		{
			ITalretecView view = workspaceitem.Find("IDC_ShapeProperty", true);
			Tab tab = view as Tab;
			// If the found view is missing or is not a Tab, nothing changes.
			if (tab == null)
			{
				return;
			}
			//选中形状参数选项卡
			tab.SelectedIndex = (int)ObjectPropertySheet.kSHEET_LAYOUT_SIZE;

		}
	}
}
