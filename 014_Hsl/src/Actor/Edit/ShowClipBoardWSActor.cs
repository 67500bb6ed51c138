/*
 * Sets WorkspaceId to "IDC_ClipboardWorkspace" in the constructor and otherwise inherits all of
 * HslWorkspaceViewActor.
 */
using System.Windows;
using Talretec.Controls;
using HslAppModule;
using TalretecParameterSetModule;

namespace Hsl.Actor.Edit
{
    internal class ShowClipBoardWSActor : HslWorkspaceViewActor
    {
        public ShowClipBoardWSActor()
        {
            WorkspaceId = "IDC_ClipboardWorkspace";
        }
    }
}
