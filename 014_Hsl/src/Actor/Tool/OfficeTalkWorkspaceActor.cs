/*
 * Shows the IDC_ChatBot workspace. When the item is made visible, it becomes Visible only if
 * OnBeforeShowVisibilityStatus returns true; otherwise its visibility is left unchanged.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using System.Windows;

namespace Hsl.Actor.Tool
{
    class OfficeTalkWorkspaceActor : Hsl.Actor.HslWorkspaceViewActor
    {
        public OfficeTalkWorkspaceActor()
        {
            WorkspaceId = "IDC_ChatBot";
        }

        protected override void OnVisibleWorkSpaceItem(Talretec.Controls.Views.WorkspaceItem workspaceitem)
        {
            // A null item is ignored.
            if (workspaceitem == null)
                return;

            if (true == workspaceitem.OnBeforeShowVisibilityStatus())
                workspaceitem.VisibilityStatus = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
        }
    }
}
