/*
 * Only sets WorkspaceId to "IDC_WS_Style"; all checked-state behaviour comes from
 * HwordWorkspaceCheckedUpdater.
 */
using Talretec.Controls.Widgets;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;
using Talretec.Controls;
using HwordAppModule;

namespace Hword.Updater.Style
{
    internal class OpenFormatStyleWSUpdater : HwordWorkspaceCheckedUpdater
    {
        public OpenFormatStyleWSUpdater()
        {
            WorkspaceId = "IDC_WS_Style";
        }
    }
}
