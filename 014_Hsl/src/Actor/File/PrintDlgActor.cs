/*
 * Drives the print dialog. The converter turns the engine's nested print-option set into flat
 * dialog entries and back, while the actor answers dialog events against a single printer object.
 * ExecutePrinterList sets ActivePrinter from the chosen name, and the settings handler, the commit
 * handler and the HslPrinterInfo queries all read that same property, doing nothing or answering
 * false or 0 while it is null. OnInit wires those handlers and loads the frame's font list only on
 * an initialization that starts with IsInit false. CheckPrintRange validates page-range text
 * through the printer manager and warns when it fails.
 */
using Talretec.Controls.Panels;
using Talretec.Office.Dlg;
using Talretec.Util;
using TalretecOfficeModule;
using TalretecParameterSetModule;
using System;
using Talretec.Office.Controls;
using HslAppModule;
using Hsl;
using Talretec.Office.Dlg.Rtf_Dlg;

namespace Hsl.Actor.File
{
    class PrintDlgActor : HslDlgActor
    {
        /// <summary>
        /// The printer last found by ExecutePrinterList; it is null until a non-empty name is
        /// chosen, or when FindPrinter found none. Only this class sets it, and ExecuteSetting,
        /// CommitPrinterInfo and HslPrinterInfo all read it.
        /// </summary>
        public HslPrinter ActivePrinter
        {
            get;
            private set;
        }

        /// <summary>
        /// The dialog side uses set id 0 and the engine side uses this actor's SetId; the converter
        /// keeps both ids only to create fresh sets.
        /// </summary>
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new PrintDlgParameterSetConvert(0, SetId);
        }

        protected override bool OnInit(HslCommand command)
        {
            // IsInit is read before base.OnInit runs, so the block below sees the state on entry
            // and runs only when the actor was not yet initialized; a false from base.OnInit stops
            // before any wiring.
            bool isInit = IsInit;
            if (base.OnInit(command) == false)
                return false;

            // Dlg must be a PrintDlg_HShow, because each as-cast below is dereferenced at once and
            // a null result would throw. HslPrinterInfo receives this actor rather than a printer,
            // so the dialog sees whatever ActivePrinter holds at query time.
            if (!isInit)
            {
                (Dlg as PrintDlg_HShow).PrinterInfoSite = new HslPrinterInfo(this);
                (Dlg as PrintDlg_HShow).ExecuteSetting += this.PrintDlgActor_ExecuteSetting;
                (Dlg as PrintDlg_HShow).ExecutePrinterList += this.PrintDlgActor_ExecutePrinterList;
                (Dlg as PrintDlg_HShow).CheckPrintRange += this.PrintDlgActor_CheckPrintRange;
                (Dlg as PrintDlg_HShow).CommitPrinterInfo += this.PrintDlgActor_CommitPrinterInfo;

                // The handlers and PrinterInfoSite are already attached when a missing current
                // frame makes this return false, and in that case the font list is not loaded. The
                // next two lines also need ControlEngine to be an OfficeControlEngine.
                HslFrame frame = HslApp.Instance.Current;
                if (frame == null)
                    return false;

                (HslApp.ControlEngine as OfficeControlEngine).FontListInfoManager.SetFontListInfo(frame.FrameProxy.GetFontListInfo());
                (HslApp.ControlEngine as OfficeControlEngine).FontListInfoManager.Init();
            }

            return true;
        }

