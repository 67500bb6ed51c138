/*
 * Shows the IDC_Comment workspace. When the item is made visible, it is switched to Visible only
 * if its OnBeforeShowVisibilityStatus check returns true.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using System.Windows;

namespace Hsl.Actor.Tool
{
    class CommentWorkspaceActor : Hsl.Actor.HslWorkspaceViewActor
    {
        public CommentWorkspaceActor()
        {
            WorkspaceId = "IDC_Comment";

            // The workspace lookup needs a current frame; with none, the constructor stops after
            // setting WorkspaceId.
            var frame = HslApp.Instance.Current;
            if (null == frame)
            {
                return;
            }

            var arp = frame.FrameWindow.WorkspaceManager.Find(WorkspaceId, false) as WorkspaceItem;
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
