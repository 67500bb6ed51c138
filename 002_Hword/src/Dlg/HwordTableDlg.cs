/*
 * Holds four table-related dialogs built on ParameterSetDlg; most of them bind controls from their
 * layout XML to items of the parameter set. InsertTableDlg binds the column count, row count and
 * fit choice. It enables the width controls from the fit radio and the auto-width check, and on OK
 * it stores -1 as the width when auto width is checked. FormatMultistageAllOptionDlg is not bound
 * to the set: the caller fills three position properties, the spins start from them, and OK copies
 * the spin values back. SplitCellDlg asks the active frame's marker whether a split is possible,
 * then either warns or accepts. ConvertTableToTextDlg binds the separator choice, the custom
 * separator text and a nested-table option.
 */
using System;

using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using Hword.Util;

namespace Hword.Dlg
{
    /// <summary>
    /// Insert-table dialog. Set items are addressed as offsets from SetId.Main: 0 columns, 1 rows,
    /// 2 fit mode, 4 width, 5 default-width flag.
    /// </summary>
    public class InsertTableDlg : ParameterSetDlg
    {
        /// <summary>
        /// Member names serve as control ids for Find. The set items are addressed separately, by
        /// SetId offsets.
        /// </summary>
        public enum ItemId
        {
            None = -1,
            IDC_ColCount = 0,
            IDC_RowCount,
            IDC_AutoFit,
            IDC_AutoFitAuto,
            IDC_AutoFitWidth,
            IDC_DefaultWidth,
        }


        public enum SetId
        {
            Main = 0,
        }

        public InsertTableDlg(Engine engine) :
            base(engine, "common_insert_table_dlg_hword.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            InitComponent();
        }

        /// <summary>
        /// Gives the column spin the initial keyboard focus when it exists.
        /// </summary>
        protected override void OnInitFocus()
        {
            var colspin = this.Find("IDC_TableColumn") as Talretec.Controls.Widgets.Widget;
            if (colspin != null)
                colspin.Focus();
        }

        private void InitComponent()
        {
            InitTableRowCols();
            InitAutoFit();
        }

        /// <summary>
        /// The columns go to item 0 and the rows to item 1. Neither is bound unless both spins are
        /// found.
        /// </summary>
        private void InitTableRowCols()
        {
            Talretec.Controls.Widgets.Spin colspin = Find("IDC_TableColumn") as Talretec.Controls.Widgets.Spin;
            Talretec.Controls.Widgets.Spin rowspin = Find("IDC_TableRow") as Talretec.Controls.Widgets.Spin;
            if (colspin != null && rowspin != null)
            {
                Binder.BindNumberEdit(colspin, Set, (int)SetId.Main, 5);
                Binder.BindNumberEdit(rowspin, Set, (int)SetId.Main + 1, 5);
            }
        }

        /// <summary>
        /// Wires and binds the fit controls only when all five are present. It then applies the
        /// initial enabling from the loaded fit mode.
        /// </summary>
        private void InitAutoFit()
        {
            Talretec.Controls.Widgets.Radio radioFitWindow = Find("IDC_FixedWidth") as Talretec.Controls.Widgets.Radio;
            Talretec.Controls.Widgets.Radio radioFitContent = Find("IDC_AutoFitWindow") as Talretec.Controls.Widgets.Radio;

            Talretec.Controls.Widgets.Check checkFitAutoWidth = Find(ItemId.IDC_AutoFitAuto.ToString()) as Talretec.Controls.Widgets.Check;
            Talretec.Controls.Widgets.Spin spinAutoWidth = Find("IDC_TableAutoWidth") as Talretec.Controls.Widgets.Spin;

            Talretec.Controls.Widgets.Check checkDefultWidth = Find(ItemId.IDC_DefaultWidth.ToString()) as Talretec.Controls.Widgets.Check;

            if (radioFitWindow != null && radioFitContent != null && checkFitAutoWidth != null && spinAutoWidth != null && checkDefultWidth != null)
            {
                radioFitWindow.Commanding += AutoFitRadio_Commanding;
                radioFitContent.Commanding += AutoFitRadio_Commanding;

                checkFitAutoWidth.Commanding += AutoFitWidthCheck_Commanding;

                // 창크기에 맞춤?, 내용에 맞게 자동, 고정된 너비는 에 -1값이 있으면 디폴트
                if (Set.GetInt((int)SetId.Main + 4) == -1)
                {
                    // A stored width of -1 means automatic width. Before the spin is bound, it is
                    // replaced with 0 and the auto-width check is ticked instead. OnOK writes the
                    // -1 back. So a stored -1 shows as 0 with the check on, and it returns as -1
                    // if the check stays on.
                    Set.SetInt((int)SetId.Main + 4, (int)SetId.Main + 5, 0);
                    checkFitAutoWidth.IsChecked = true;
                }
                else
                {
                    checkFitAutoWidth.IsChecked = false;
                }

                // Both radios are bound to item 2, which holds the selected fit mode.
                Binder.BindSelect(radioFitWindow, Set, (int)SetId.Main + 2, 5);
                Binder.BindSelect(radioFitContent, Set, (int)SetId.Main + 2, 5);

                Binder.BindNumberEdit(spinAutoWidth, Set, (int)SetId.Main + 4, 5);
                Binder.BindCheck(checkDefultWidth, Set, (int)SetId.Main + 5, false);

                // Runs after binding, so item 2 already holds the loaded fit mode.
                AdjustAutoWidthOption();
            }
        }