        /// <summary>
        /// Opens the selected printer's own property dialog. Without a printer from
        /// ExecutePrinterList it returns at once and leaves e as it came.
        /// </summary>
        private void PrintDlgActor_ExecuteSetting(object sender, PrintDlg_HShow.PrinterPropertyDlgArgs e)
        {
            if (ActivePrinter == null)
                return;

            // The event values are copied first; SetVirtualPrinter is called with false and these
            // values before the property dialog opens.
            int virtualIndex = e.VirtualIndex;
            short source = e.DefaultSource;
            bool isVirtualType = e.IsVirtualType;

            ActivePrinter.SetVirtualPrinter(false, virtualIndex, source);
            // Only a return of 1 from the property dialog counts as confirmed; any other value
            // leaves e unchanged, including IsClickedOkButton.
            if (ActivePrinter.DoPrinterPropertyDlg(HslApp.FrameManager.CurrentFrame.GetWindowHandle(true)) == 1)
            {
                if (isVirtualType)
                {
                    e.PrinterType = PrinterType.Virtual;

                    // For a virtual printer type only, GetDefaultSource's return value becomes
                    // OldDefaultSource, and the value it writes into noneSource, which starts at
                    // 0, becomes NewDefaultSource.
                    short noneSource = 0;
                    e.OldDefaultSource = ActivePrinter.GetDefaultSource(ref noneSource);
                    e.NewDefaultSource = noneSource;
                }

                (Dlg as PrintDlg_HShow).SelectedPrinter.Status = (PrinterStatusFlag)ActivePrinter.GetStatus();
                // Set for every confirmed dialog, virtual or not, after the selected printer's
                // status has been refreshed from GetStatus.
                e.IsClickedOkButton = true;
            }
        }


        /// <summary>
        /// Picks the printer the dialog switched to. A null event or an empty name returns early
        /// and keeps the previous ActivePrinter.
        /// </summary>
        private void PrintDlgActor_ExecutePrinterList(object sender, PrintDlg_HShow.ChangePrintListEventArgs e)
        {
            if (e == null)
                return;

            if (string.IsNullOrEmpty(e.PrinterName))
                return;

            // A failed lookup stores null, which sends the other handlers and HslPrinterInfo to
            // their do-nothing, false or 0 paths; the dialog's status is then not updated.
            ActivePrinter = HslApp.Instance.AppProxy.GetPrinterManager().FindPrinter(e.PrinterName);
            if (ActivePrinter != null)
            {
                (Dlg as PrintDlg_HShow).SelectedPrinter.Status = (PrinterStatusFlag)ActivePrinter.GetStatus();
            }
        }

        private void PrintDlgActor_CheckPrintRange(object sender, PrintDlg_HShow.CheckPrintRangeEventArgs e)
        {
            // An empty Range skips validation, so e.Result keeps whatever value the dialog set
            // before raising the event.
            if (!string.IsNullOrEmpty(e.Range))
                e.Result = HslApp.Instance.AppProxy.GetPrinterManager().IsValidCheckPageNumber(e.Range, e.StartIndex, e.EndIndex);

            // Any false result, whether from validation or left by the caller, shows the
            // invalid-page warning under the IDS_PrintTitle caption; e.Result itself is not
            // changed here.
            if (!e.Result)
            {
                string msg = HslApp.ControlEngine.StringManager.GetString("IDS_InvalidPage");
                string caption = HslApp.ControlEngine.StringManager.GetString("IDS_PrintTitle");
                Talretec.Controls.MessageBox.Show(HslApp.ControlEngine, msg, caption, Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Warning);
            }
        }

        /// <summary>
        /// Applies the dialog's choices to ActivePrinter and makes it the manager's active printer;
        /// with no printer found, nothing is committed.
        /// </summary>
        private void PrintDlgActor_CommitPrinterInfo(object sender, PrintDlg_HShow.CommitPrinterInfoEventArgs e)
        {
            if (ActivePrinter == null)
                return;

            // The device mode is committed before the printer is made active by name, and the PDF,
            // collate and copies properties are set last.
            ActivePrinter.CommitDevMode();
            HslApp.Instance.AppProxy.GetPrinterManager().SetActivePrinter(ActivePrinter.GetPrinterName());

            ActivePrinter.SetProperty(e.IsPDF, e.IsCollate, e.Copies);
        }

        /// <summary>
        /// Maps between the engine's print settings, held in a nested PrintOption set, and the
        /// dialog's flat set. Each entry is copied only when ItemExist finds it, so absent settings
        /// stay absent rather than being filled with defaults.
        /// </summary>
        private class PrintDlgParameterSetConvert : IParameterSetConverter
        {
            private int dlgSetId, engineSetId;

