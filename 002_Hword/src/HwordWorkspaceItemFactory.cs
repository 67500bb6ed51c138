using Talretec.Controls.Views;
using Talretec.Frame.Loader;
using Hword.Dlg;

namespace Hword
{
    /// <summary>
    /// Creates the word processor's side panes (workspaces) by the ids the frame description and
    /// the actors use; any other id gets a plain workspace.
    /// </summary>
    public class HwordWorkspaceItemFactory : IWorkspaceItemFactory
    {
        public WorkspaceItem Create(string id)
        {
            switch (id)
            {
                case "IDC_WS_Style":
                    return new StyleWS();
                case "IDC_WORKSPACE_Find":
                    return new FindWS();
                case "IDC_WORKSPACE_Translate":
                    return new TranslateWS();
                case "IDC_WORKSPACE_RestrictEditing":
                    return new RestrictEditingWS();
                case "IDC_WORKSPACE_ObjectPropertyDlg":
                    return new ObjectPropertyWS();
                default:
                    return new WorkspaceItem(HwordApp.ControlEngine);
            }
        }
    }
}
