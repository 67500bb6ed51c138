namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Asks once whether usability and error data may be collected: OK agrees, cancel declines;
    /// the program stores the answer in its log options.
    /// </summary>
    public class UsabilityDataDlg : Talretec.Controls.Views.Dialog
    {
        public UsabilityDataDlg(Talretec.Controls.Engine engine)
            : base(engine, "common_usability_data_dlg.xml")
        {
        }
    }
}
