// Parameter ids, set ids and other constants of the word processor that its dialogs, actors and updaters name.
// Values the code spells out are kept; the others only need to be distinct.
namespace Hword
{
    /// <summary>
    /// Values run from 0 to 30 in this order with no gaps, so a value can index a 31-entry array
    /// laid out the same way.
    /// </summary>
    public enum ChartFormIndex
    {
        eArea = 0,
        eBackWall = 1,
        eFloor = 2,
        eLegend = 3,
        ePanel = 4,
        ePrimaryCateogryAxis = 5,
        ePrimaryCateogryAxisMajorGridLine = 6,
        ePrimaryCateogryAxisMinorGridLine = 7,
        ePrimaryCateogryAxisTitle = 8,
        ePrimaryValueAxis = 9,
        ePrimaryValueAxisDisplayUnit = 10,
        ePrimaryValueAxisMajorGridLine = 11,
        ePrimaryValueAxisMinorGridLine = 12,
        ePrimaryValueAxisTitle = 13,
        eSecondaryCategoryAxis = 14,
        eSecondaryCategoryAxisMajorGridLine = 15,
        eSecondaryCategoryAxisMinorGridLine = 16,
        eSecondaryCategoryAxisTitle = 17,
        eSecondaryValueAxis = 18,
        eSecondaryValueAxisDisplayUnit = 19,
        eSecondaryValueAxisMajorGridLine = 20,
        eSecondaryValueAxisMinorGridLine = 21,
        eSecondaryValueAxisTitle = 22,
        eSeriesAxis = 23,
        eSeriesAxisMajorGridLine = 24,
        eSeriesAxisMinorGridLine = 25,
        eSeriesLine = 26,
        eSideWall = 27,
        eTable = 28,
        eTitle = 29,
        eWalls = 30,
    }
    public static partial class CltProperty
    {
        public const int CP_TOC_TAB_POS = 0x1301;
    }
    public static partial class ConstantParameters
    {
        /// <summary>
        /// Most of these are int, but PARAMID_POS_ROTATION, PARAMID_SHAPEEFF_TYPE and
        /// PARAMID_TYPE_AUTESHAPE are long. Those three need an explicit cast wherever an int is
        /// expected, while the int ones widen to long on their own.
        /// </summary>
        public const int PARAMID_GLOW_SIZE = 1;
        public const int PARAMID_GLOW_TRANSPARENT = 2;
        public const long PARAMID_POS_ROTATION = 3;
        public const int PARAMID_QUICKSTYLE_OUTERSHADOW_ANGLE = 4;
        public const int PARAMID_QUICKSTYLE_OUTERSHADOW_BLUR = 5;
        public const int PARAMID_QUICKSTYLE_OUTERSHADOW_DEGREE = 6;
        public const int PARAMID_QUICKSTYLE_OUTERSHADOW_DISTANCEOFWIDTH = 7;
        public const int PARAMID_QUICKSTYLE_OUTERSHADOW_SIZE = 8;
        public const int PARAMID_QUICKSTYLE_OUTERSHADOW_TRANSPARENCY = 9;
        public const int PARAMID_QUICKSTYLE_REFLECTION_SIZE = 10;
        public const int PARAMID_QUICKSTYLE_REFLECT_BLUR = 11;
        public const int PARAMID_QUICKSTYLE_REFLECT_DISTANCE = 12;
        public const int PARAMID_QUICKSTYLE_REFLECT_TRANSPARENT = 13;
        public const long PARAMID_SHAPEEFF_TYPE = 14;
        public const int PARAMID_SHAPEFILL_TRANSPARENCY = 15;
        public const int PARAMID_TEXTOUTLINE_TRANSPARENCY = 16;
        public const long PARAMID_TYPE_AUTESHAPE = 17;
    }
    public static partial class ContentControlTypeId
    {
        /// <summary>
        /// Each content-control kind has its own value from 1 to 9, so a kind can be told apart by
        /// its id alone.
        /// </summary>
        public const int NP_ContentControlType_CheckBox = 1;
        public const int NP_ContentControlType_CheckBoxControl = 2;
        public const int NP_ContentControlType_ComboBoxControl = 3;
        public const int NP_ContentControlType_DatePickerControl = 4;
        public const int NP_ContentControlType_DocPartControl = 5;
        public const int NP_ContentControlType_DropDownListControl = 6;
        public const int NP_ContentControlType_PlainTextControl = 7;
        public const int NP_ContentControlType_RepeatedSectionControl = 8;
        public const int NP_ContentControlType_RichTextControl = 9;
    }
    public static partial class CURSORMODE
    {
        public const int CELLMODE = 1;
    }
    public static partial class DocProperty
    {
        public const int DP_CURRENT_CURSORMODE = 0x1401;
    }
    public static partial class EChartAxisValueParamId
    {
        public const int EChartAxisValueParamId_AutoMax = 1;
        public const int EChartAxisValueParamId_AutoMin = 2;
        public const int EChartAxisValueParamId_MaxValue = 3;
        public const int EChartAxisValueParamId_MinValue = 4;
    }
    public static partial class EChartDateAxisValueParamId
    {
        /// <summary>
        /// The same numbers as EChartAxisValueParamId item for item, auto max 1 to min value 4, so
        /// both axis kinds number their items alike.
        /// </summary>
        public const int EChartDateAxisValueParamId_AutoMax = 1;
        public const int EChartDateAxisValueParamId_AutoMin = 2;
        public const int EChartDateAxisValueParamId_MaxValue = 3;
        public const int EChartDateAxisValueParamId_MinValue = 4;
    }
    public static partial class EChartFormatAxisParamId
    {
        public const int EChartFormatAxisParamId_MajorUnitAuto = 1;
        public const int EChartFormatAxisParamId_Value = 2;
    }
    public static partial class EChartFormatDateAxisParamId
    {
        public const int EChartFormatDateAxisParamId_Value = 1;
    }
    public static partial class HIDP_PDF
    {
        /// <summary>
        /// IS_TALRETEC is 2, and its _B variant, 138, is a different item, so the two cannot stand
        /// in for each other.
        /// </summary>
        public const int HIDP_PDF_CLASS_SET_PASSWORD = 1;
        public const int HIDP_PDF_IS_TALRETEC = 2;
        // The security dialog's one choice (DocSecurityDlg's D.UpdateLink), which DocSecurityDlgActor carries.
        public const int HIDP_PDF_IS_TALRETEC_B = 138;
        public const int HIDP_PDF_SECURITY_DONT_COPY = 4;
        public const int HIDP_PDF_SECURITY_NOTE_EDITABLE = 5;
        public const int HIDP_PDF_SECURITY_NOTE_PRINTABLE = 6;
        public const int HIDP_PDF_SECURITY_OWNER_PW = 7;
        public const int HIDP_PDF_SECURITY_USER_PW = 8;
        public const int HIDP_PDF_SET_PASSWORD_OPEN = 9;
    }
    /// <summary>
    /// The engine's display modes (HwordDocumentPropID.DISPLAY_MODE), as the print preview's status
    /// bar reads the same property: whole page 1, page width 2, all pages 4 (with
    /// ALLPAGE_FIT_ACTIVE 1); a zoom rate (0) or fitting the text (3) is none of them.
    /// </summary>
    public enum HwordDispMode
    {
        eDM_Page = 1,
        eDM_PageWidth = 2,
        /// <summary>
        /// Cast from the raw property value, the zoom-rate (0) and fit-text (3) modes give unnamed
        /// values of this enum rather than an error, and they equal none of these members.
        /// </summary>
        eDM_ReadingMode = 4,
    }
    public static partial class HwordDlgSetId
    {
        /// <summary>
        /// Item ids of the dialog-side sets. A name here and the same name in HwordEngineSetId
        /// usually differ: PRINT_COPIES is 110 here and 47 there. A value read from a dialog set
        /// must therefore be written to the engine under the engine class's constant.
        /// </summary>
        public const int HIDP_HWP_CLASS_CONVERTBRAILLESETTING = 1;
        public const int HIDP_HWP_CLASS_DOC_PROPERTIES = 2;
        public const int HIDP_HWP_CLASS_FILE_SAVE_PDF = 3;
        public const int HIDP_HWP_CLASS_PASSWORD = 4;
        public const int HIDP_HWP_CLASS_PRINT = 5;
        public const int HIDP_HWP_CLASS_SECURITY = 6;
        /// <summary>
        /// The braille items are 7 to 11 here but 1 to 5 in HwordEngineSetId.
        /// </summary>
        public const int HIDP_HWP_CONVERTBRAILLESETTING_CELLSONLINE = 7;
        public const int HIDP_HWP_CONVERTBRAILLESETTING_DEFAULTOPTION = 8;
        public const int HIDP_HWP_CONVERTBRAILLESETTING_DEGREEOPTION = 9;
        public const int HIDP_HWP_CONVERTBRAILLESETTING_LANGUAGEOPTION = 10;
        public const int HIDP_HWP_CONVERTBRAILLESETTING_RAMBLEOPTION = 11;
        // The document properties: the items DocInfoDlg_HShow reads (its ItemId) carry its numbers, the
        // others follow its last item, so none lands on an item the dialog shows.
        public const int HIDP_HWP_DOC_PROPERTIES_AUTHOR = 41;
        public const int HIDP_HWP_DOC_PROPERTIES_CATEGORY = 21;
        public const int HIDP_HWP_DOC_PROPERTIES_CHARNUMWITHOUNTPUNTUATION = 42;
        public const int HIDP_HWP_DOC_PROPERTIES_CHARNUMWITHOUTSPACE = 43;
        public const int HIDP_HWP_DOC_PROPERTIES_CHARNUMWITHSPACE = 30;
        public const int HIDP_HWP_DOC_PROPERTIES_CHARNUMWITHSPACEWITHOUNTPUNTUATION = 44;
        public const int HIDP_HWP_DOC_PROPERTIES_COLUMN = 45;
        public const int HIDP_HWP_DOC_PROPERTIES_COMMENTS = 46;
        public const int HIDP_HWP_DOC_PROPERTIES_COMPANY = 13;
        public const int HIDP_HWP_DOC_PROPERTIES_CREATIONDATE = 47;
        public const int HIDP_HWP_DOC_PROPERTIES_CREATOR = 48;
        public const int HIDP_HWP_DOC_PROPERTIES_DEPARTMENT = 49;
        public const int HIDP_HWP_DOC_PROPERTIES_ENDNOTE = 50;
        public const int HIDP_HWP_DOC_PROPERTIES_FILENAME = 5;
        public const int HIDP_HWP_DOC_PROPERTIES_FILEPATH = 4;
        public const int HIDP_HWP_DOC_PROPERTIES_FILESIZE = 51;
        public const int HIDP_HWP_DOC_PROPERTIES_FOOTER = 52;
        public const int HIDP_HWP_DOC_PROPERTIES_FOOTNOTE = 53;
        public const int HIDP_HWP_DOC_PROPERTIES_HEADER = 54;
        public const int HIDP_HWP_DOC_PROPERTIES_IS_TOTAL = 55;
        public const int HIDP_HWP_DOC_PROPERTIES_KEYWORDS = 56;
        public const int HIDP_HWP_DOC_PROPERTIES_LINE = 57;
        public const int HIDP_HWP_DOC_PROPERTIES_MODIFIER = 58;
        public const int HIDP_HWP_DOC_PROPERTIES_PAGE = 28;
        public const int HIDP_HWP_DOC_PROPERTIES_PARA = 59;
        public const int HIDP_HWP_DOC_PROPERTIES_PICTURE = 60;
        public const int HIDP_HWP_DOC_PROPERTIES_PRINTDATE = 61;
        public const int HIDP_HWP_DOC_PROPERTIES_SAVEDATE = 62;
        public const int HIDP_HWP_DOC_PROPERTIES_SECTION = 63;
        public const int HIDP_HWP_DOC_PROPERTIES_SUBJECT = 19;
        public const int HIDP_HWP_DOC_PROPERTIES_TABLE = 64;
        public const int HIDP_HWP_DOC_PROPERTIES_TIME = 27;
        /// <summary>
        /// The title is 2 in the dialog's set and 36 in HwordEngineSetId.
        /// </summary>
        public const int HIDP_HWP_DOC_PROPERTIES_TITLE = 2;
        public const int HIDP_HWP_DOC_PROPERTIES_TOTAL_SATISTICS = 65;
        public const int HIDP_HWP_DOC_PROPERTIES_WORD = 29;
        // The items of SavePDFSettingDlg.ItemId that SavePdfSettingActor carries (the user's order is the
        // page-which item); opening on completion has no item there, the save dialog asks it.
        public const int HIDP_HWP_FILE_SAVE_PDF_OPENONCOMPLETE = 47;
        public const int HIDP_HWP_FILE_SAVE_PDF_PAGEWHICH = 2;
        public const int HIDP_HWP_FILE_SAVE_PDF_QUALITY = 5;
        /// <summary>
        /// The range option and the range page appear in HwordEngineSetId as PAGERANGEOPTION (40)
        /// and PAGERANGE (39).
        /// </summary>
        public const int HIDP_HWP_FILE_SAVE_PDF_RANGEOPTION = 0;
        public const int HIDP_HWP_FILE_SAVE_PDF_RANGEPAGE = 1;
        // The items of the common password dialog (RWPasswordDlg.ItemId) that DocPasswordDlgActor fills.
        public const int HIDP_HWP_PASSWORD_PASSWORD_CHECK = 4;
        public const int HIDP_HWP_PASSWORD_PASSWORD_MODIFY = 1;
        public const int HIDP_HWP_PASSWORD_PASSWORD_OPEN = 0;
        public const int HIDP_HWP_PASSWORD_TITLE = 5;
        public const int HIDP_HWP_PRINT_CHECKBOX1 = 55;
        public const int HIDP_HWP_PRINT_CHECKBOX2 = 56;
        public const int HIDP_HWP_PRINT_CHECKBOX3 = 57;
        // The page range and the copies are the items PrintDlg_HWord binds (D.Range, D.NumberOfCopies).
        public const int HIDP_HWP_PRINT_COPIES = 110;
        public const int HIDP_HWP_PRINT_COPIESPERPAGE = 59;
        public const int HIDP_HWP_PRINT_DH = 60;
        public const int HIDP_HWP_PRINT_FILENAME = 61;
        public const int HIDP_HWP_PRINT_HNSH = 62;
        public const int HIDP_HWP_PRINT_OPEN_COUNTPERPAGE = 63;
        public const int HIDP_HWP_PRINT_OPEN_PAGEWHICH = 64;
        public const int HIDP_HWP_PRINT_OUTPUT = 65;
        public const int HIDP_HWP_PRINT_OUTPUT_DIO = 66;
        /// <summary>
        /// OUTPUT_POST, like PREVIEW_STATUS and the RANGE_SECTION_ITEM and SECTION_ARRAY_ITEM ids,
        /// has no name in HwordEngineSetId.
        /// </summary>
        public const int HIDP_HWP_PRINT_OUTPUT_POST = 67;
        public const int HIDP_HWP_PRINT_PAGESIZEOPTION = 68;
        public const int HIDP_HWP_PRINT_PAGEWHICH = 69;
        public const int HIDP_HWP_PRINT_PREVIEW_STATUS = 70;
        public const int HIDP_HWP_PRINT_PRINT_OPEN_STATUS = 71;
        public const int HIDP_HWP_PRINT_RANGE = 105;
        public const int HIDP_HWP_PRINT_RANGEOPTION = 73;
        public const int HIDP_HWP_PRINT_RANGE_SECTION = 74;
        public const int HIDP_HWP_PRINT_RANGE_SECTION_ITEM = 75;
        public const int HIDP_HWP_PRINT_RANGE_SECTION_PAGEWHICH = 76;
        public const int HIDP_HWP_PRINT_RANGE_SECTION_SECTION_ARRAY = 77;
        public const int HIDP_HWP_PRINT_RANGE_SECTION_SECTION_ARRAY_ITEM = 78;
        public const int HIDP_HWP_PRINT_RANGE_SECTION_SECTION_ARRAY_ITEM_LINE = 79;
        public const int HIDP_HWP_PRINT_RANGE_SECTION_SECTION_ARRAY_ITEM_PAGE = 80;
        public const int HIDP_HWP_PRINT_RANGE_SECTION_SECTION_ARRAY_ITEM_POS = 81;
        public const int HIDP_HWP_PRINT_RANGE_SECTION_SECTION_ARRAY_ITEM_SECTION_TEXT = 82;
        public const int HIDP_HWP_PRINT_RANGE_SECTION_SECTION_STR_RANGE = 83;
        /// <summary>
        /// HwordEngineSetId calls this item HIDP_HWP_PRINT_SEPARATED, without RANGE.
        /// </summary>
        public const int HIDP_HWP_PRINT_RANGE_SEPARATED = 84;
        public const int HIDP_HWP_PRINT_STR_RESULT = 85;
        public const int HIDP_HWP_PRINT_YDXZWHDB = 86;
    }
    /// <summary>
    /// A check item's value: 1 when selected, as RWPasswordDlg's IDC_HasPassword counts it.
    /// </summary>
    public enum HwordDlgSetValue
    {
        HWORD_DLG_SET_VALUE_SEMLECTED = 1,
        /// <summary>
        /// The unselected value is 0, so an item read as 0 is the unselected state.
        /// </summary>
        HWORD_DLG_SET_VALUE_UNSEMLECTED = 0,
    }
    /// <summary>
    /// The engine properties of the view's zoom, as the print preview's status bar reads them
    /// (PreviewSBPaneInfoUpdater: 99 the display mode, 100 all pages fitted, 101 the zoom rate).
    /// </summary>
    public static partial class HwordDocumentPropID
    {
        public const int ALLPAGE_FIT_ACTIVE = 100;
        public const int DISPLAY_MODE = 99;
        public const int ZOOMRATE = 101;
    }
    public static partial class HwordEngineSetId
    {
        /// <summary>
        /// Engine-side numbers, counted from 1 in name order. Some dialog items have no entry here,
        /// among them the creator, file path, total statistics, password check and password title.
        /// </summary>
        public const int HIDP_HWP_CONVERTBRAILLESETTING_CELLSONLINE = 1;
        public const int HIDP_HWP_CONVERTBRAILLESETTING_DEFAULTOPTION = 2;
        public const int HIDP_HWP_CONVERTBRAILLESETTING_DEGREEOPTION = 3;
        public const int HIDP_HWP_CONVERTBRAILLESETTING_LANGUAGEOPTION = 4;
        public const int HIDP_HWP_CONVERTBRAILLESETTING_RAMBLEOPTION = 5;
        public const int HIDP_HWP_DOC_PROPERTIES_AUTHOR = 6;
        public const int HIDP_HWP_DOC_PROPERTIES_CATEGORY = 7;
        public const int HIDP_HWP_DOC_PROPERTIES_CHARNUMWITHOUNTPUNTUATION = 8;
        public const int HIDP_HWP_DOC_PROPERTIES_CHARNUMWITHOUTSPACE = 9;
        public const int HIDP_HWP_DOC_PROPERTIES_CHARNUMWITHSPACE = 10;
        public const int HIDP_HWP_DOC_PROPERTIES_CHARNUMWITHSPACEWITHOUNTPUNTUATION = 11;
        public const int HIDP_HWP_DOC_PROPERTIES_COLUMN = 12;
        public const int HIDP_HWP_DOC_PROPERTIES_COMMENTS = 13;
        public const int HIDP_HWP_DOC_PROPERTIES_COMPANY = 14;
        public const int HIDP_HWP_DOC_PROPERTIES_CREATIONDATE = 15;
        public const int HIDP_HWP_DOC_PROPERTIES_DEPARTMENT = 16;
        public const int HIDP_HWP_DOC_PROPERTIES_ENDNOTE = 17;
        public const int HIDP_HWP_DOC_PROPERTIES_FILENAME = 18;
        public const int HIDP_HWP_DOC_PROPERTIES_FILESIZE = 19;
        public const int HIDP_HWP_DOC_PROPERTIES_FOOTER = 20;
        public const int HIDP_HWP_DOC_PROPERTIES_FOOTNOTE = 21;
        public const int HIDP_HWP_DOC_PROPERTIES_HEADER = 22;
        public const int HIDP_HWP_DOC_PROPERTIES_IS_TOTAL = 23;
        public const int HIDP_HWP_DOC_PROPERTIES_KEYWORDS = 24;
        public const int HIDP_HWP_DOC_PROPERTIES_LINE = 25;
        public const int HIDP_HWP_DOC_PROPERTIES_MODIFIER = 26;
        public const int HIDP_HWP_DOC_PROPERTIES_PAGE = 27;
        public const int HIDP_HWP_DOC_PROPERTIES_PARA = 28;
        public const int HIDP_HWP_DOC_PROPERTIES_PICTURE = 29;
        public const int HIDP_HWP_DOC_PROPERTIES_PRINTDATE = 30;
        public const int HIDP_HWP_DOC_PROPERTIES_SAVEDATE = 31;
        public const int HIDP_HWP_DOC_PROPERTIES_SECTION = 32;
        public const int HIDP_HWP_DOC_PROPERTIES_SUBJECT = 33;
        public const int HIDP_HWP_DOC_PROPERTIES_TABLE = 34;
        public const int HIDP_HWP_DOC_PROPERTIES_TIME = 35;
        public const int HIDP_HWP_DOC_PROPERTIES_TITLE = 36;
        public const int HIDP_HWP_DOC_PROPERTIES_WORD = 37;
        public const int HIDP_HWP_FILE_SAVE_PDF_OPENONCOMPLETE = 38;
        public const int HIDP_HWP_FILE_SAVE_PDF_PAGERANGE = 39;
        public const int HIDP_HWP_FILE_SAVE_PDF_PAGERANGEOPTION = 40;
        public const int HIDP_HWP_FILE_SAVE_PDF_PAGEWHICH = 41;
        /// <summary>
        /// The one number out of the counting order: 72, just past the print items, which end at
        /// 71.
        /// </summary>
        public const int HIDP_HWP_FILE_SAVE_PDF_QUALITY = 72;
        public const int HIDP_HWP_PASSWORD_PASSWORD_MODIFY = 42;
        public const int HIDP_HWP_PASSWORD_PASSWORD_OPEN = 43;
        public const int HIDP_HWP_PRINT_CHECKBOX1 = 44;
        public const int HIDP_HWP_PRINT_CHECKBOX2 = 45;
        public const int HIDP_HWP_PRINT_CHECKBOX3 = 46;
        /// <summary>
        /// The same name is 110 in HwordDlgSetId, so the two classes cannot be mixed when copying
        /// copies between sets.
        /// </summary>
        public const int HIDP_HWP_PRINT_COPIES = 47;
        public const int HIDP_HWP_PRINT_COPIESPERPAGE = 48;
        public const int HIDP_HWP_PRINT_DH = 49;
        public const int HIDP_HWP_PRINT_FILENAME = 50;
        public const int HIDP_HWP_PRINT_HNSH = 51;
        public const int HIDP_HWP_PRINT_OPEN_COUNTPERPAGE = 52;
        public const int HIDP_HWP_PRINT_OPEN_PAGEWHICH = 53;
        public const int HIDP_HWP_PRINT_OUTPUT = 54;
        public const int HIDP_HWP_PRINT_OUTPUT_DIO = 55;
        public const int HIDP_HWP_PRINT_PAGESIZEOPTION = 56;
        public const int HIDP_HWP_PRINT_PAGEWHICH = 57;
        public const int HIDP_HWP_PRINT_PRINT_OPEN_STATUS = 58;
        public const int HIDP_HWP_PRINT_RANGE = 59;
        public const int HIDP_HWP_PRINT_RANGEOPTION = 60;
        public const int HIDP_HWP_PRINT_RANGE_SECTION = 61;
        public const int HIDP_HWP_PRINT_RANGE_SECTION_PAGEWHICH = 62;
        public const int HIDP_HWP_PRINT_RANGE_SECTION_SECTION_ARRAY = 63;
        public const int HIDP_HWP_PRINT_RANGE_SECTION_SECTION_ARRAY_ITEM_LINE = 64;
        public const int HIDP_HWP_PRINT_RANGE_SECTION_SECTION_ARRAY_ITEM_PAGE = 65;
        public const int HIDP_HWP_PRINT_RANGE_SECTION_SECTION_ARRAY_ITEM_POS = 66;
        public const int HIDP_HWP_PRINT_RANGE_SECTION_SECTION_ARRAY_ITEM_SECTION_TEXT = 67;
        public const int HIDP_HWP_PRINT_RANGE_SECTION_SECTION_STR_RANGE = 68;
        public const int HIDP_HWP_PRINT_SEPARATED = 69;
        public const int HIDP_HWP_PRINT_STR_RESULT = 70;
        public const int HIDP_HWP_PRINT_YDXZWHDB = 71;
    }
    /// <summary>
    /// What a dialog actor's popup step returns: nothing is executed on CANCEL (0), as
    /// ParameterSetDlg.DialogResults counts it.
    /// </summary>
    public enum HwordResult
    {
        CANCEL = 0,
        /// <summary>
        /// Any int other than 0 or 1 cast to this enum is an unnamed value that equals neither
        /// member.
        /// </summary>
        OK = 1,
    }
    public static partial class HwordSitePropertyID
    {
        public const int SDP_UnitType = 0x1601;
    }
    /// <summary>
    /// What a command asks the engine to insert (MakeTOCDlgActor: a table-of-contents item).
    /// </summary>
    public enum Need
    {
        HWORD_NEED_INSERT_TOCITEM = 1,
    }
    public static partial class OptionAttr
    {
        /// <summary>
        /// Plain strings, so each must match the attribute's spelling exactly wherever the
        /// attribute is written.
        /// </summary>
        public const string LightSize = "LightSize";
        public const string TalroTo = "TalroTo";
    }
    public static partial class ParameterSetId
    {
        /// <summary>
        /// The five TOC names here are 8 to 12, while SetTOC gives the same names 0 to 4. The class
        /// qualifier decides which number a use gets.
        /// </summary>
        public const int HPID_COMMON_CONTENTS = 1;
        public const int HPID_COMMON_START = 2;
        public const int HPID_DATA_TYPE_INT = 3;
        public const int HPID_DATA_TYPE_STRING = 4;
        public const int HPID_DIC_SEL_TEXT = 5;
        public const int HPID_THESAURUS_START = 6;
        public const int HPID_THESAURUS_TALK = 7;
        public const int HPID_TOC_PageNum = 8;
        public const int HPID_TOC_iHyperlink = 9;
        public const int HPID_TOC_iTabLeader = 10;
        public const int HPID_TOC_t1 = 11;
        public const int HPID_TOC_t2 = 12;
    }
    public enum PI_Flags
    {
        /// <summary>
        /// Numbered 0 to 3 in the order listed; an int converts back to a member by cast.
        /// </summary>
        PIF_Dialog_Screen = 0,
        PIF_Init_Check = 1,
        PIF_Init_Number = 2,
        PIF_Init_Select = 3,
    }
    public static partial class PS_AutoCorrect
    {
        /// <summary>
        /// The counting differs from PS_PopupAutoCorrectGeneralDocSize: count time is 1 here and 2
        /// there, while limit page is 3 in both.
        /// </summary>
        public const int PS_AutoCorrect_GenCountTime = 1;
        public const int PS_AutoCorrect_GenDocSize = 2;
        public const int PS_AutoCorrect_GenLimitPage = 3;
        public const int PS_AutoCorrect_GenPageCount = 4;
        public const int PS_AutoCorrect_GenParaOption = 5;
    }
    public static partial class PS_EngineInterface
    {
        /// <summary>
        /// Outside PS_EngineInterface the bare name PS_Interface means the PS_Interface class, so
        /// this constant has to be qualified there.
        /// </summary>
        public const int PS_Interface = 1;
    }
    public static partial class PS_EngineOption
    {
        /// <summary>
        /// Outside PS_EngineOption the bare name PS_AutoCorrect means the class of that name, so
        /// this constant has to be qualified there.
        /// </summary>
        public const int PS_AutoCorrect = 1;
        public const int PS_StandardOption = 2;
    }
    public static partial class PS_Interface
    {
        public const int PS_AutoCorrectMScharacter = 1;
        public const int PS_DocumentStatus = 2;
        public const int PS_EnglishUsingRule = 3;
        public const int PS_InputAndLayout = 4;
        public const int PS_MSStandardOutput = 5;
    }
    public static partial class PS_PopupAutoCorrectGeneralDocSize
    {
        public const int PS_PopupAutoCorrectGeneralDocSize_AutoCorrect = 1;
        public const int PS_PopupAutoCorrectGeneralDocSize_AutoCorrectCountTime = 2;
        public const int PS_PopupAutoCorrectGeneralDocSize_AutoCorrectLimitPage = 3;
        public const int PS_PopupAutoCorrectGeneralDocSize_AutoCorrectPageCount = 4;
        public const int PS_PopupAutoCorrectGeneralDocSize_AutoCorrectParagraphOption = 5;
    }
    public static partial class PS_PopupFontGeneral
    {
        public const int PS_PopupFontGeneral_IsShowFontPreview = 1;
        public const int PS_PopupFontGeneral_IsShowRecentFonts = 2;
        public const int PS_PopupFontGeneral_RecentFontCount = 3;
        public const int PS_PopupFontGeneral_SepFontKind = 4;
        public const int PS_PopupFontGeneral_ShowNotifyMsg = 5;
    }
    public static partial class PS_PopupGrammarCheck
    {
        /// <summary>
        /// The order is not PS_StandardOption's: the pattern check is 4 here and 3 there, and the
        /// orthography patch file is 3 here and 6 there.
        /// </summary>
        public const int PS_PopupGrammarCheck_NotEndPebcik = 1;
        public const int PS_PopupGrammarCheck_Orthography = 2;
        public const int PS_PopupGrammarCheck_OrthographyPatchFile = 3;
        public const int PS_PopupGrammarCheck_Pattern = 4;
        public const int PS_PopupGrammarCheck_Space = 5;
        public const int PS_PopupGrammarCheck_SpecialChracters = 6;
        public const int PS_PopupGrammarCheck_StyleOptionPatchFile = 7;
    }
    public static partial class PS_PopupMRU
    {
        /// <summary>
        /// Counted from 1 in name order, like the other PS_ classes.
        /// </summary>
        public const int PS_PopupMRU_OtherAppRecentList = 1;
        public const int PS_PopupMRU_RecentFileCount = 2;
        public const int PS_PopupMRU_UI_ShowMRU = 3;
    }
    public static partial class PS_PopupSingleAutoReplace
    {
        public const int PS_PopupSingleAutoReplace_CorrectDocument = 1;
        public const int PS_PopupSingleAutoReplace_CorrectField = 2;
        public const int PS_PopupSingleAutoReplace_CorrectMSCharacter = 3;
        public const int PS_PopupSingleAutoReplace_CorrectOutput = 4;
        public const int PS_PopupSingleAutoReplace_CorrectSentence = 5;
    }
    /// <summary>
    /// The items of SortTextDlg.ItemId that the sort converter reads back, where its ToDlgSet writes
    /// them; the column ranges only pass through the dialog, after its items.
    /// </summary>
    public static partial class PS_PopupSortText
    {
        /// <summary>
        /// The column range check and array come last, 26 and 27, after the field-name items that
        /// end at 22.
        /// </summary>
        public const int PS_PopupSortText_ColRangeArray = 27;
        public const int PS_PopupSortText_ColRangeCheck = 26;
        public const int PS_PopupSortText_EmptyType = 15;
        /// <summary>
        /// Field names and their next items go in pairs, 17 and 18, then 19 and 20, then 21 and 22.
        /// </summary>
        public const int PS_PopupSortText_FieldNameArray = 17;
        public const int PS_PopupSortText_FieldNameArray2 = 19;
        public const int PS_PopupSortText_FieldNameArray3 = 21;
        public const int PS_PopupSortText_FieldNameArray_Next = 18;
        public const int PS_PopupSortText_FieldNameArray_Next2 = 20;
        public const int PS_PopupSortText_FieldNameArray_Next3 = 22;
        public const int PS_PopupSortText_RowSortBy1_Case = 3;
        public const int PS_PopupSortText_RowSortBy1_Sort = 1;
        /// <summary>
        /// The row keys step by four: the first key uses 1 and 3, the second 4, 5 and 7, the third
        /// 8, 9 and 11.
        /// </summary>
        public const int PS_PopupSortText_RowSortBy2 = 4;
        public const int PS_PopupSortText_RowSortBy2_Case = 7;
        public const int PS_PopupSortText_RowSortBy2_Sort = 5;
        public const int PS_PopupSortText_RowSortBy3 = 8;
        public const int PS_PopupSortText_RowSortBy3_Case = 11;
        public const int PS_PopupSortText_RowSortBy3_Sort = 9;
        public const int PS_PopupSortText_Separator = 12;
        /// <summary>
        /// At 0, the sort-by item is the first number of the first key's block.
        /// </summary>
        public const int PS_PopupSortText_SortBy = 0;
        public const int PS_PopupSortText_ValuedType = 16;
    }
    public static partial class PS_SortText
    {
        /// <summary>
        /// Numbered 1 to 13 in name order, apart from the PS_PopupSortText numbers the dialog uses.
        /// </summary>
        public const int PI_NextNameArray = 1;
        public const int PS_ColRangeArray = 2;
        public const int PS_ExcludeHeader = 3;
        public const int PS_FieldNameArray = 4;
        public const int PS_Header = 5;
        public const int PS_KeyValuedPosition = 6;
        public const int PS_SortExportTable = 7;
        public const int PS_SortKeyCaseArray = 8;
        public const int PS_SortKeyNameArray = 9;
        public const int PS_SortKeyOrderArray = 10;
        public const int PS_SortKeyTabSeperate = 11;
        public const int PS_SortSeperator = 12;
        public const int PS_UnvaluedPosition = 13;
    }
    public static partial class PS_StandardOption
    {
        public const int PS_SO_Check_NonEndPebcik = 1;
        public const int PS_SO_Check_Orthography = 2;
        public const int PS_SO_Check_Pattern = 3;
        public const int PS_SO_Check_Space = 4;
        public const int PS_SO_Check_SpecialChracters = 5;
        public const int PS_SO_OrthographyPatchFile = 6;
        public const int PS_SO_StyleOptionFile = 7;
    }
    public static partial class SetTOC
    {
        /// <summary>
        /// The same names as in ParameterSetId but counted from 0, so PageNum is 0 here and 8
        /// there.
        /// </summary>
        public const int HPID_TOC_PageNum = 0;
        public const int HPID_TOC_iHyperlink = 1;
        public const int HPID_TOC_iTabLeader = 2;
        public const int HPID_TOC_t1 = 3;
        public const int HPID_TOC_t2 = 4;
    }
    public static partial class TalretecResourceKeyword
    {
        public static class Translate
        {
            /// <summary>
            /// Command names of the translate workspace's result lists, one per part of the
            /// document.
            /// </summary>
            public static class Result
            {
                /// <summary>
                /// Plain strings with no compile-time check, so each must equal the command name
                /// where its result list is declared.
                /// </summary>
                public const string LIST_BODY_TEXT = "TranslateWSResultBodyText";
                public const string LIST_HEADER_FOOTER = "TranslateWSResultHeaderFooter";
                public const string LIST_BODY_TEXTBOX = "TranslateWSResultBodyTextBox";
                public const string LIST_HEADER_TEXTBOX = "TranslateWSResultHeaderTextBox";
                public const string LIST_COMMENT = "TranslateWSResultComment";
                public const string LIST_FOOTNOTE = "TranslateWSResultFootnote";
                public const string LIST_ENDNOTE = "TranslateWSResultEndnote";
            }
        }
    }
    /// <summary>
    /// The visibility the content-control dialog gives the property panel of the control's kind.
    /// </summary>
    public static partial class TalretecVisibility
    {
        /// <summary>
        /// A property, not a constant; it returns the same Visible value on every read.
        /// </summary>
        public static global::Talretec.Foundation.Interface.AttrType.Visibility Visible
        {
            get { return global::Talretec.Foundation.Interface.AttrType.Visibility.Visible; }
        }
    }
    /// <summary>
    /// Items of the text form field's set (FFDataTextInputDlg).
    /// </summary>
    public static partial class TextInputData
    {
        public enum ItemId
        {
            /// <summary>
            /// Numbered 0 to 6 without gaps; these numbers are the item ids the form field's set is
            /// read and written with.
            /// </summary>
            Type = 0,
            DefaultText = 1,
            MaxLen = 2,
            Form = 3,
            BookmarkName = 4,
            EnabledTextInput = 5,
            CalcOnExit = 6,
        }
    }
}

