using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hsl.Define;
using Hsl;
using HslAppModule;
namespace Hsl.Updater
{
    /// <summary>
    /// WorkspaceManager의 Id에 해당하는 창이 열려있는지 확인하여 Checked 속성을 반환합니다.
    /// </summary>
    class HslWorkspaceCheckedUpdater : HslCheckableUpdater
    {
        // Widget의 \Settings\Workspace.wid에 정의된 ActionID.
        // Workspace.wid의 actionid와 WorkspaceItem Id는 동일하여야 합니다.
        protected string WorkspaceId { get; set; }

        /// <summary>
        /// Checked 속성을 반환합니다.
        /// </summary>
        /// <returns>Checked 속성</returns>
        /// <remarks>
        /// widget 설정 파일 중 ActionId에 해당하는 WorkspaceItem이 창이 열려있으면 true를 반환합니다.
        /// </remarks>
        protected override bool OnIsChecked()
        {
            HslFrame moFrame = HslApp.Instance.Current;
            if (moFrame == null)
            {
                return false;
            }

            FrameWindow pkWindow = moFrame.FrameWindow;
            if (pkWindow == null)
            {
                return false;
            }

            // WorkspaceId must equal the WorkspaceItem id; any mismatch finds nothing and the mark
            // stays off.
            WorkspaceItem pkItem = pkWindow.WorkspaceManager.Find(WorkspaceId, false) as WorkspaceItem;
            if (pkItem == null)
            {
                return false;
            }

            // An item that exists but is not Visible counts as closed.
            if (pkItem.VisibilityStatus != AttrType.Visibility.Visible)
            {
                return false;
            }

            return true;
        }
    }
}
