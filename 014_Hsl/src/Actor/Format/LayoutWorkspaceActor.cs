/*
 * Sets the workspace identifier "IDC_ThemeLayout" and otherwise behaves as its base view actor.
 */
using TalretecParameterSetModule;
using HslAppModule;
using Hsl.Define;

namespace Hsl.Actor.Format
{
    class LayoutWorkspaceActor : HslWorkspaceViewActor
    {
        public LayoutWorkspaceActor()
        {
            this.WorkspaceId = "IDC_ThemeLayout";
        }
    }
}
