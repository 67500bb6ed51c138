using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;

namespace Hword.Dlg
{
    /// <summary>
    /// Asks which series of the selected chart a trend line (or error bar) is added to: the
    /// series are listed in IDC_SeriesList and the chosen position is item 0.
    /// </summary>
    public class AddTrendlineDlg : ParameterSetDlg
    {
        public enum ItemId
        {
            IDC_SeriesList = 0
        }

        private readonly int setId;
        private readonly bool isTrendline;

        /// <param name="setId">The engine set the dialog's set belongs to.</param>
        /// <param name="isTrendline">A trend line (true) or an error bar (false) is added.</param>
        public AddTrendlineDlg(Talretec.Controls.Engine engine, int setId, bool isTrendline)
            : base(engine, "hword_add_trendline_dlg.xml")
        {
            this.setId = setId;
            this.isTrendline = isTrendline;
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            if (Set == null)
            {
                Set = new TalretecParameterSetModule.TalretecParameterSet(setId);
            }

            Caption = Engine.StringManager.GetString(isTrendline ? "IDS_AddTrendline" : "IDS_AddErrorBar", false);
            List list = Find(ItemId.IDC_SeriesList.ToString(), true) as List;
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (list != null && frame != null)
            {
                int count = frame.FrameProxy.GetUIHelper().GetChartSeriesCount();
                for (int i = 0; i < count; i++)
                {
                    list.Add(new Talretec.Controls.Data(Engine.StringManager.GetString("IDS_Series", false) + " " + (i + 1)));
                }
            }
            if (!Set.ItemExist((long)ItemId.IDC_SeriesList))
            {
                Set.SetInt((long)ItemId.IDC_SeriesList, 0);
            }
            Binder.BindSelect(list, Set, (long)ItemId.IDC_SeriesList, 4);
        }
    }
}