            public PrintDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                TalretecParameterSet returnSet = new TalretecParameterSet(dlgSetId);
                // Without a PrintOption subset, the dialog gets an empty set with dlgSetId, and
                // none of the print settings reach it.
                TalretecParameterSet printOption = null;
                if (engineSet.ItemExist(TalretecParameterSetModule.Const.D.PrintOption))
                    printOption = engineSet.GetItemSet(TalretecParameterSetModule.Const.D.PrintOption);

                if (printOption == null)
                    return returnSet;

                if (printOption.ItemExist(TalretecParameterSetModule.Const.D.PrinterName))
                    returnSet.SetString(D.PrinterName, printOption.GetString(TalretecParameterSetModule.Const.D.PrinterName));

                // The file name also decides the PDF flag: the dialog gets Yes when the printer
                // manager allows print-to-PDF for that name, and No otherwise. Without a file
                // name, no PDF flag is set.
                if (printOption.ItemExist(TalretecParameterSetModule.Const.D.FileName))
                {
                    returnSet.SetString(D.FileName, printOption.GetString(TalretecParameterSetModule.Const.D.FileName));

                    //PDF 출력하기
                    if (HslApp.Instance.AppProxy.GetPrinterManager().IsEnabledPrintToPDF(printOption.GetString(TalretecParameterSetModule.Const.D.FileName)))
                        returnSet.SetUInt(D.IsPDF, (uint)TalretecParameterSetModule.Const.PrintPDFType.Yes);
                    else
                        returnSet.SetUInt(D.IsPDF, (uint)TalretecParameterSetModule.Const.PrintPDFType.No);
                }

                // Several entries change name on the way: PrintScope becomes PrintRangeType,
                // PageRange becomes Range and NumOfPagePerSheet becomes NumOfpages.
                // ToEngineSetPrintOption applies the reverse names.
                if (printOption.ItemExist(TalretecParameterSetModule.Const.D.PrintScope))
                    returnSet.SetUInt(D.PrintRangeType, (uint)printOption.GetUInt(TalretecParameterSetModule.Const.D.PrintScope));

                if (printOption.ItemExist(TalretecParameterSetModule.Const.D.PrintType))
                    returnSet.SetUInt(D.PrintType, (uint)printOption.GetUInt(TalretecParameterSetModule.Const.D.PrintType));

                if (printOption.ItemExist(TalretecParameterSetModule.Const.D.PageRange))
                    returnSet.SetString(D.Range, printOption.GetString(TalretecParameterSetModule.Const.D.PageRange));

                if (printOption.ItemExist(TalretecParameterSetModule.Const.D.PrintSlideRange))
                    returnSet.SetItemArray(D.SlideRange, printOption.GetItemArray(TalretecParameterSetModule.Const.D.PrintSlideRange));

                if (printOption.ItemExist(TalretecParameterSetModule.Const.D.PrintingWorksheets))
                    returnSet.SetUInt(D.PrintingWorksheets, (uint)printOption.GetUInt(TalretecParameterSetModule.Const.D.PrintingWorksheets));

                //시트를 PDF 페이지로 출력하기
                if (printOption.ItemExist(TalretecParameterSetModule.Const.D.NumOfSheetsPerPdfPage))
                    returnSet.SetUInt(D.NumOfSheetsPerPage, (uint)printOption.GetUInt(TalretecParameterSetModule.Const.D.NumOfSheetsPerPdfPage));

                //시트 높이,너비에 대한 PDF 페이지 수
                if (printOption.ItemExist(TalretecParameterSetModule.Const.D.NumOfPdfPage))
                    returnSet.SetUInt(D.NumOfPage, (uint)printOption.GetUInt(TalretecParameterSetModule.Const.D.NumOfPdfPage));

                if (printOption.ItemExist(TalretecParameterSetModule.Const.D.NumOfCopies))
                    returnSet.SetUInt(D.NumberOfCopies, (uint)printOption.GetUInt(TalretecParameterSetModule.Const.D.NumOfCopies));

                if (printOption.ItemExist(TalretecParameterSetModule.Const.D.IsCollate))
                    returnSet.SetUInt(D.Collate, (uint)printOption.GetUInt(TalretecParameterSetModule.Const.D.IsCollate));

