/*
 * Binds HslWorkspaceToggleActor to the IDC_ObjectSelection workspace id.
 */
namespace Hsl.Actor.Shape
{
    class SelectionDlgActor : HslWorkspaceToggleActor
    {
        public SelectionDlgActor()
        {
            WorkspaceId = "IDC_ObjectSelection";
        }
    }
}
