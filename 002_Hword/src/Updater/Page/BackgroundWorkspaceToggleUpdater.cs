/*
 * Configures the inherited workspace-checked updater with WorkspaceId IDC_Background.
 */
using Talretec.Controls;
using HwordAppModule;


namespace Hword.Updater.Page
{
    class BackgroundWorkspaceToggleUpdater : HwordWorkspaceCheckedUpdater
    {
        public BackgroundWorkspaceToggleUpdater()
            : base()
        {
            WorkspaceId = "IDC_Background";
        }
    }
}
