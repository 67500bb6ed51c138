/*
 * Workspace view actor bound to the IDC_ChatBot workspace id. When asked to become visible, it
 * ignores a null item and shows the item only if the item's own pre-show check returns true.
 */
namespace Hword.Actor
{
    class OfficeTalkWorkspaceActor : HwordWorkspaceViewActor
    {
        public OfficeTalkWorkspaceActor()
        {
            this.WorkspaceId = "IDC_ChatBot";
        }

        protected override void OnVisibleWorkSpaceItem(Talretec.Controls.Views.WorkspaceItem workspaceitem)
        {
            if (workspaceitem == null)
                return;

            if (workspaceitem.OnBeforeShowVisibilityStatus())
                workspaceitem.VisibilityStatus = Talretec.Foundation.Interface.AttrType.Visibility.Show;
            
        }
    }
}
