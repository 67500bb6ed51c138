/*
 * Binds the workspace toggle actor to the IDC_ClipboardWorkspace workspace ID.
 */
namespace Hword.Actor.Edit
{
	class ShowClipBoardWSActor : HwordWorkspaceToggleActor
	{
		public ShowClipBoardWSActor()
		{
			this.WorkspaceId = "IDC_ClipboardWorkspace";
		}
	}
}
