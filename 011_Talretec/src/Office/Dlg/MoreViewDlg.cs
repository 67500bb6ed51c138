namespace Talretec.Office.Dlg
{
    /// <summary>
    /// The options dialog's "more view" page, shown modally from the view tab.
    /// </summary>
    public class MoreViewDlg : Talretec.Controls.Views.Dialog
    {
        public MoreViewDlg(Talretec.Controls.Engine engine)
            : base(engine, "common_more_view_dlg.xml")
        {
        }
    }
}
