namespace Hword.Updater.Edit
{
    /// <summary>
    /// 개체 선택 및 그림창
    /// </summary>
    internal class SelectionDlgUpdater : HwordWorkspaceCheckedUpdater
    {
        public SelectionDlgUpdater()
        {
            // Checked state follows the object selection workspace.
            this.WorkspaceId = "IDC_ObjectSelection";
        }
    }
}
