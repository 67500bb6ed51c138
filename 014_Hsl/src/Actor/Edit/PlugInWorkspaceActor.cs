/*
 * Only sets WorkspaceId to "IDC_PlugIn"; all other behavior comes from HslWorkspaceViewActor.
 */
using Talretec.Controls;

namespace Hsl.Actor.Edit
{
    internal class PlugInWorkspaceActor : HslWorkspaceViewActor
    {
        public PlugInWorkspaceActor()
            : base()
        {
            WorkspaceId = "IDC_PlugIn";
        }
    }
}