                if (printOption.ItemExist(TalretecParameterSetModule.Const.D.NotPrintEmptyPage))
                    returnSet.SetUInt(D.NotPrintEmptyPage, (uint)printOption.GetUInt(TalretecParameterSetModule.Const.D.NotPrintEmptyPage));

                if (printOption.ItemExist(TalretecParameterSetModule.Const.D.NumOfPagePerSheet))
                    returnSet.SetUInt(D.NumOfpages, (uint)printOption.GetUInt(TalretecParameterSetModule.Const.D.NumOfPagePerSheet));

                if (printOption.ItemExist(TalretecParameterSetModule.Const.D.NumUpNextPageOrder))
                    returnSet.SetUInt(D.NumOfpagesOrder, (uint)printOption.GetUInt(TalretecParameterSetModule.Const.D.NumUpNextPageOrder));

                if (printOption.ItemExist(TalretecParameterSetModule.Const.D.NumUpPageBorderType))
                    returnSet.SetUInt(D.NumOfpagesBorder, (uint)printOption.GetUInt(TalretecParameterSetModule.Const.D.NumUpPageBorderType));

                if (printOption.ItemExist(TalretecParameterSetModule.Const.D.PrintOrder))
                    returnSet.SetUInt(D.PrintOrder, (uint)printOption.GetUInt(TalretecParameterSetModule.Const.D.PrintOrder));

                if (printOption.ItemExist(TalretecParameterSetModule.Const.D.PrintSideType))
                    returnSet.SetUInt(D.Printside, (uint)printOption.GetUInt(TalretecParameterSetModule.Const.D.PrintSideType));

                if (printOption.ItemExist(TalretecParameterSetModule.Const.D.PrintAreaType_k))
                    returnSet.SetUInt(D.PrintArea, (uint)printOption.GetUInt(TalretecParameterSetModule.Const.D.PrintAreaType_k));

                if (printOption.ItemExist(TalretecParameterSetModule.Const.D.CenterHColumnType))
                    returnSet.SetUInt(D.Align, (uint)printOption.GetUInt(TalretecParameterSetModule.Const.D.CenterHColumnType));

                if (printOption.ItemExist(TalretecParameterSetModule.Const.D.PrintHColumnType))
                    returnSet.SetUInt(D.PrintColumn, (uint)printOption.GetUInt(TalretecParameterSetModule.Const.D.PrintHColumnType));

                if (printOption.ItemExist(TalretecParameterSetModule.Const.D.PrintQualityType))
                {
                    uint printQuality = (uint)printOption.GetUInt(TalretecParameterSetModule.Const.D.PrintQualityType);
                    // Engine quality values Normal, Draft and Default map to the matching
                    // PrintSetOption values; any other stored value falls through the switch and
                    // keeps DefaultQuality.
                    uint printQualityindex = (uint)PrintSetOption.DefaultQuality;
                    switch (printQuality)
                    {
                        case (uint)TalretecParameterSetModule.Const.PrintQuality.Normal:
                            printQualityindex = (uint)PrintSetOption.NormalQuality;
                            break;
                        case (uint)TalretecParameterSetModule.Const.PrintQuality.Draft:
                            printQualityindex = (uint)PrintSetOption.DraftQuality;
                            break;
                        case (uint)TalretecParameterSetModule.Const.PrintQuality.Default:
                            printQualityindex = (uint)PrintSetOption.DefaultQuality;
                            break;
                    }

                    returnSet.SetUInt(D.PrintQuality, printQualityindex);
                }

                // Only the watermark print type comes from the engine here; the watermark details
                // that ToEngineSetWatermark writes are not read back.
                if (printOption.ItemExist(TalretecParameterSetModule.Const.D.WaterMarkPrintType))
                    returnSet.SetUInt(D.WaterMark, (uint)printOption.GetUInt(TalretecParameterSetModule.Const.D.WaterMarkPrintType));

                return returnSet;
            }

            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                TalretecParameterSet engineSet = new TalretecParameterSet(engineSetId);

                // Both helpers always attach their nested set, so the engine set always holds a
                // PrintOption and a Watermark subset, even when the dialog supplied none of their
                // keys.
                ToEngineSetPrintOption(dlgSet, engineSet);
                ToEngineSetWatermark(dlgSet, engineSet);

