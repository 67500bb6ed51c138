using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// The zoom dialog of the word processor and the presentation program. Item 0 is the chosen
    /// entry of IDC_ZoomList: 0 to 5 the fixed percentages, 6 page width, 7 whole page, 8 text
    /// width, 9 many pages (IDC_Columns pages side by side, item 3); item 1 the percentage
    /// (IDC_Percent). Picking an entry shows its percentage, which the site works out for the fit
    /// and many-pages entries (without a site they leave the percentage as it is).
    /// </summary>
    public class ZoomDlg_Hword : ParameterSetDlg
    {
        /// <summary>
        /// What the dialog asks its actor: the percentage of a fit entry (6, 7 or 8) and of rows by
        /// columns pages.
        /// </summary>
        public interface IZoomDlgSite
        {
            int ComputeZoomFit(int zoomType);
            int ComputeZoomMultiPage(int row, int col);
        }

        public enum ItemId
        {
            IDC_ZoomList = 0,
            IDC_Percent = 1,
            IDC_Columns = 3
        }

        private const int MultiPage = 9;
        private static readonly int[] Percentages = { 500, 200, 150, 100, 75, 50 };

        public IZoomDlgSite DlgSite { get; set; }

        public ZoomDlg_Hword(Talretec.Controls.Engine engine)
            : base(engine, "common_zoom_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            List list = Find(ItemId.IDC_ZoomList.ToString(), true) as List;
            if (list != null && list.Count == 0)
            {
                foreach (int percent in Percentages)
                {
                    list.Add(new Talretec.Controls.Data(percent + "%"));
                }
                foreach (string caption in new[] { "Page width", "Whole page", "Text width", "Many pages" })
                {
                    list.Add(new Talretec.Controls.Data(caption));
                }
            }
            Binder.BindSelect(list, Set, (long)ItemId.IDC_ZoomList, 4);
            Binder.BindNumberEdit(Find(ItemId.IDC_Percent.ToString(), true) as ITalretecNumberEditable, Set, (long)ItemId.IDC_Percent, 10);
            Binder.BindNumberEdit(Find(ItemId.IDC_Columns.ToString(), true) as ITalretecNumberEditable, Set, (long)ItemId.IDC_Columns, 8);
            if (list != null)
            {
                list.Commanding += (sender, e) => ShowPercent(list.SelectedIndex);
            }
        }

        private void ShowPercent(int index)
        {
            int percent;
            if (index >= 0 && index < Percentages.Length)
            {
                percent = Percentages[index];
            }
            else if (DlgSite != null && index == MultiPage)
            {
                percent = DlgSite.ComputeZoomMultiPage(1, System.Math.Max(1, Set.GetUInt((long)ItemId.IDC_Columns)));
            }
            else if (DlgSite != null && index > Percentages.Length - 1)
            {
                percent = DlgSite.ComputeZoomFit(index);
            }
            else
            {
                return;
            }
            Set.SetFloat((long)ItemId.IDC_Percent, 10, percent);
            ITalretecNumberEditable edit = Find(ItemId.IDC_Percent.ToString(), true) as ITalretecNumberEditable;
            if (edit != null)
            {
                edit.Value = percent;
            }
        }
    }
}
