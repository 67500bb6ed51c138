/*
 * Points the inherited workspace-checked logic at the clipboard workspace, using its id.
 */
namespace Hword.Updater.Edit
{
    /// <summary>
    /// 클립보드 워크스페이스
    /// </summary>
    internal class ShowClipBoardWSUpdater : HwordWorkspaceCheckedUpdater
    {
        public ShowClipBoardWSUpdater()
        {
            this.WorkspaceId = "IDC_ClipboardWorkspace";
        }
    }
}
