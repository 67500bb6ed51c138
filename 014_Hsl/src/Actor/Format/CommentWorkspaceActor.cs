/*
 * Sets the workspace identifier "IDC_Comment" and otherwise behaves as its base view actor.
 */
using Hsl.Define;
using HslAppModule;

namespace Hsl.Actor.Format
{
    class CommentWorkspaceActor : HslWorkspaceViewActor
    {
        public CommentWorkspaceActor()
        {
            this.WorkspaceId = "IDC_Comment";
        }
    }
}
