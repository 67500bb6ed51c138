namespace Talretec.Office.Dlg
{
    /// <summary>
    /// The add-on manager, shown modally from the tools menu.
    /// </summary>
    public class AddonManagerDlg : Talretec.Controls.Views.Dialog
    {
        public AddonManagerDlg(Talretec.Controls.Engine engine)
            : base(engine, "common_addon_manager_dlg.xml")
        {
        }
    }
}
