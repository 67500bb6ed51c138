using Talretec.Controls.Views;

using Visibility = Talretec.Foundation.Interface.AttrType.Visibility;

namespace Hword.Updater
{
    /// <summary>
    /// Workspace가 활성화 되었는지 체크하는 업데이터
    /// </summary>
    internal class HwordWorkspaceCheckedUpdater : HwordCheckableUpdater
    {
        protected string WorkspaceId { get; set; }

        /// <summary>
        /// Checked only when the workspace exists and is fully visible. Any missing frame, window
        /// or item gives unchecked.
        /// </summary>
        protected override bool OnIsChecked()
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;

            FrameWindow frameWindow = frame.FrameWindow;
            if (frameWindow == null)
                return false;

            WorkspaceItem workspaceItem = frameWindow.WorkspaceManager.Find(WorkspaceId, false) as WorkspaceItem;
            if (workspaceItem == null)
                return false;

            if (workspaceItem.VisibilityStatus != Visibility.Visible)
                return false;

            return true;
        }
    }
}