                // SetFilePath is copied into SaveOptionMode at the top level, outside both nested
                // sets.
                if (dlgSet.ItemExist(D.SetFilePath))
                    engineSet.SetUInt(TalretecParameterSetModule.Const.D.SaveOptionMode, (uint)dlgSet.GetUInt(D.SetFilePath));

                return engineSet;
            }

            /// <summary>
            /// Writes the reverse of ToDlgSet's mapping into a new PrintOption subset. The printer
            /// name, file name, PDF flag, slide range and the two sheet-per-PDF counts that
            /// ToDlgSet fills are not among the keys carried back here.
            /// </summary>
            private void ToEngineSetPrintOption(TalretecParameterSet dlgSet, TalretecParameterSet engineSet)
            {
                TalretecParameterSet PrintOption = new TalretecParameterSet(TalretecParameterSetModule.Const.D.PrintOption);
                #region PrintOption
                if (dlgSet.ItemExist(D.PrintRangeType))
                    PrintOption.SetUInt(TalretecParameterSetModule.Const.D.PrintScope, (uint)dlgSet.GetUInt(D.PrintRangeType));

                if (dlgSet.ItemExist(D.PrintType))
                    PrintOption.SetUInt(TalretecParameterSetModule.Const.D.PrintType, (uint)dlgSet.GetUInt(D.PrintType));

                if (dlgSet.ItemExist(D.Range))
                    PrintOption.SetString(TalretecParameterSetModule.Const.D.PageRange, (string)dlgSet.GetString(D.Range));

                if (dlgSet.ItemExist(D.PrintingWorksheets))
                    PrintOption.SetUInt(TalretecParameterSetModule.Const.D.PrintingWorksheets, (uint)dlgSet.GetUInt(D.PrintingWorksheets));

                if (dlgSet.ItemExist(D.NumberOfCopies))
                    PrintOption.SetUInt(TalretecParameterSetModule.Const.D.NumOfCopies, (uint)dlgSet.GetUInt(D.NumberOfCopies));

                if (dlgSet.ItemExist(D.Collate))
                    PrintOption.SetUInt(TalretecParameterSetModule.Const.D.IsCollate, (uint)dlgSet.GetUInt(D.Collate));

                if (dlgSet.ItemExist(D.NotPrintEmptyPage))
                    PrintOption.SetUInt(TalretecParameterSetModule.Const.D.NotPrintEmptyPage, (uint)dlgSet.GetUInt(D.NotPrintEmptyPage));

                if (dlgSet.ItemExist(D.NumOfpages))
                    PrintOption.SetUInt(TalretecParameterSetModule.Const.D.NumOfPagePerSheet, (uint)dlgSet.GetUInt(D.NumOfpages));

                if (dlgSet.ItemExist(D.NumOfpagesOrder))
                    PrintOption.SetUInt(TalretecParameterSetModule.Const.D.NumUpNextPageOrder, (uint)dlgSet.GetUInt(D.NumOfpagesOrder));

                if (dlgSet.ItemExist(D.NumOfpagesBorder))
                    PrintOption.SetUInt(TalretecParameterSetModule.Const.D.NumUpPageBorderType, (uint)dlgSet.GetUInt(D.NumOfpagesBorder));

                if (dlgSet.ItemExist(D.PrintOrder))
                    PrintOption.SetUInt(TalretecParameterSetModule.Const.D.PrintOrder, (uint)dlgSet.GetUInt(D.PrintOrder));

                if (dlgSet.ItemExist(D.Printside))
                    PrintOption.SetUInt(TalretecParameterSetModule.Const.D.PrintSideType, (uint)dlgSet.GetUInt(D.Printside));

                if (dlgSet.ItemExist(D.PrintArea))
                    PrintOption.SetUInt(TalretecParameterSetModule.Const.D.PrintAreaType_k, (uint)dlgSet.GetUInt(D.PrintArea));

                if (dlgSet.ItemExist(D.Align))
                    PrintOption.SetUInt(TalretecParameterSetModule.Const.D.CenterHColumnType, (uint)dlgSet.GetUInt(D.Align));

                if (dlgSet.ItemExist(D.PrintColumn))
                    PrintOption.SetUInt(TalretecParameterSetModule.Const.D.PrintHColumnType, (uint)dlgSet.GetUInt(D.PrintColumn));

                if (dlgSet.ItemExist(D.PrintQuality))
                {
                    uint printQuality = (uint)dlgSet.GetUInt(D.PrintQuality);
                    // Unknown dialog quality values fall back to the engine's Default, mirroring
                    // ToDlgSet; for instance, DraftQuality becomes Draft.
                    uint printQualityindex = (uint)TalretecParameterSetModule.Const.PrintQuality.Default;

                    switch (printQuality)
                    {
                        case (uint)PrintSetOption.NormalQuality:
                            printQualityindex = (uint)TalretecParameterSetModule.Const.PrintQuality.Normal;
                            break;
                        case (uint)PrintSetOption.DraftQuality:
                            printQualityindex = (uint)TalretecParameterSetModule.Const.PrintQuality.Draft;
                            break;
                        case (uint)PrintSetOption.DefaultQuality:
                            printQualityindex = (uint)TalretecParameterSetModule.Const.PrintQuality.Default;
                            break;
                    }

                    PrintOption.SetUInt(TalretecParameterSetModule.Const.D.PrintQualityType, printQualityindex);
                }

                if (dlgSet.ItemExist(D.WaterMark))
                    PrintOption.SetUInt(TalretecParameterSetModule.Const.D.WaterMarkPrintType, (uint)dlgSet.GetUInt(D.WaterMark));

                // The subset is stored under PrintOption whether or not any key was copied.
                engineSet.SetItemSet(TalretecParameterSetModule.Const.D.PrintOption, PrintOption);
                #endregion
            }

            /// <summary>
            /// Builds the Watermark subset from the dialog's flat entries. WaterMarkDlgActor holds
            /// its own nearly identical copy, which differs in how IsTransparentTextColor is set.
            /// </summary>
            private void ToEngineSetWatermark(TalretecParameterSet dlgSet, TalretecParameterSet engineSet)
            {
                TalretecParameterSet Watermark = new TalretecParameterSet(TalretecParameterSetModule.Const.D.Watermark);
                #region Watermark
                if (dlgSet.ItemExist(D.PicType))
                    Watermark.SetUInt(TalretecParameterSetModule.Const.D.PictureType, (uint)dlgSet.GetUInt(D.PicType));

                if (dlgSet.ItemExist(D.IsUncommitedPicture))
                {
                    // The uncommitted-picture state is reduced to two values: Previous stays
                    // Previous, and every other value becomes Password.
                    int value = (int)dlgSet.GetUInt(D.IsUncommitedPicture);
                    Watermark.SetUInt(TalretecParameterSetModule.Const.D.IsUncommitedPicture, (uint)(value == (int)WaterMarkUnComittedState.Previous ? (uint)WaterMarkUnComittedState.Previous : (uint)WaterMarkUnComittedState.Password));
                }

                if (dlgSet.ItemExist(D.TextWaterMark))
                    Watermark.SetString(TalretecParameterSetModule.Const.D.TextWaterMark, dlgSet.GetString(D.TextWaterMark));

                if (dlgSet.ItemExist(D.TextAlpha))
                    Watermark.SetInt(TalretecParameterSetModule.Const.D.TextAlpha, dlgSet.GetInt(D.TextAlpha));

                if (dlgSet.ItemExist(D.TextDegree))
                    Watermark.SetInt(TalretecParameterSetModule.Const.D.TextDegree, dlgSet.GetInt(D.TextDegree));

                if (dlgSet.ItemExist(D.TextSize))
                    Watermark.SetInt(TalretecParameterSetModule.Const.D.TextSize, dlgSet.GetInt(D.TextSize));

                // Entry 24, and entry 33 further down, are addressed by raw numbers and written
                // with the extra arguments 5 and 6; the numbers are kept as they stand.
                if (dlgSet.ItemExist(24))
                    Watermark.SetInt(16408, 5, dlgSet.GetInt(24));

                // Transparency is scaled by 2.55 and the cast truncates: a dialog value of 50
                // gives about 127.5 and is stored as 127. PicAlpha below is scaled the same way,
                // while TextAlpha above is copied unscaled.
                if (dlgSet.ItemExist(D.TextTransparency))
                    Watermark.SetInt(TalretecParameterSetModule.Const.D.TextTransparency, (int)(dlgSet.GetInt(D.TextTransparency) * 2.55));

                if (dlgSet.ItemExist(D.TextFont))
                    Watermark.SetString(TalretecParameterSetModule.Const.D.TextFont, dlgSet.GetString(D.TextFont));

                if (dlgSet.ItemExist(D.TextColor))
                    Watermark.SetString(TalretecParameterSetModule.Const.D.TextColor, dlgSet.GetString(D.TextColor));

                // The transparent-text-colour flag is copied from its own dialog entry, whether or
                // not TextColor is present.
                if (dlgSet.ItemExist(D.IsTransparentTextColor))
                    Watermark.SetUInt(TalretecParameterSetModule.Const.D.IsTransparentTextColor, dlgSet.GetUInt(D.IsTransparentTextColor));

                if (dlgSet.ItemExist(D.WaterMarkPos))
                    Watermark.SetInt(TalretecParameterSetModule.Const.D.PictureLayout, (int)dlgSet.GetInt(D.WaterMarkPos));

                if (dlgSet.ItemExist(D.Items))
                    Watermark.SetUInt(TalretecParameterSetModule.Const.D.Items, (uint)dlgSet.GetUInt(D.Items));

                if (dlgSet.ItemExist(33))
                    Watermark.SetUInt(16440, 6, dlgSet.GetUInt(33));

                if (dlgSet.ItemExist(D.PicAlgin))
                    Watermark.SetInt(TalretecParameterSetModule.Const.D.PicAlgin, dlgSet.GetInt(D.PicAlgin));

                if (dlgSet.ItemExist(D.PicAlpha))
                    Watermark.SetInt(TalretecParameterSetModule.Const.D.PicAlpha, (int)(dlgSet.GetInt(D.PicAlpha) * 2.55));

                // Item 16434 is written as 0 on every call, whatever the dialog contains.
                Watermark.SetUInt(16434, 6, 0);

                engineSet.SetItemSet(TalretecParameterSetModule.Const.D.Watermark, Watermark);
                #endregion
            }
        }

        /// <summary>
        /// Lets the dialog ask about the printer without holding one. Each call reads the actor's
        /// current ActivePrinter, so the answers follow later changes made by ExecutePrinterList.
        /// </summary>
        private class HslPrinterInfo : IPrintDlgPrinterInfo
        {
            private PrintDlgActor dlgActor;

            /// <summary>
            /// With this constructor, dlgActor stays null and every query answers false or 0.
            /// </summary>
            public HslPrinterInfo()
            {
                dlgActor = null;
            }

            public HslPrinterInfo(PrintDlgActor actor)
            {
                dlgActor = actor;
            }

            /// <summary>
            /// True only when an actor is attached and that actor has an ActivePrinter.
            /// </summary>
            public bool IsExistPrinterInfo()
            {
                if (dlgActor == null)
                    return false;

                if (dlgActor.ActivePrinter != null)
                    return true;

                return false;
            }

            /// <summary>
            /// False when there is no actor or no printer; otherwise the printer decides.
            /// </summary>
            public bool IsSelectedExtPrintToPDF()
            {
                if (dlgActor == null)
                    return false;

                if (dlgActor.ActivePrinter == null)
                    return false;

                return dlgActor.ActivePrinter.IsSelectedExtPrintToPDF();
            }

            /// <summary>
            /// Returns 0 for no actor or no printer, so callers get 0 rather than an error before a
            /// printer is chosen.
            /// </summary>
            public int GetMaxCopies()
            {
                if (dlgActor == null)
                    return 0;

                if (dlgActor.ActivePrinter == null)
                    return 0;

                return dlgActor.ActivePrinter.GetMaxCopies();
            }
        }
    }
}
