/*
 * Plain int constants rather than an enum, so they go straight into the set's item calls, as in
 * Set.GetString(D.Range) or Set.SetUInt(D.NumberOfCopies, ...), with no cast. The ids run from 100
 * to 138 without gaps. A new item must take a number not already used here, or two items would
 * share one slot of a set.
 */
namespace Talretec.Office.Dlg.Rtf_Dlg
{
    /// <summary>
    /// Item ids of the print, watermark and document security dialogs' sets (the actors map them
    /// to the engine's print option keys). They start at 100, clear of the dialogs' own numbered
    /// items.
    /// </summary>
    public static class D
    {
        public const int PrinterName = 100;
        public const int FileName = 101;
        public const int IsPDF = 102;
        /// <summary>
        /// Read as UInt: 0 all, 1 current, 2 the typed range held in Range.
        /// </summary>
        public const int PrintRangeType = 103;
        public const int PrintType = 104;
        /// <summary>
        /// The typed range text; both print dialogs check it through CheckPrintRange.
        /// </summary>
        public const int Range = 105;
        public const int SlideRange = 106;
        public const int PrintingWorksheets = 107;
        public const int NumOfSheetsPerPage = 108;
        public const int NumOfPage = 109;
        /// <summary>
        /// Bound and capped as UInt; the presentation dialog reads a missing item as 1 copy.
        /// </summary>
        public const int NumberOfCopies = 110;
        /// <summary>
        /// Read as UInt, where any nonzero value means collate.
        /// </summary>
        public const int Collate = 111;
        public const int NotPrintEmptyPage = 112;
        public const int NumOfpages = 113;
        public const int NumOfpagesOrder = 114;
        public const int NumOfpagesBorder = 115;
        public const int PrintOrder = 116;
        public const int Printside = 117;
        public const int PrintQuality = 118;
        public const int PrintArea = 119;
        public const int PrintColumn = 120;
        public const int Align = 121;
        public const int SetFilePath = 122;
        public const int WaterMark = 123;
        public const int PicType = 124;
        public const int IsUncommitedPicture = 125;
        public const int TextWaterMark = 126;
        public const int TextAlpha = 127;
        public const int TextDegree = 128;
        public const int TextSize = 129;
        public const int TextTransparency = 130;
        public const int TextFont = 131;
        public const int TextColor = 132;
        public const int IsTransparentTextColor = 133;
        public const int WaterMarkPos = 134;
        public const int Items = 135;
        public const int PicAlgin = 136;
        public const int PicAlpha = 137;
        public const int UpdateLink = 138;
    }
}
