// Stand-in for the engine's section columns: the columns action's defaults, a new document's single column across the text width of its page, and the default character width the dialogs' spins count characters in.
using TalretecParameterSetModule;

namespace HwordAppModule
{
    public partial class HwordMarkerProxy
    {
        /// <summary>
        /// The word processor's columns action (ColumnConfigDlg; the stand-in's own number).
        /// </summary>
        internal const int ColumnsAction = 60123;

        /// <summary>
        /// The width text takes on a page: a Letter page (12240 twips) less its 1-inch margins.
        /// </summary>
        internal const int TextWidth = 12240 - 2 * 1440;

        /// <summary>
        /// Apply-to values of the columns action (ColumnConfigDlg.ApplyTo): this point forward and
        /// the whole document.
        /// </summary>
        private const int ApplyToNewSection = 529;
        private const int ApplyToAllSections = 532;

        /// <summary>
        /// The columns action's defaults, for a document without a selection: the first preset
        /// (512, one column), no line between (513), applied to the whole document (514) out of
        /// the whole document and this point forward (515), one column (516) as wide as the text
        /// (517) with no spacing after it (518, -1), the text width (519), equal columns (520),
        /// no new column started (521).
        /// </summary>
        internal bool GetColumnsDefault(TalretecParameterSet set)
        {
            TalretecParameterArray applyTo = new TalretecParameterArray(2);
            applyTo.SetInt(0, (long)TalretecTypeEnum.Int, ApplyToAllSections);
            applyTo.SetInt(1, (long)TalretecTypeEnum.Int, ApplyToNewSection);
            TalretecParameterArray widths = new TalretecParameterArray(1);
            widths.SetInt(0, (long)TalretecTypeEnum.Int, TextWidth);
            TalretecParameterArray spacings = new TalretecParameterArray(1);
            spacings.SetInt(0, (long)TalretecTypeEnum.Int, -1);

            set.SetInt(512, 522);
            set.SetInt(513, 0);
            set.SetInt(514, ApplyToAllSections);
            set.SetItemArray(515, applyTo);
            set.SetInt(516, 1);
            set.SetItemArray(517, widths);
            set.SetItemArray(518, spacings);
            set.SetInt(519, TextWidth);
            set.SetInt(520, 1);
            set.SetInt(521, 0);
            return true;
        }

        /// <summary>
        /// The width of one character of the Normal style's 10-point font, in twips.
        /// </summary>
        public object GetDefaultCharWidth()
        {
            return 200;
        }
    }
}
