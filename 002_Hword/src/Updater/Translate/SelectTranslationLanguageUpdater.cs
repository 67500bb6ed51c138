/*
 * Workspace-checked updater bound to the translation workspace through WorkspaceId.
 */
using Hword;

namespace Hword.Updater.Translate
{
    class SelectTranslationLanguageUpdater : HwordWorkspaceCheckedUpdater
    {
        public SelectTranslationLanguageUpdater()
        {
            WorkspaceId = "IDC_WORKSPACE_Translate";
        }
    }
}
