/*
 * A workspace item that decides its availability by delegation: IsUsable walks from the current
 * frame to its workspace manager and then to the user catalog, returns false at the first missing
 * link, and otherwise returns the catalog item's own IsUsable result.
 */
using Talretec.Controls.Views;
using HslAppModule;

namespace Hsl.Dlg
{
    /// <summary>
    /// 个人目录工作区
    /// </summary>
    internal class UserCatalogWS : WorkspaceItem
    {
        public UserCatalogWS()
            : base(HslApp.ControlEngine)
        {
        }

        public override bool IsUsable()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }
            HslWorkspaceManager workspaceManager = frame.FrameProxy.GetWorkspaceManager();
            if (workspaceManager == null)
            {
                return false;
            }
            HslWSItem userCatalog = workspaceManager.GetUserCatalog();
            if (userCatalog == null)
            {
                return false;
            }
            return userCatalog.IsUsable();
        }
    }
}
