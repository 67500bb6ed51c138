/*
 * Runs the dialog that turns selected text into a table, binding its column, row, width and
 * separator controls to items 0 to 6 of the parameter set. When the separator radio or the Others
 * text changes, the handlers ask HwordApp.Marker.GetTextToTableStatus for row and column counts,
 * write them to the spins and to items 0 and 1, and keep them as a baseline in initRow and
 * initCol. The column spin is held at or above that baseline. The width radio and the auto check
 * decide together whether the column-width spin is enabled.
 */
using System;

using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using Hwp = HwordAppModule;


namespace Hword.Dlg
{
    public class TextToTableDlg : ParameterSetDlg
    {
        public enum SetId
        {
            Main = 0,
        }

        /// <summary>
        /// Each value matches the item index used with Binder and Set below; for example,
        /// IDC_EDIT_Others is item 6.
        /// </summary>
        public enum ItemId
        {
            None = -1,

            IDC_SPIN_NumberOfColumns = 0,
            IDC_SPIN_NumberOfRows = 1,
            IDC_RADIO_ColumnWidthFixed = 2,
            IDC_CHECK_uto = 3,
            IDC_SPIN_NumberOfColumnWidth = 4,
            IDC_RADIO_Paragraphs = 5,
            IDC_EDIT_Others = 6,
        }

        public const int SEPARATOR_PARAGRAPH = 0;
        public const int SEPARATOR_TAB = 1;
        public const int SEPARATOR_COMMA = 2;
        public const int SEPARATOR_ETC = 3;

        private int initParagraphId;
        /// <summary>
        /// Baseline counts from the last separator query; ColSpin_TextChanged will not let the
        /// column count drop below initCol.
        /// </summary>
        private int initRow;
        private int initCol;

        public TextToTableDlg(Engine engine)
            : base(engine, "hword_convert_text_to_table_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            InitComponent();
            InitEnable();
        }

        void InitComponent()
        {
            Spin spin = Find("IDC_SPIN_NumberOfColumns", true) as Spin;

            if (spin != null)
            {
                Binder.BindNumberEdit(spin, Set, 0, 9);
                spin.Commanding += ColSpin_Commanding;
                spin.TextChanged += ColSpin_TextChanged;
            }

            Spin spinNoR = Find("IDC_SPIN_NumberOfRows", true) as Spin;

            if (spinNoR != null)
            {
                Binder.BindNumberEdit(spinNoR, Set, 1, 9);
                // The row spin is read-only for the user; its value is only written from marker
                // queries.
                spinNoR.IsEnabled = false;
            }
            Radio radio = Find("IDC_RADIO_ColumnWidthFixed", true) as Radio;
            if (radio != null)
            {
                Binder.BindSelect(radio, Set, 2, 4);
                radio.Commanding += AutoFitRadio_Commanding;
            }
            Check checkRadio = Find("IDC_CHECK_uto", true) as Check;
            if (checkRadio != null)
            {
                Binder.BindCheck(checkRadio, Set, 3);
                checkRadio.Commanding += AutoCheck_Commanding;
            }
            Spin spinNoCW = Find("IDC_SPIN_NumberOfColumnWidths", true) as Spin;
            if (spinNoCW != null)
            {
                Binder.BindNumberEdit(spinNoCW, Set, 4, 9);
            }

            // The baselines are read before the separator controls are bound, so the first column
            // edit is compared against the counts the set started with.
            initParagraphId = Set.GetInt(5);
            initRow = Set.GetInt(1);
            initCol = Set.GetInt(0);

            Radio radioSep = Find("IDC_RADIO_Paragraphs", true) as Radio;
            if (radioSep != null)
            {
                Binder.BindSelect(radioSep, Set, 5, 4);
                radioSep.Commanding += SeparatorRadio_Commanding;
            }
            Edit edit = Find("IDC_EDIT_Others", true) as Edit;
            if (edit != null)
            {
                Binder.BindEdit(edit, Set, 6);
                edit.TextChanged += SeparatorEdit_TextChanged;
            }
        }

