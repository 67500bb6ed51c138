/*
 * Shows whether HTML export should save each page separately, using a combo whose index 0 means
 * yes. The choice lives in the static IsSavePerPage, so it carries over to the next time the
 * dialog is opened in the same process.
 */
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Hword.Dlg
{
    public class HtmlPlusExportTypeDlg : Talretec.Office.Dlg.ParameterSetDlg
    {
        /// <summary>
        /// Static, so every instance of the dialog reads and writes the same flag.
        /// </summary>
        public static bool IsSavePerPage { get; set; }

        public HtmlPlusExportTypeDlg(Engine engine)
           : base(engine, "hword_new_html_export_option.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            Talretec.Controls.Widgets.Combo combo = Find("IDC_ENABLE_SAVE_PER_PAGE", true) as Talretec.Controls.Widgets.Combo;
            // Index 0 shows saving per page and index 1 shows a single output.
            combo.SelectedIndex = IsSavePerPage ? 0 : 1;
        }

        protected override void OnOK()
        {
            Talretec.Controls.Widgets.Combo combo = Find("IDC_ENABLE_SAVE_PER_PAGE", true) as Talretec.Controls.Widgets.Combo;
            // The flag is set only when OK is pressed, so cancelling keeps the previous value.
            IsSavePerPage = ( ( combo.SelectedIndex == 0 ) ? 1 : 0 ) != 0;

            base.OnOK();
        }

        public enum ItemId : int
        {
            None = -1,
            IDC_ENABLE_SAVE_PER_PAGE = 0,
        }

        public enum SetId : int
        {
            Main = 0,
        }
    }
}
