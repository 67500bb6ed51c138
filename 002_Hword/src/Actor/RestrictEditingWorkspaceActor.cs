/*
 * Workspace toggle actor whose only setup is binding to the IDC_WORKSPACE_RestrictEditing
 * workspace id.
 */
namespace Hword.Actor
{
    class RestrictEditingWorkspaceActor : HwordWorkspaceToggleActor
    {
        public RestrictEditingWorkspaceActor()
        {
            this.WorkspaceId = "IDC_WORKSPACE_RestrictEditing";
        }
    }
}