        private void AutoFitRadio_Commanding(object sender, EventArgs e)
        {
            AdjustAutoWidthOption();
        }

        private void AutoFitWidthCheck_Commanding(object sender, EventArgs e)
        {
            AdjustWidthControl();
        }

        /// <summary>
        /// Reads the fit mode from set item 2, not from the radios, so the bound value must already
        /// reflect the click. Mode 0 enables the auto-width check and lets it decide the spin. Mode
        /// 1 disables both controls. Any other value leaves them as they are.
        /// </summary>
        private void AdjustAutoWidthOption()
        {
            Talretec.Controls.Widgets.Check checkFitAutoWidth = Find(ItemId.IDC_AutoFitAuto.ToString()) as Talretec.Controls.Widgets.Check;
            Talretec.Controls.Widgets.Spin spinAutoWidth = Find("IDC_TableAutoWidth") as Talretec.Controls.Widgets.Spin;

            if (checkFitAutoWidth == null || spinAutoWidth == null)
                return;
            switch (Set.GetInt((int)SetId.Main + 2))
            {
                case 0:
                    checkFitAutoWidth.IsEnabled = true;
                    AdjustWidthControl();
                    break;
                case 1:
                    checkFitAutoWidth.IsEnabled = false;
                    spinAutoWidth.IsEnabled = false;
                    break;
            }
        }

        /// <summary>
        /// The width spin is enabled exactly when the auto-width check is not ticked. A null
        /// (indeterminate) check state counts as not ticked.
        /// </summary>
        private void AdjustWidthControl()
        {
            Talretec.Controls.Widgets.Check checkFitAutoWidth = Find(ItemId.IDC_AutoFitAuto.ToString()) as Talretec.Controls.Widgets.Check;
            Talretec.Controls.Widgets.Spin spinAutoWidth = Find("IDC_TableAutoWidth") as Talretec.Controls.Widgets.Spin;

            if (checkFitAutoWidth != null && spinAutoWidth != null)
            {
                if (checkFitAutoWidth.IsChecked == true)
                    spinAutoWidth.IsEnabled = false;
                else
                    spinAutoWidth.IsEnabled = true;
            }
        }

        /// <summary>
        /// Before the base accepts, a ticked auto-width check overwrites item 4 with -1, written as
        /// an unsigned value. This restores the marker that InitAutoFit turned into 0.
        /// </summary>
        protected override void OnOK()
        {
            Talretec.Controls.Widgets.Check checkFitAutoWidth = Find(ItemId.IDC_AutoFitAuto.ToString()) as Talretec.Controls.Widgets.Check;
            if (checkFitAutoWidth != null)
            {
                if (checkFitAutoWidth.IsChecked == true)
                    Set.SetUInt((int)SetId.Main + 4, (int)SetId.Main + 5, unchecked((uint)-1));
            }

            base.OnOK();
        }
    }

    /// <summary>
    /// The caller sets the three position properties before the dialog is shown and reads them back
    /// after OK. The spins are never bound to the parameter set.
    /// </summary>
    public class FormatMultistageAllOptionDlg : ParameterSetDlg
    {
        Spin numberPosition;
        Spin textPosition;
        Spin addedTextPosition;

        public double NumberPosition { get; set; }
        public double TextPosition { get; set; }
        public double AddedTextPosition { get; set; }

        public FormatMultistageAllOptionDlg(Engine engine) :
            base(engine, "hword_format_multistage_all_option_dlg.xml")
        {
        }