        /// <summary>
        /// Gives the width spin the same initial enabled state that AutoCheck_Commanding gives it
        /// later: it is enabled only while item 3 (auto) is 0.
        /// </summary>
        private void InitEnable()
        {
            Spin spinNoCW = Find("IDC_SPIN_NumberOfColumnWidths", true) as Spin;
            if (spinNoCW != null)
            {
                spinNoCW.IsEnabled = Set.GetInt(3) == 0;
            }
        }
        /// <summary>
        /// Clamps the column count to the baseline. With initCol 3, typing 2 resets the spin to 3
        /// and writes 3 to item 0.
        /// </summary>
        private void ColSpin_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            Spin spinCol = sender as Spin;
            if (spinCol != null)
            {
                int newCol = (int)spinCol.CurValue;
                if(newCol < initCol)
                {
                    spinCol.Cur = initCol;
                    Set.SetUInt(0, 9, initCol);
                }
            }
        }
        /// <summary>
        /// Recomputes the row count for the chosen column count. GetSeparator returns a char, so
        /// here it is used as its code.
        /// </summary>
        private void ColSpin_Commanding(object sender, EventArgs e)
        {
            Spin spinCol = sender as Spin;
            Spin spinRow = Find("IDC_SPIN_NumberOfRows", true) as Spin;
            int separator = GetSeparator(false);

            // A separator of 10 is '\n', the paragraph case. In that case rows are always
            // re-queried. For other separators rows are re-queried only when the column count is
            // at or below the baseline.
            if (spinCol.Cur <= initCol || (separator == 10 && spinCol.Cur > initCol))
            {
                int col = (int)spinCol.Value;
                int row = 0;
                // The column count goes in from the spin's Value and row starts at 0. Only row is
                // read back and shown.
                HwordApp.Marker.GetTextToTableStatus(ref row, ref col, ref separator);

                spinRow.Cur = row;
                Set.SetUInt(1, 9, row);
            }
        }
        /// <summary>
        /// The auto check is usable only with fixed width. The width spin also needs fixed width
        /// and the check cleared.
        /// </summary>
        private void AutoFitRadio_Commanding(object sender, EventArgs e)
        {
            ITalretecSelectEditable radioEdit = sender as ITalretecSelectEditable;
            if (radioEdit != null)
            {
                bool bChecked = radioEdit.SelectedIndex == (int)Hwp.WORD_TEXT_COLUMN_WIDTH.wWidthFixed;
                Check check = Find("IDC_CHECK_uto", true) as Check;
                if (check != null)
                {
                    check.IsEnabled = bChecked;
                }
                Spin spinNoCW = Find("IDC_SPIN_NumberOfColumnWidths", true) as Spin;
                if (spinNoCW != null && check != null)
                {
                    spinNoCW.IsEnabled = bChecked == true && check.IsChecked == false;
                }
            }
        }
        private void AutoCheck_Commanding(object sender, EventArgs e)
        {
            ITalretecCheckable ckeck = sender as ITalretecCheckable;
            if (ckeck != null)
            {
                Spin spinNoCW = Find("IDC_SPIN_NumberOfColumnWidths", true) as Spin;
                if (spinNoCW != null)
                {
                    spinNoCW.IsEnabled = ckeck.IsChecked == false;
                }
            }
        }
        /// <summary>
        /// Queries row and column counts for the given separator, starting both at 0, and writes
        /// the results to whichever spins exist and to items 0 and 1.
        /// </summary>
        private void UpdateRowColSpin(Spin rowSpin, Spin colSpin, char separator)
        {
            int row = 0;
            int col = 0;
            int sep = (int)separator;

            HwordApp.Marker.GetTextToTableStatus(ref row, ref col, ref sep);

            if (colSpin != null)
            {
                colSpin.Cur = col;
            }
            if (rowSpin != null)
            {
                rowSpin.Cur = row;
            }
            Set.SetUInt(0, 9, col);
            Set.SetUInt(1, 9, row);
        }
        /// <summary>
        /// Maps the selected separator radio to a character: paragraph gives '\n', comma gives ',',
        /// tab gives '\t', and any other choice gives the first character of the Others edit.
        /// </summary>
        private char GetSeparator(bool isRadioCommanding)
        {
            ITalretecSelectEditable radio = Find("IDC_RADIO_Paragraphs", true) as ITalretecSelectEditable;
            char chSep = '\n';

            if (radio.SelectedIndex != (int)Hwp.WORD_TEXT_SEPARATOR.wSeparatorParagraph)
            {
                if (radio.SelectedIndex == (int)Hwp.WORD_TEXT_SEPARATOR.wSeparatorComma)
                {
                    chSep = ',';
                }
                else if (radio.SelectedIndex == (int)Hwp.WORD_TEXT_SEPARATOR.wSeparatorTab)
                {
                    chSep = '\t';
                }
                else
                {
                    Edit edit = Find("IDC_EDIT_Others", true) as Edit;
                    if (edit != null)
                    {
                        // Focus moves to the edit only when the user has just picked the radio,
                        // not when the column spin handler calls this method.
                        if(isRadioCommanding == true)
                        {
                            edit.Focus();
                        }

                        // An empty Others text leaves the '\n' default, so it behaves like the
                        // paragraph separator.
                        if (edit.Text.Length > 0)
                        {
                            chSep = edit.Text[0];
                        }
                    }
                }
            }

            return chSep;
        }
        private void SeparatorRadio_Commanding(object sender, EventArgs e)
        {
            Spin spinNoC = Find("IDC_SPIN_NumberOfColumns", true) as Spin;
            Spin spinNoR = Find("IDC_SPIN_NumberOfRows", true) as Spin;
            char separator = GetSeparator(true);

            UpdateRowColSpin(spinNoR, spinNoC, separator);

            // This must follow UpdateRowColSpin, because it takes the counts that call just wrote
            // as the new baseline.
            initRow = (int)spinNoR.Cur;
            initCol = (int)spinNoC.Cur;

            if(spinNoC != null)
            {
                spinNoC.Value = initCol;
            }
            if(spinNoR != null)
            {
                spinNoR.Value = initRow;
            }
        }
        private void SeparatorEdit_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            ITalretecTextEditable edit = sender as ITalretecTextEditable;
            if(edit != null)
            {
                // Typing in Others re-queries counts with its first character and resets the
                // baselines from items 0 and 1. Clearing the text skips the query.
                if(edit.Text.Length > 0)
                {
                    Spin spinNoC = Find("IDC_SPIN_NumberOfColumns", true) as Spin;
                    Spin spinNoR = Find("IDC_SPIN_NumberOfRows", true) as Spin;
                    UpdateRowColSpin(spinNoR, spinNoC, edit.Text[0]);
                    initRow = Set.GetInt(1);
                    initCol = Set.GetInt(0);
                }
                // Any edit, including clearing the text, selects the "other" separator radio.
                ITalretecSelectEditable radio = Find("IDC_RADIO_Paragraphs", true) as ITalretecSelectEditable;
                if(radio != null)
                {
                    radio.SelectedIndex = (int)Hwp.WORD_TEXT_SEPARATOR.wSeparatorETC;
                }
            }
        }
    }
}
