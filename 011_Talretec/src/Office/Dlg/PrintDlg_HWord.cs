/*
 * Word processor print dialog bound to a parameter set. OnInitDialog binds the range text and the
 * copy count, and OnOK sends a non-empty range to the CheckPrintRange handlers; the dialog closes
 * only if they leave result true.
 */
using System;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg.Rtf_Dlg;
using TalretecParameterSetModule;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Print dialog of the word processor: the typed page range is checked by the program
    /// (CheckPrintRange) before the dialog closes.
    /// </summary>
    public class PrintDlg_HWord : ParameterSetDlg
    {
        public class CheckPrintRangeEventArgs : EventArgs
        {
            /// <summary>
            /// The range as typed; OnOK never builds these arguments for an empty range.
            /// </summary>
            public string rangeText;
            /// <summary>
            /// Starts true; a handler sets it false to refuse the range and keep the dialog open.
            /// </summary>
            public bool result;

            public CheckPrintRangeEventArgs(string rangeText)
            {
                this.rangeText = rangeText;
                result = true;
            }
        }

        public event EventHandler<CheckPrintRangeEventArgs> CheckPrintRange;

        public PrintDlg_HWord(Talretec.Controls.Engine engine)
            : base(engine, "hword_print_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            if (Set == null)
            {
                // Without a set the dialog makes an empty one, so binding and OnOK always have a
                // set to read.
                Set = new TalretecParameterSet(0);
            }

            Binder.BindEdit(Find("IDC_Range", true) as ITalretecTextEditable, Set, D.Range);
            Binder.BindNumberEdit(Find("IDC_Copies", true) as ITalretecNumberEditable, Set, D.NumberOfCopies, (int)TalretecTypeEnum.UInt);
        }

        protected override void OnOK()
        {
            string range = Set.ItemExist(D.Range) ? Set.GetString(D.Range) : string.Empty;
            // Unlike the presentation dialog, this dialog does not refuse an empty range: the
            // check is skipped and the dialog closes.
            if (!string.IsNullOrEmpty(range))
            {
                CheckPrintRangeEventArgs check = new CheckPrintRangeEventArgs(range);
                CheckPrintRange?.Invoke(this, check);
                if (!check.result)
                {
                    return;
                }
            }

            base.OnOK();
        }
    }
}
