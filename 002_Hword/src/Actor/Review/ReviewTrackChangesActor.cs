/*
 * Points the inherited workspace toggle at the review workspace id assigned in the constructor.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwordAppModule;


namespace Hword.Actor.Review
{
	class ReviewTrackChangesActor : HwordWorkspaceToggleActor
	{
		public ReviewTrackChangesActor()
		{
			WorkspaceId = "IDC_WORKSPACE_Review";
		}
	}
}
