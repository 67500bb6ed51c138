using Talretec.Controls.Native;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// The launcher's "all applications" panel: the office programs and apps its layout lists.
    /// </summary>
    public class ViewAllAppsPanel : LauncherPanel
    {
        public ViewAllAppsPanel(Talretec.Controls.Engine engine)
            : base(engine, "common_lc_view_all_apps.xml")
        {
        }
    }
}