namespace Hword.Updater.Shape
{
    /// <summary>
    /// Items of the word-art pen set (ParameterType.WaterTextPen).
    /// </summary>
    public static class Pen
    {
        /// <summary>
        /// The only pen item named here, numbered 1.
        /// </summary>
        public const int Type = 1;
    }
}

namespace Hword.Office
{
    /// <summary>
    /// Engine site properties of the envelope and label dialogs: the return address, the printed
    /// envelope size, whether the envelope template is shown, and the last label category and
    /// type.
    /// </summary>
    public static class Site
    {
        /// <summary>
        /// Declared uint and numbered 0x3001 to 0x3006 in a row. C# has no implicit conversion from
        /// a uint constant to int, so a use expecting int needs an explicit cast.
        /// </summary>
        public const uint IDH_VAL_MAIL_MERGE_RETURNADDRESS = 0x3001;
        public const uint IDH_VAL_ENVELOPES_PRINT_WIDTH = 0x3002;
        public const uint IDH_VAL_ENVELOPES_PRINT_HIGH = 0x3003;
        public const uint IDH_VAL_ENVELOPES_TEMPLATE = 0x3004;
        public const uint IDH_VAL_LABELS_CCLASS = 0x3005;
        public const uint IDH_VAL_LABELS_CTYLE = 0x3006;
    }
}