        /// <summary>
        /// Copies the spin values into the properties before the base closes the dialog.
        /// </summary>
        protected override void OnOK()
        {
            NumberPosition = numberPosition.Value;
            TextPosition = textPosition.Value;
            AddedTextPosition = addedTextPosition.Value;

            base.OnOK();
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            numberPosition = Find("IDC_PosNumber") as Spin;
            if (numberPosition != null)
            {
                // All three spins get the same symmetric range: -559 to 559 passed through
                // ConvertMilliToTwip. The caller-supplied value is then applied.
                numberPosition.Min = HwordUnitConverter.ConvertMilliToTwip(-559);
                numberPosition.Max = HwordUnitConverter.ConvertMilliToTwip(559);
                numberPosition.Value = NumberPosition;
            }

            textPosition = Find("IDC_PosText") as Spin;
            if (textPosition != null)
            {
                textPosition.Min = HwordUnitConverter.ConvertMilliToTwip(-559);
                textPosition.Max = HwordUnitConverter.ConvertMilliToTwip(559);
                textPosition.Value = TextPosition;
            }

            addedTextPosition = Find("IDC_PosAddedText") as Spin;
            if (addedTextPosition != null)
            {
                addedTextPosition.Min = HwordUnitConverter.ConvertMilliToTwip(-559);
                addedTextPosition.Max = HwordUnitConverter.ConvertMilliToTwip(559);
                addedTextPosition.Value = AddedTextPosition;
            }
        }
    }

    /// <summary>
    /// Split-cell dialog. Item 0 holds the column count and item 1 the row count.
    /// </summary>
    public class SplitCellDlg : ParameterSetDlg
    {
        public enum ItemId
        {
            None = -1,
            IDC_Cols = 0,
            IDC_Rows,
        }

        public enum SetId
        {
            Main = 0,
        }

        public SplitCellDlg(Engine engine) :
            base(engine, "common_split_cell_dlg_hword.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            InitComponent();
        }

        private void InitComponent()
        {
            Spin rowSpin = Find("IDC_RowCount") as Spin;
            Spin colSpin = Find("IDC_ColumnCount") as Spin;
            if (rowSpin != null && colSpin != null)
            {
                // Rows are bound to item 1 and columns to item 0, the same layout that
                // InsertTableDlg uses.
                Binder.BindNumberEdit(rowSpin, Set, (int)SetId.Main + 1, 5);
                Binder.BindNumberEdit(colSpin, Set, (int)SetId.Main + 0, 5);
            }
        }

