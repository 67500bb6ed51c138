/*
 * Runs the print dialog and the watermark dialog against a parameter set. OnInitDialog fills the
 * printer combo from the installed printers and binds the copy, collation, range, type and quality
 * widgets to the set's items; the watermark dialog also binds its text widgets. Each printer
 * choice goes through SelectPrinter, which writes the set and raises ExecutePrinterList. On OK the
 * dialog checks a typed range through CheckPrintRange, caps the copies at the site's maximum, and
 * passes PDF, collate and copies to CommitPrinterInfo before it closes. PrinterInfoSite may be
 * null; the copy cap and the PDF flag then drop out.
 */
using System;
using System.Drawing.Printing;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg.Rtf_Dlg;
using TalretecParameterSetModule;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// What the print dialog asks the program about the printer it has chosen.
    /// </summary>
    public interface IPrintDlgPrinterInfo
    {
        bool IsExistPrinterInfo();
        /// <summary>
        /// Read once in OnOK as the IsPDF value of CommitPrinterInfo; without a site that value is
        /// false.
        /// </summary>
        bool IsSelectedExtPrintToPDF();
        /// <summary>
        /// OnOK caps the copies at this number when it is above 0; 0 or a negative value sets no
        /// cap.
        /// </summary>
        int GetMaxCopies();
    }

    /// <summary>
    /// Printer states as the printer reports them (Win32 PRINTER_STATUS_* flags).
    /// </summary>
    [Flags]
    public enum PrinterStatusFlag
    {
        /// <summary>
        /// Ready is 0, the absence of every flag, so test it with == rather than HasFlag, which is
        /// true for 0 on any value. The other members are single bits that one status may combine,
        /// for example Paused | PaperOut = 0x11.
        /// </summary>
        Ready = 0,
        Paused = 0x1,
        Error = 0x2,
        PendingDeletion = 0x4,
        PaperJam = 0x8,
        PaperOut = 0x10,
        ManualFeed = 0x20,
        PaperProblem = 0x40,
        Offline = 0x80,
        Busy = 0x200,
        Printing = 0x400,
        NotAvailable = 0x1000,
        Waiting = 0x2000,
        Processing = 0x4000,
        Initializing = 0x8000,
        WarmingUp = 0x10000,
        TonerLow = 0x20000,
        NoToner = 0x40000,
        OutOfMemory = 0x200000,
        DoorOpen = 0x400000,
        PowerSave = 0x1000000
    }

    /// <summary>
    /// A real printer, or a virtual one (a printer driver that writes a file).
    /// </summary>
    public enum PrinterType
    {
        Real = 0,
        Virtual = 1
    }

    /// <summary>
    /// The print quality entries of the dialog.
    /// </summary>
    public enum PrintSetOption
    {
        DefaultQuality = 0,
        NormalQuality = 1,
        DraftQuality = 2
    }

    /// <summary>
    /// What a watermark picture that is not yet in the document is: the previous one, or one to
    /// protect with the document password.
    /// </summary>
    public enum WaterMarkUnComittedState
    {
        Previous = 0,
        Password = 1
    }

    /// <summary>
    /// Print dialog of the presentation program (also its watermark dialog): the installed printers,
    /// copies, collation and the print range, kept in the set under the ids of Rtf_Dlg.D. The
    /// program resolves the chosen printer (ExecutePrinterList), opens its properties
    /// (ExecuteSetting), checks the range (CheckPrintRange) and takes the printer settings on OK
    /// (CommitPrinterInfo).
    /// </summary>
    public class PrintDlg_HShow : ParameterSetDlg
    {
        /// <summary>
        /// SelectPrinter sets Name and resets Status to Ready on each choice in the combo.
        /// </summary>
        public class PrinterInfo
        {
            public string Name { get; set; }
            public PrinterStatusFlag Status { get; set; }
        }

        /// <summary>
        /// The property button raises ExecuteSetting with a fresh instance, so every member arrives
        /// at its default: 0, false and PrinterType.Real.
        /// </summary>
        public class PrinterPropertyDlgArgs : EventArgs
        {
            public int VirtualIndex { get; set; }
            public short DefaultSource { get; set; }
            public bool IsVirtualType { get; set; }
            public PrinterType PrinterType { get; set; }
            public short OldDefaultSource { get; set; }
            public short NewDefaultSource { get; set; }
            public bool IsClickedOkButton { get; set; }
        }

        public class ChangePrintListEventArgs : EventArgs
        {
            public string PrinterName { get; private set; }

            public ChangePrintListEventArgs(string printerName)
            {
                PrinterName = printerName;
            }
        }

        /// <summary>
        /// Result starts true, and a handler that sets it false keeps the dialog open, because OnOK
        /// returns before base.OnOK. OnOK passes 1 and int.MaxValue as the index bounds.
        /// </summary>
        public class CheckPrintRangeEventArgs : EventArgs
        {
            public string Range { get; private set; }
            public int StartIndex { get; private set; }
            public int EndIndex { get; private set; }
            public bool Result { get; set; }

            public CheckPrintRangeEventArgs(string range, int startIndex, int endIndex)
            {
                Range = range;
                StartIndex = startIndex;
                EndIndex = endIndex;
                Result = true;
            }
        }

        /// <summary>
        /// Built in OnOK after the copy cap, so Copies never exceeds a positive GetMaxCopies.
        /// </summary>
        public class CommitPrinterInfoEventArgs : EventArgs
        {
            public bool IsPDF { get; private set; }
            public bool IsCollate { get; private set; }
            public int Copies { get; private set; }

            public CommitPrinterInfoEventArgs(bool isPDF, bool isCollate, int copies)
            {
                IsPDF = isPDF;
                IsCollate = isCollate;
                Copies = copies;
            }
        }

        /// <summary>D.PrintRangeType of a range the user typed (0 all, 1 current, 2 typed).</summary>
        private const int RangeCustom = 2;

        /// <summary>
        /// The IDC_PrinterList combo, or null when the layout has none; its entries follow the
        /// order of PrinterSettings.InstalledPrinters.
        /// </summary>
        private Combo printerCombo;

        public IPrintDlgPrinterInfo PrinterInfoSite { get; set; }

        /// <summary>
        /// Created in the constructor and then changed in place, so the property itself is never
        /// null.
        /// </summary>
        public PrinterInfo SelectedPrinter { get; private set; }

        /// <summary>Whether this is the watermark dialog rather than the print dialog.</summary>
        public bool IsWaterMark { get; private set; }

        public event EventHandler<PrinterPropertyDlgArgs> ExecuteSetting;
        public event EventHandler<ChangePrintListEventArgs> ExecutePrinterList;
        public event EventHandler<CheckPrintRangeEventArgs> CheckPrintRange;
        public event EventHandler<CommitPrinterInfoEventArgs> CommitPrinterInfo;

        /// <summary>
        /// Opens the print layout; the watermark layout needs the two-argument form.
        /// </summary>
        public PrintDlg_HShow(Talretec.Frame.FrameEngine frameEngine)
            : this(frameEngine, false)
        {
        }

        /// <summary>
        /// Both the layout file and the branches in OnInitDialog and OnOK follow isWaterMark, and
        /// the flag cannot change after construction.
        /// </summary>
        public PrintDlg_HShow(Talretec.Frame.FrameEngine frameEngine, bool isWaterMark)
            : base(frameEngine.ControlEngine, isWaterMark ? "common_watermark_dlg.xml" : "common_print_dlg.xml")
        {
            IsWaterMark = isWaterMark;
            SelectedPrinter = new PrinterInfo();
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            // A dialog opened without a set gets an empty one, so the reads and binds below always
            // have a set to work on.
            if (Set == null)
            {
                Set = new TalretecParameterSet(0);
            }

            printerCombo = Find("IDC_PrinterList", true) as Combo;
            if (printerCombo != null)
            {
                // The printer name stored in the set comes first; without one, the name of a new
                // PrinterSettings, which is the system default printer, is used.
                string current = Set.ItemExist(D.PrinterName) ? Set.GetString(D.PrinterName) : new PrinterSettings().PrinterName;
                // selected becomes the index the matching name takes, because Count is read just
                // before that entry is added. With no match, the first printer (index 0) is
                // chosen.
                int selected = 0;
                foreach (string printer in PrinterSettings.InstalledPrinters)
                {
                    if (printer == current)
                    {
                        selected = printerCombo.Count;
                    }
                    printerCombo.Add(new Talretec.Controls.Data(printer));
                }
                // Every later choice in the combo goes through SelectPrinter.
                printerCombo.Commanding += (sender, e) => SelectPrinter(printerCombo.Text);
                // With no installed printer nothing is selected, and PrinterName in the set keeps
                // its old value or stays absent.
                if (printerCombo.Count > 0)
                {
                    printerCombo.SelectedIndex = selected;
                    // Called directly, so the set and the ExecutePrinterList handlers learn the
                    // starting printer before the user touches the combo.
                    SelectPrinter(printerCombo.Text);
                }
            }

            Button property = Find("IDC_PrinterProperty", true) as Button;
            if (property != null)
            {
                // Only raises the event; the dialog opens no window itself and reads nothing back
                // from the arguments.
                property.Commanding += (sender, e) => ExecuteSetting?.Invoke(this, new PrinterPropertyDlgArgs());
            }

            // Copies are stored unsigned; OnOK reads them as int and writes a capped value back as
            // UInt.
            Binder.BindNumberEdit(Find("IDC_Copies", true) as ITalretecNumberEditable, Set, D.NumberOfCopies, (int)TalretecTypeEnum.UInt);
            // Collation starts checked, and OnOK likewise counts a missing Collate item as on.
            Binder.BindCheck(Find("IDC_Collate", true) as ITalretecCheckable, Set, D.Collate, true);
            // PrintRangeType holds 0, 1 or 2; only 2 (RangeCustom) sends the IDC_Range text
            // through CheckPrintRange.
            Binder.BindSelect(Find("IDC_PrintRangeType", true) as ITalretecSelectEditable, Set, D.PrintRangeType, (int)TalretecTypeEnum.UInt);
            Binder.BindEdit(Find("IDC_Range", true) as ITalretecTextEditable, Set, D.Range);
            Binder.BindSelect(Find("IDC_PrintType", true) as ITalretecSelectEditable, Set, D.PrintType, (int)TalretecTypeEnum.UInt);
            Binder.BindSelect(Find("IDC_PrintQuality", true) as ITalretecSelectEditable, Set, D.PrintQuality, (int)TalretecTypeEnum.UInt);
            // Only the watermark layout gets its text, size and transparency items bound.
            if (IsWaterMark)
            {
                Binder.BindEdit(Find("IDC_TextWaterMark", true) as ITalretecTextEditable, Set, D.TextWaterMark);
                Binder.BindNumberEdit(Find("IDC_TextSize", true) as ITalretecNumberEditable, Set, D.TextSize, (int)TalretecTypeEnum.Int);
                Binder.BindNumberEdit(Find("IDC_TextTransparency", true) as ITalretecNumberEditable, Set, D.TextTransparency, (int)TalretecTypeEnum.Int);
            }
        }

        /// <summary>
        /// Records the choice in a fixed order: SelectedPrinter first, then the set's PrinterName
        /// (empty for null), and last the ExecutePrinterList handlers, which therefore already see
        /// the new name in both places.
        /// </summary>
        private void SelectPrinter(string name)
        {
            SelectedPrinter.Name = name;
            SelectedPrinter.Status = PrinterStatusFlag.Ready;
            Set.SetString(D.PrinterName, name ?? string.Empty);
            ExecutePrinterList?.Invoke(this, new ChangePrintListEventArgs(name));
        }

        /// <summary>
        /// Every early return keeps the dialog open. Only input that passes the range check reaches
        /// the copy cap, CommitPrinterInfo and base.OnOK.
        /// </summary>
        protected override void OnOK()
        {
            // The watermark dialog never checks a range, and neither does a set without a
            // PrintRangeType item.
            if (!IsWaterMark && Set.ItemExist(D.PrintRangeType) && Set.GetUInt(D.PrintRangeType) == RangeCustom)
            {
                // An empty range names no slide: the check gets it as refused.
                CheckPrintRangeEventArgs check = new CheckPrintRangeEventArgs(Set.ItemExist(D.Range) ? Set.GetString(D.Range) : string.Empty, 1, int.MaxValue);
                check.Result = check.Range.Length > 0;
                // Handlers receive the empty-range refusal already set and may overturn it; with
                // no handler, the preset value decides.
                CheckPrintRange?.Invoke(this, check);
                if (!check.Result)
                {
                    return;
                }
            }

            // A missing copy count means 1.
            int copies = Set.ItemExist(D.NumberOfCopies) ? Set.GetInt(D.NumberOfCopies) : 1;
            int maxCopies = PrinterInfoSite == null ? 0 : PrinterInfoSite.GetMaxCopies();
            // Example: 150 copies with a maximum of 99 become 99 and are written back to the set;
            // with a maximum of 0, the 150 stands.
            if (maxCopies > 0 && copies > maxCopies)
            {
                copies = maxCopies;
                Set.SetUInt(D.NumberOfCopies, (uint)copies);
            }

            bool isPdf = PrinterInfoSite != null && PrinterInfoSite.IsSelectedExtPrintToPDF();
            // A missing Collate item counts as collated, matching the bind default; any nonzero
            // value means on.
            bool collate = !Set.ItemExist(D.Collate) || Set.GetUInt(D.Collate) != 0;
            CommitPrinterInfo?.Invoke(this, new CommitPrinterInfoEventArgs(isPdf, collate, copies));
            // CommitPrinterInfo runs before the base close, so its handlers run while the dialog
            // is still open.
            base.OnOK();
        }
    }
}
