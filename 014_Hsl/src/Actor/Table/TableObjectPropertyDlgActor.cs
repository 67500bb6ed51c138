/*
 * Shows the workspace with id IDC_ObjectProperty and adds no other behavior.
 */
using Talretec.Controls.Views;

using Talretec.Foundation.Interface;

namespace Hsl.Actor.Table
{
	class TableObjectPropertyDlgActor : Hsl.Actor.HslWorkspaceViewActor
	{
        public TableObjectPropertyDlgActor()
        {
            WorkspaceId = "IDC_ObjectProperty";
        }
    }
}
