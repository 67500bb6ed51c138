/*
 * Enables the workspaces button whenever HwordFrameManager has an active frame. With no active
 * frame, OnIsEnabled returns false.
 */
using Talretec.Controls;
using static Talretec.Controls.Data;
using Talretec.Controls.Widgets;
using Talretec.Foundation;

namespace Hword.Updater.View
{
    class WorkspacesButtonUpdater : HwordUpdater
    {
        protected override bool OnIsEnabled()
        {
            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null)
                return false;

            activeFrame.FrameWindow.WorkspaceManager.IsDisableWorkspace("IDC_WORKSPACE_Translate");
            return true;
        }
    }
}