        /// <summary>
        /// Asks the active frame's marker whether the spin counts can be applied. colFixed and
        /// rowFixed come back through ref and are used in the warning text. Codes 3 to 7 show a
        /// warning and keep the dialog open, because base.OnOK is not called. Any other code
        /// accepts the dialog.
        /// </summary>
        protected override void OnOK()
        {
            Spin rowSpin = Find("IDC_RowCount") as Spin;
            Spin colSpin = Find("IDC_ColumnCount") as Spin;
            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            int rowCount = 0;
            int colCount = 0;
            int colFixed = 0;
            int rowFixed = 0;

            rowCount = (int)rowSpin.Value;
            colCount = (int)colSpin.Value;

            int CanSplitCell = activeFrame.Marker.CanSplitCell(rowCount, colCount, ref colFixed, ref rowFixed);

            if (rowSpin != null && colSpin != null)
            {
                switch (CanSplitCell)
                {
                    // Codes 3 and 7 quote rowFixed, and codes 4 and 5 quote colFixed. Code 6 uses
                    // the divisor message with colFixed alone.
                    case 3:
                        string strTitle3 = HwordApp.StringManager.GetString("IDS_SplitCell");
                        string strMessage3 = string.Format(HwordApp.StringManager.GetFormatString("IDS_TABLE_ADD_CELL_ERROR"), 1, rowFixed);
                        HwordApp.Framework.ShowMessageBox(strMessage3, strTitle3, (int)MB_TYPE.MB_OK | (int)MB_ICONST.MB_ICONEXCLAMATION);
                        break;
                    case 4:
                        string strTitle4 = HwordApp.StringManager.GetString("IDS_SplitCell");
                        string strMessage4 = string.Format(HwordApp.StringManager.GetFormatString("IDS_TABLE_SEPERATE_BETWEEN"), 1, colFixed);
                        HwordApp.Framework.ShowMessageBox(strMessage4, strTitle4, (int)MB_TYPE.MB_OK | (int)MB_ICONST.MB_ICONEXCLAMATION);
                        break;
                    case 7:
                        string strTitle7 = HwordApp.StringManager.GetString("IDS_SplitCell");
                        string strMessage7 = string.Format(HwordApp.StringManager.GetFormatString("IDS_TABLE_SEPERATE_BETWEEN"), 1, rowFixed);
                        HwordApp.Framework.ShowMessageBox(strMessage7, strTitle7, (int)MB_TYPE.MB_OK | (int)MB_ICONST.MB_ICONEXCLAMATION);
                        break;
                    case 5:
                        string strTitle5 = HwordApp.StringManager.GetString("IDS_SplitCell");
                        string strMessage5 = string.Format(HwordApp.StringManager.GetFormatString("IDS_TABLE_SEPERATE_BETWEEN"), 1, colFixed);
                        HwordApp.Framework.ShowMessageBox(strMessage5, strTitle5, (int)MB_TYPE.MB_OK | (int)MB_ICONST.MB_ICONEXCLAMATION);
                        break;
                    case 6:
                        string strTitle6 = HwordApp.StringManager.GetString("IDS_SplitCell");
                        string strMessage6 = string.Format(HwordApp.StringManager.GetFormatString("IDS_TABLE_SEPERATE_DIVISOR"), colFixed);
                        HwordApp.Framework.ShowMessageBox(strMessage6, strTitle6, (int)MB_TYPE.MB_OK | (int)MB_ICONST.MB_ICONEXCLAMATION);
                        break;
                    default:
                        // Any other code accepts the dialog. The spins' Cur values are then stored
                        // as rows in item 1 and columns in item 0.
                        base.OnOK();
                        Set.SetInt((int)SetId.Main + 1, 5, (int)rowSpin.Cur);
                        Set.SetInt((int)SetId.Main + 0, 5, (int)colSpin.Cur);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Dialog for converting a table to text. Item 0 holds the separator choice, item 1 the custom
    /// separator text and item 2 the nested-table option.
    /// </summary>
    public class ConvertTableToTextDlg : ParameterSetDlg
    {
        public enum ItemId
        {
            None = -1,
            IDC_RADIO_Paragraph = 0,
            IDC_EDIT_Others,
            IDC_CHECK_TableInTable,
        }

        public enum SetId
        {
            Main = 0,
        }

        /// <summary>
        /// These are the separator values stored in item 0. The paragraph radio's SelectedIndex is
        /// compared against them.
        /// </summary>
        public const int SEPARATOR_PARAGRAPH = 0;
        public const int SEPARATOR_TAB = 1;
        public const int SEPARATOR_COMMA = 2;
        public const int SEPARATOR_ETC = 3;

        public ConvertTableToTextDlg(Engine engine) :
            base(engine, "hword_convert_table_to_text_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            InitComponent();
            InitEnable();
        }

        private void InitComponent()
        {
            Radio paragraphRadio = Find(ItemId.IDC_RADIO_Paragraph.ToString()) as Radio;
            if (paragraphRadio != null)
            {
                // Only the paragraph radio is looked up and bound. Its selection value drives item
                // 0 and the nested-table enabling.
                Binder.BindSelect(paragraphRadio, Set, (int)SetId.Main + 0, 5);
                paragraphRadio.Commanding += SeparatorRadio_Commanding;
            }

            Edit etcEdit = Find(ItemId.IDC_EDIT_Others.ToString()) as Edit;
            if (etcEdit != null)
            {
                Binder.BindEdit(etcEdit, Set, (int)SetId.Main + 1, false);
                etcEdit.TextChanged += etcEdit_TextChanged;
            }

            Check tableInTable = Find(ItemId.IDC_CHECK_TableInTable.ToString()) as Check;
            if (tableInTable != null)
            {
                Binder.BindCheck(tableInTable, Set, (int)SetId.Main + 2, false);
            }
        }

        /// <summary>
        /// Typing custom separator text selects the other-separator radio. If that radio was not
        /// already checked, it also stores SEPARATOR_ETC in item 0 directly.
        /// </summary>
        void etcEdit_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        { 
            Radio etcRadio = Find("IDC_RADIO_Others") as Radio;
            if (etcRadio != null)
                if (etcRadio.IsChecked == false)
                {
                    etcRadio.IsChecked = true;
                    Set.SetInt((int)SetId.Main + 0, 5, SEPARATOR_ETC);
                }
        }
        
        private void InitEnable()
        {
            SetEnable(Find(ItemId.IDC_RADIO_Paragraph.ToString()) as Radio);
        }

        /// <summary>
        /// Acts only when given the paragraph radio. It enables the nested-table check when the
        /// selected index is SEPARATOR_PARAGRAPH and disables it otherwise. A null view or any
        /// other view does nothing.
        /// </summary>
        private void SetEnable(Talretec.Controls.Views.View view, bool? isEnable = null)
        {
            if (view == null)
                return;
            if (view.Id.Equals(ItemId.IDC_RADIO_Paragraph.ToString()))
            {
                Radio paragraphRadio = view as Radio;
                if (paragraphRadio != null)
                {
                    Check tableInTable = Find(ItemId.IDC_CHECK_TableInTable.ToString()) as Check;
                    if (tableInTable != null)
                        tableInTable.IsEnabled = (((ITalretecSelectable)paragraphRadio).SelectedIndex == SEPARATOR_PARAGRAPH) ? true : false;
                }
            }
        }

        /// <summary>
        /// Passes the clicked radio on. A sender that is not a Radio becomes null and is ignored.
        /// </summary>
        void SeparatorRadio_Commanding(object sender, EventArgs e)
        {
            SetEnable(sender as Talretec.Controls.Widgets.Radio, null);
        }
    }
}
