/*
 * Binds the inherited workspace-checked logic to the track-changes review workspace id.
 */
using Hword.Util;

namespace Hword.Updater.Review
{
    /// <summary>
    /// 교정 보기 워크스페이스
    /// </summary>
    class ReviewTrackChangesUpdater : HwordWorkspaceCheckedUpdater
    {
        public ReviewTrackChangesUpdater()
        {
            this.WorkspaceId = "IDC_WORKSPACE_Review";
        }
    }
}
