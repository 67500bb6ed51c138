// Constants and enums of the word processor that its files name (HwordDefine, HwordApp, Hwd and Hword.Util definitions).
// Values the code spells out are kept; the others only need to be distinct.
namespace Hword
{
    /// <summary>
    /// What a mouse drag does in the editing view (the engine's mode of the same numbers).
    /// </summary>
    public enum MouseHandlerType
    {
        /// <summary>
        /// Zero is also default(MouseHandlerType), so a field of this type that was never set reads
        /// as normal dragging. DragToSmartSearch (1) is the only other mode named here, and any
        /// other number cast to this type has no name.
        /// </summary>
        MOUSE_NORMAL = 0,
        DragToSmartSearch = 1,
    }
}

namespace Hword.Util
{
    /// <summary>
    /// Fill kinds numbered 1 to 4 with no 0. An int of 0 matches none of these constants, so a
    /// switch over them drops to its default branch.
    /// </summary>
    public sealed class HwordParameterConst
    {
        public const int FILL_TEXTURE = 1;
        public const int SHAPE_FILL = 2;
        public const int SOLID_COLOR = 3;
        public const int TEXTURE_IMAGE = 4;
    }
    public sealed class MB_ICONST
    {
        /// <summary>
        /// Takes its number from the framework's warning icon, so a request for the exclamation
        /// icon shows the warning icon. Because it is a const, the framework value is copied into
        /// this assembly when it is compiled.
        /// </summary>
        public const int MB_ICONEXCLAMATION = Talretec.Controls.Framework.MB_ICONWARNING;
    }
    public sealed class MB_TYPE
    {
        /// <summary>
        /// Copied from the framework's OK button constant at compile time, so message box calls
        /// that pass it give the framework its own value.
        /// </summary>
        public const int MB_OK = Talretec.Controls.Framework.MB_OK;
    }
    public sealed class ShapeConst
    {
        /// <summary>
        /// Mixes long and int constants. Long members such as EFFECT_MASK need an explicit cast
        /// wherever an int is expected. The four RD_REFLECT_* ints widen to long without a cast.
        /// All 25 values, 1 to 25, are distinct, so any two names can be told apart.
        /// </summary>
        public const long EFFECT_MASK = 1;
        public const long GLOW_EFFECT = 2;
        public const long GL_RAD = 3;
        public const long OUTLINE_GLOW = 4;
        public const long OUTLINE_SHADOW = 5;
        public const long RD_GLOW_SIZE = 6;
        public const int RD_REFLECT_ALPHA = 7;
        public const int RD_REFLECT_BLUR = 8;
        public const int RD_REFLECT_OFFSET = 9;
        public const int RD_REFLECT_SIZE = 10;
        public const long RD_SHADOW_ANGLE = 11;
        public const long RD_SHADOW_BLUR = 12;
        public const long RD_SHADOW_DIST = 13;
        public const long RD_SHADOW_KX = 14;
        public const long RD_SHADOW_OFF = 15;
        public const long RD_SHADOW_SIZE = 16;
        public const long SB_ALPHA = 17;
        public const long SB_BLUR = 18;
        public const long SB_COLOR1 = 19;
        public const long SB_PRESET = 20;
        public const long SHADOW_EFFECT = 21;
        public const long SH_ANG = 22;
        public const long SH_DST = 23;
        public const long SH_SKW = 24;
        public const long SH_SIZE = 25;
    }
    /// <summary>
    /// Values of the table position dialog: the type code of items applied at once, the item that
    /// records the last preset horizontal position, and the first position entry that is not a
    /// preset (a typed value; the five presets come before it).
    /// </summary>
    public sealed class TablePropertyArg
    {
        /// <summary>
        /// The value is read from the library's own constant, so this member and the library's stay
        /// equal and can be handed to it unchanged.
        /// </summary>
        public enum Apply
        {
            OnChange = Talretec.Office.Dlg.SetArg.Apply.OnChange,
        }
        public enum FocusOrder
        {
            /// <summary>
            /// Item id 51 is used only as the focus/record item for the horizontal position. It
            /// does not collide with the position entries numbered from 0.
            /// </summary>
            Horizontal = 51,
        }
        public enum PositionType
        {
            /// <summary>
            /// The presets take 0 to 4 below this member. None of them has a member here, so
            /// casting 0 to 4 to PositionType gives an unnamed value that is still valid.
            /// </summary>
            Text = 5,
        }
    }
    /// <summary>
    /// The base that a vertical offset is measured from. Paper (0) is also what an unset field of
    /// this type holds.
    /// </summary>
    public enum VerticalBaseType
    {
        Paper = 0,
        PaperMargin = 1,
        ParaTextBoundary = 2,
    }
}

namespace HwordApp
{
    /// <summary>
    /// The picture-compression dialog's resolution choice; its radio item is stored with this
    /// type code.
    /// </summary>
    public enum PictureResave
    {
        /// <summary>
        /// The member's number is the library's unsigned-int type code, not a resolution. Casting
        /// it back to int gives exactly that type code for the item setter.
        /// </summary>
        KeepCurrentDIP = (int)TalretecParameterSetModule.TalretecTypeEnum.UInt,
    }
    public enum AttrStatus
    {
        /// <summary>
        /// Valid is 0, the default of the type, so a status that was never assigned compares equal
        /// to Valid.
        /// </summary>
        Valid = 0,
    }
    public enum AttrValue
    {
        /// <summary>
        /// Cell alignment, direction, text flow, wrap and vertical alignment share one number
        /// space, 0 to 13, ordered by name. Each value therefore names exactly one choice: for
        /// example 9 is TW_AROUND and 12 is VERTALIGN_DOWN.
        /// </summary>
        CELLALIGN_CENTER = 0,
        CELLALIGN_LEFT = 1,
        CELLALIGN_RIGHT = 2,
        LEFT = 3,
        NEXT = 4,
        PREVIOUS = 5,
        RIGHT = 6,
        TF_LEFT_FLOW = 7,
        TF_RIGHT_FLOW = 8,
        TW_AROUND = 9,
        TW_NONE = 10,
        VERTALIGN_CENTER = 11,
        VERTALIGN_DOWN = 12,
        VERTALIGN_UP = 13,
    }
    public sealed class HcfCore
    {
        /// <summary>
        /// Two distinct codes, 1 and 2. A single int can hold either one but not both at once.
        /// </summary>
        public const int TCCF_SELECTROW = 1;
        public const int TCCM_PARAGRAPHPROP = 2;
    }
    public sealed class HWD_CMD
    {
        /// <summary>
        /// Command id for the table property command.
        /// </summary>
        public const int S_TABLEPROPERTY = 1;
    }
    public sealed class TableObjectAttr
    {
        /// <summary>
        /// Attribute ids 1 to 28, all distinct. The ...Val forms (CellSpacingSizeVal, ColWidthVal,
        /// HorizontalMeasureVal, RowHeightVal) have ids of their own next to their plain names, so
        /// a value and its setting are read separately.
        /// </summary>
        public const int AllowRowSplitOnBreak = 1;
        public const int BottomCellMargin = 2;
        public const int Caption = 3;
        public const int CellSpacingSizeVal = 4;
        public const int CellSpacingSupport = 5;
        public const int CellWidth = 6;
        public const int ColWidth = 7;
        public const int ColWidthVal = 8;
        public const int ExistFrame = 9;
        public const int FitText = 10;
        public const int HeaderRow = 11;
        public const int HeaderRowEnabled = 12;
        public const int HorizontalAlignment = 13;
        public const int HorizontalMeasure = 14;
        public const int HorizontalMeasureVal = 15;
        public const int IndentFromLeft = 16;
        public const int LeftCellMargin = 17;
        public const int RightCellMargin = 18;
        public const int RowHeight = 19;
        public const int RowHeightType = 20;
        public const int RowHeightVal = 21;
        public const int TextFormat = 22;
        public const int Title = 23;
        public const int TopCellMargin = 24;
        public const int TracePos = 25;
        public const int UseParentTableMargins = 26;
        public const int VerticalAlignment = 27;
        public const int WrapText = 28;
    }
}

namespace HwordApp.Dlg
{
    /// <summary>
    /// The "apply to all pictures" flag of the picture-compression dialog.
    /// </summary>
    public enum ApplyAll
    {
        Disabled = 0,
        Enabled = 1,
    }
}

namespace HwordDefine
{
    public sealed class ActionID
    {
        /// <summary>
        /// Twenty-five action ids in one unbroken run from 59001 to 59025. A new action needs a
        /// number outside that run to stay distinct. Names keep their spelling as they stand, such
        /// as STYlE.
        /// </summary>
        public const int ACTION_TABLE_ADDTABLE_ROWCOL = 59001;
        public const int ACTION_TABLE_DASH_STYlE_LIST = 59002;
        public const int ACTION_TABLE_FILL_COLOR = 59003;
        public const int ACTION_TABLE_FILL_COLOR_LIST = 59004;
        public const int ACTION_TABLE_FILL_EMPTY = 59005;
        public const int ACTION_TABLE_OUTLINE_COLOR = 59006;
        public const int ACTION_TABLE_OUTLINE_COLOR_AUTO = 59007;
        public const int ACTION_TABLE_OUTLINE_COLOR_LIST = 59008;
        public const int ACTION_TABLE_PEN_WIDTH_STYlE_LIST = 59009;
        public const int ACTION_TABLE_PRESET = 59010;
        public const int ACTION_TABLE_PRESET_LIST = 59011;
        public const int ACTION_TABLE_STYLE_LIST = 59012;
        public const int DELETE_CELL_OPTION = 59013;
        public const int INSERT_AUTOAVERAGE = 59014;
        public const int INSERT_AUTOPRODUCT = 59015;
        public const int INSERT_AUTOSUM = 59016;
        public const int INSERT_FORMULA_EASY = 59017;
        public const int TABLE_EDIT_CELL_HEIGHT = 59018;
        public const int TABLE_EDIT_CELL_WIDTH = 59019;
        public const int TEXT_TO_TABLE_OPTION = 59020;
        public const int INSERT_GENUINE_SHAPE = 59021;
        public const int SHAPE_BEVEL_DLG = 59022;
        public const int SHAPE_REFLECTION = 59023;
        public const int SHAPE_SHADOW_DLG = 59024;
        public const int SHAPE_SOFT_EDGE = 59025;
    }
    public enum CodePage
    {
        /// <summary>
        /// These members are positions 0 to 61, not Windows code page numbers. For example
        /// (int)CP_UTF8 is 55, which System.Text.Encoding.GetEncoding does not take as UTF-8, so
        /// any conversion to a real code page has to map each member.
        /// </summary>
        CP_ARABIC_WIN = 0,
        CP_BALT_DOS = 1,
        CP_BALT_ISO = 2,
        CP_BALT_WIN = 3,
        CP_CENTRAL_EROUPE_DOS = 4,
        CP_CENTRAL_EROUPE_ISO = 5,
        CP_CHINESE_CNS = 6,
        CP_CHINESE_ISO2022 = 7,
        CP_CHINESE_MAC = 8,
        CP_CHINESE_SIMPLE_GB18030 = 9,
        CP_CHINESE_SIMPLE_GB2312_80 = 10,
        CP_CHINESE_SIMPLE_HZ = 11,
        CP_CHINESE_SIMPLE_ISO2022 = 12,
        CP_CHINESE_SIMPLE_MAC = 13,
        CP_CHINESE_SIMPLIFIED = 14,
        CP_CHINESE_TRADITIONAL = 15,
        CP_EBCDIC_GREEK = 16,
        CP_EBCDIC_INTER = 17,
        CP_EBCDIC_JPN = 18,
        CP_EBCDIC_LATIN5 = 19,
        CP_EBCDIC_US = 20,
        CP_ESTONIAN_ISO = 21,
        CP_EXT_ALPHABET = 22,
        CP_FRANCE_DOS = 23,
        CP_GREEK_DOS737 = 24,
        CP_GREEK_DOS869 = 25,
        CP_GREEK_ISO8859 = 26,
        CP_GREEK_WIN1253 = 27,
        CP_HEBEW_WIN = 28,
        CP_ICELANDIC_DOS = 29,
        CP_JAPANESE = 30,
        CP_JAPAN_JIS = 31,
        CP_JAPAN_JIS1990 = 32,
        CP_JAPAN_MAC = 33,
        CP_KIRIL_DOS = 34,
        CP_KIRIL_ISO = 35,
        CP_KIRIL_KOI8R = 36,
        CP_KIRIL_KOI8U = 37,
        CP_KIRIL_MAC = 38,
        CP_KIRIL_WIN = 39,
        CP_KOREAN_EUCKR = 40,
        CP_KOREAN_KPS = 41,
        CP_KOREAN_WANSUNG = 42,
        CP_LATIN_ISO9 = 43,
        CP_NORDIC_DOS = 44,
        CP_OEM_ENGLISH = 45,
        CP_OEM_KIRIL = 46,
        CP_PORTUGAL_DOS = 47,
        CP_T61 = 48,
        CP_THAI_WIN = 49,
        CP_TURKEY_DOS = 50,
        CP_TURKEY_ISO = 51,
        CP_TURKEY_WIN = 52,
        CP_US_ASCII = 53,
        CP_UTF7 = 54,
        CP_UTF8 = 55,
        CP_VETNAM_WIN = 56,
        CP_WESTERN = 57,
        CP_WESTEUROPE_DOS = 58,
        CP_WESTEUROPE_ISO = 59,
        CP_WESTEUROPE_MAC = 60,
        /// <summary>
        /// The last member, 61. It sits after CP_WESTEUROPE_MAC, so the run 0 to 61 has no gaps.
        /// </summary>
        DUMMY_CP_BIGENDIAN = 61,
    }
    public enum ColorType
    {
        /// <summary>
        /// The only colour kind named here; as 0 it is also the type's default.
        /// </summary>
        HWORD_COLOR_TYPE_LINE = 0,
    }
    /// <summary>
    /// Legend positions as the engine numbers its legend locations (LegendPositionActor: left 0,
    /// top 1, bottom 2, none 3, right 4).
    /// </summary>
    public enum eLegendPositionType
    {
        /// <summary>
        /// The summary's "none" value 3 has no member. Casting the engine's 3 gives an unnamed
        /// eLegendPositionType, and a switch over the named members falls to its default branch for
        /// it.
        /// </summary>
        eLegendPositionLeft = 0,
        eLegendPositionTop = 1,
        eLegendPositionBottom = 2,
        eLegendPositionRight = 4,
        /// <summary>
        /// TopRight (5) lies beyond the five engine locations that the summary lists.
        /// </summary>
        eLegendPositionTopRight = 5,
    }
    public sealed class EChartLegendParamId
    {
        /// <summary>
        /// Parameter ids of a chart legend: whether it overlays the plot (1) and its location (2),
        /// which takes an eLegendPositionType number.
        /// </summary>
        public const int EChartLegendParamId_Overlay = 1;
        public const int EChartLegendParamId_Position = 2;
    }
    public enum ErrorValueType
    {
        /// <summary>
        /// The five kinds are numbered 0 to 4, ordered by name, so Cust is the default of an unset
        /// field.
        /// </summary>
        Cust = 0,
        FixedVal = 1,
        Percentage = 2,
        StdDev = 3,
        StdErr = 4,
    }
    public enum FrameErrorType
    {
        /// <summary>
        /// Zero means no error, so a result left at the default counts as success. TooManyWindow
        /// (1) is the only failure named here.
        /// </summary>
        FrameError_NoError = 0,
        FrameError_TooManyWindow = 1,
    }
    public enum FrameModeFlag
    {
        /// <summary>
        /// Not a [Flags] enum: its values overlap when combined, for example Normal | HwordCtrl
        /// gives 3, which is NormalNoRuncher. Assign exactly one mode and do not OR them together.
        /// </summary>
        FileOpen = 0,
        HwordCtrl = 1,
        Normal = 2,
        NormalNoRuncher = 3,
        OleServerView = 4,
        OleView = 5,
    }
    public enum FrameParameterType
    {
        /// <summary>
        /// Value types of frame parameters, 0 to 6. Decimal is 0 and so is what an unset field
        /// holds.
        /// </summary>
        Decimal = 0,
        Int = 1,
        Int16 = 2,
        Int32 = 3,
        Point = 4,
        Boolean = 5,
        UInt32 = 6,
    }
    public enum HangulHanjaConvertStatus
    {
        /// <summary>
        /// Outcomes of a Hangul/Hanja conversion. Only FAIL (2) and NO_CHARACTERS (3) report that
        /// nothing was converted.
        /// </summary>
        HANGUL_HANJA_CARET = 0,
        HANGUL_HANJA_CARET_HANJA = 1,
        HANGUL_HANJA_FAIL = 2,
        HANGUL_HANJA_NO_CHARACTERS = 3,
    }
    public sealed class HwordCoreDef
    {
        public enum CompatibilityMode
        {
            /// <summary>
            /// COMPATIBILITY_MODE_WORD_2010 is 0, so an unset mode reads as that one rather than
            /// OFFICE_2003.
            /// </summary>
            COMPATIBILITY_MODE_WORD_2010 = 0,
            OFFICE_2003 = 1,
        }
        /// <summary>
        /// Page background fill kinds (the background set's BNI_FILLTYPE item).
        /// </summary>
        public enum FillType
        {
            /// <summary>
            /// Background fill kinds 0 to 5, stored under item BNI_FILLTYPE (512). For example, a
            /// picture background is the value 5 under that item.
            /// </summary>
            FILL_BACKGROUND = 0,
            FILL_SOLID = 1,
            FILL_SHADE = 2,
            FILL_PATTERN = 3,
            FILL_TEXTURE = 4,
            FILL_PICTURE = 5,
        }
        public enum GradientDirection
        {
            /// <summary>
            /// The eight directions are numbered in name order, not around the compass. Adding 1
            /// does not rotate: LEFT (1) + 1 is LOWER_LEFT, but RIGHT (4) + 1 is TOP.
            /// </summary>
            LINEAR_BOTTOM = 0,
            LINEAR_LEFT = 1,
            LINEAR_LOWER_LEFT = 2,
            LINEAR_LOWER_RIGHT = 3,
            LINEAR_RIGHT = 4,
            LINEAR_TOP = 5,
            LINEAR_UPPER_LEFT = 6,
            LINEAR_UPPER_RIGHT = 7,
        }
        public enum JCValue
        {
            /// <summary>
            /// Numbered in name order, so the default 0 is JC_BOTH (justified), not JC_LEFT (3).
            /// </summary>
            JC_BOTH = 0,
            JC_CENTER = 1,
            JC_DISTRIBUTE = 2,
            JC_LEFT = 3,
            JC_RIGHT = 4,
            JC_THAI_DISTRIBUTE = 5,
        }
        public enum ObjectState
        {
            /// <summary>
            /// The only object state named here; as 0 it is also the default.
            /// </summary>
            OBJ_STATE_ORIGINAL = 0,
        }
        /// <summary>
        /// The engine's line spacing rules: 0 is the multiple of 240 the paragraph converter reads
        /// as single, 1.5, double or multiple spacing.
        /// </summary>
        public enum SPLINESPACE
        {
            /// <summary>
            /// With SPLS_MULTIPLE the spacing value is in 240ths of a line. For example 240 is
            /// single, 360 is 1.5 (360 / 240) and 480 is double.
            /// </summary>
            SPLS_MULTIPLE = 0,
            SPLS_EXACTLY = 1,
            SPLS_ATLEAST = 2,
        }
        /// <summary>
        /// The engine's heavy tab leader, which the tab dialog shows as its up-dots leader (the
        /// other leaders share the dialog's numbers 0 to 3).
        /// </summary>
        public enum TABLEADER
        {
            /// <summary>
            /// Five lies outside the dialog's 0 to 3. It is the only leader whose number differs
            /// between engine and dialog, so it must be translated in both directions.
            /// </summary>
            TABLEADER_HEAVY = 5,
        }
        /// <summary>
        /// The engine's display units, numbered as the Options dialog's unit combo counts them
        /// from 1 and HorizontalLineDlg reads them.
        /// </summary>
        public enum UnitType
        {
            /// <summary>
            /// There is no member 0, so default(UnitType) is an unnamed value. The combo's first
            /// entry maps to 1 (UNIT_POINT).
            /// </summary>
            UNIT_POINT = 1,
            UNIT_MILI = 2,
            UNIT_CENTIMETER = 3,
            UNIT_INCH = 4,
            UNIT_HEAN_PICA = 5,
            UNIT_PIXEL = 6,
        }
        /// <summary>
        /// How text flows around an object.
        /// </summary>
        public enum WrapType
        {
            /// <summary>
            /// WRAP_TYPE_SQUARE is 0 and therefore the default of an unset wrap field.
            /// </summary>
            WRAP_TYPE_SQUARE = 0,
            WRAP_TYPE_TIGHT = 1,
            WRAP_TYPE_THROUGH = 2,
            WRAP_TYPE_TOP_AND_BOTTOM = 3,
        }
        public enum SelectionType
        {
            /// <summary>
            /// Cell selection is 0 and so the default; table selection is 1.
            /// </summary>
            SELECTION_TYPE_CELL = 0,
            SELECTION_TYPE_TABLE = 1,
        }
        public enum GradientType
        {
            /// <summary>
            /// UNDEFINED (0) is what an unset field holds. The real gradient kinds are 1 to 4.
            /// </summary>
            UNDEFINED = 0,
            GRADIENT_LINEAR = 1,
            GRADIENT_CIRCLE = 2,
            GRADIENT_RECTANGLE = 3,
            GRADIENT_SHAPE = 4,
        }
        public enum AnchorValue
        {
            /// <summary>
            /// Anchors numbered 0 to 11 in name order. The margin sides (3 to 8) sit between
            /// ANCHOR_MARGIN and ANCHOR_PAGE.
            /// </summary>
            ANCHOR_COLUMN = 0,
            ANCHOR_LINE = 1,
            ANCHOR_MARGIN = 2,
            ANCHOR_MARGIN_BOTTOM = 3,
            ANCHOR_MARGIN_INSIDE = 4,
            ANCHOR_MARGIN_LEFT = 5,
            ANCHOR_MARGIN_OUTSIDE = 6,
            ANCHOR_MARGIN_RIGHT = 7,
            ANCHOR_MARGIN_TOP = 8,
            ANCHOR_PAGE = 9,
            ANCHOR_PARAGRAPH = 10,
            ANCHOR_TEXT = 11,
        }
        public sealed class BackgroundNodeItemDef
        {
            /// <summary>
            /// The fill kind item of the page background set (the picture fill actor writes 512).
            /// </summary>
            public const int BNI_FILLTYPE = 512;
        }
        public enum TextFlow
        {
            /// <summary>
            /// Five text flows, 0 to 4. BT_LR is 0 and so the default.
            /// </summary>
            BT_LR = 0,
            LR_TB = 1,
            LR_TB_V = 2,
            TB_RL = 3,
            TB_RL_V = 4,
        }
        /// <summary>
        /// The number of outline levels. An array sized by it has indexes 0 to 6.
        /// </summary>
        public const int OUTLINELVLMAXCOUNT = 7;
    }
    /// <summary>
    /// Engine site properties of the table borders: the dash style (11) and the pen width's place
    /// in the width list (14), as the Table tab's lists and the page borders dialog write them.
    /// </summary>
    public sealed class HwordPropertyId
    {
        /// <summary>
        /// 0x1101 (4353) lies far from 11 and 14, so the scale property cannot collide with the
        /// dash style or pen width properties.
        /// </summary>
        public const int HWORD_PROP_TABLE_BORDERSSET_SCALE = 0x1101;
        public const int HWORD_PROP_TABLE_BORDER_DASHSTYLE = 11;
        /// <summary>
        /// The stored value is a position in the width list, not a width in any unit.
        /// </summary>
        public const int HWORD_PROP_TABLE_BORDER_PENWIDTH = 14;
    }
    /// <summary>
    /// Item ids of the engine's parameter sets that the program names by set: the character shape
    /// (colour 523, underline colour 521, as the colour actors set them) and the borders dialog's
    /// border kinds (0 is "none chosen").
    /// </summary>
    public static class HwordSetId
    {
        public enum HWORDSETID_CHAR_SHAPE
        {
            HWORDITID_CHAR_SHAPE_UNDERLINE_COLOR = 521,
            HWORDITID_CHAR_SHAPE_COLOR = 523,
        }
        public enum HWORDSETID_BORDERS_DIALOG
        {
            /// <summary>
            /// Border kinds 1 to 12. HWORDITID_BORDERS_NO (5) is a choice the user makes (no
            /// borders), separate from 0, which has no member and means nothing was chosen.
            /// </summary>
            HWORDITID_BORDERS_BOTTOM = 1,
            HWORDITID_BORDERS_TOP = 2,
            HWORDITID_BORDERS_LEFT = 3,
            HWORDITID_BORDERS_RIGHT = 4,
            HWORDITID_BORDERS_NO = 5,
            HWORDITID_BORDERS_ALL = 6,
            HWORDITID_BORDERS_OUTSIDE = 7,
            HWORDITID_BORDERS_INSIDE = 8,
            HWORDITID_BORDERS_INSIDE_HORIZONTAL = 9,
            HWORDITID_BORDERS_INSIDE_VERTICAL = 10,
            HWORDITID_BORDERS_DIAGONAL_DOWN = 11,
            HWORDITID_BORDERS_DIAGONAL_UP = 12,
        }
    }
    public sealed class HwordVariantDef
    {
        public enum EHwordElementType
        {
            /// <summary>
            /// HwordNodeProp is 0, so an unset element type reads as a node property.
            /// </summary>
            HwordNodeProp = 0,
            HwordTextBox = 1,
        }
        /// <summary>
        /// Type codes the shape parameter items are set with.
        /// </summary>
        public static class EHwordParameterType
        {
            /// <summary>
            /// Kept as int constants rather than enum members, so they go straight into int
            /// parameters without a cast.
            /// </summary>
            public const int PrmComboBox_Sel = 1;
            public const int PrmNU_CheckBox_Sel = 2;
            public const int PrmUnit_Name = 3;
        }
        public enum EHwordRunState
        {
            /// <summary>
            /// False is 0 and true is 1. C# has no cast from bool, so convert with flag ?
            /// eTrueValue : eFalseValue.
            /// </summary>
            eFalseValue = 0,
            eTrueValue = 1,
        }
        /// <summary>
        /// P_HO_BOX_ALL is the only long here. Every other member is an int and widens to long
        /// without a cast.
        /// </summary>
        public const long P_HO_BOX_ALL = 1;
        public const int P_HO_BOX_AUTOFIT = 2;
        public const int P_HO_BOX_BOTTOMINSET = 3;
        public const int P_HO_BOX_LEFTINSET = 4;
        public const int P_HO_BOX_RIGHTINSET = 5;
        public const int P_HO_BOX_TOPINSET = 6;
        public const int P_HO_BOX_TXTDIRECTION = 7;
        public const int P_HO_BOX_TXTNOROTATION = 8;
        public const int P_HO_BOX_WORDWRAP = 9;
        public const int P_HO_ETC_DISTBOTTOM = 10;
        public const int P_HO_ETC_DISTLEFT = 11;
        public const int P_HO_ETC_DISTRIGHT = 12;
        public const int P_HO_ETC_DISTTOP = 13;
        public const int P_HO_SHPDLG_HORIZONTALPOINT = 14;
        public const int P_HO_SHPDLG_HORIZONTALPOINTTO = 15;
        public const int P_HO_SHPDLG_VERTICALPOINT = 16;
        public const int P_HO_SHPDLG_VERTICALPOINTTO = 17;
        /// <summary>
        /// RELATIVEFROM is 19 although it comes before WRAPTYPE (18). The ids from 1 to 19 are
        /// still each used once.
        /// </summary>
        public const int P_HO_SHPDLG_RELATIVEFROM = 19;
        public const int P_HO_WRA_WRAPTYPE = 18;
    }
    public enum MIME_TYPE
    {
        /// <summary>
        /// DOCX is 0, so an unset type reads as DOCX.
        /// </summary>
        DOCX = 0,
        RTF = 1,
        TEXT_PLAIN = 2,
    }
    /// <summary>
    /// How a document is being opened; NETFFICE_OPEN (8) is the attribute the shell command gives an
    /// online address.
    /// </summary>
    [System.Flags]
    public enum OpenAttr
    {
        /// <summary>
        /// As a [Flags] enum the bits combine, for example NEWDOCUMENT_OPEN | NETFFICE_OPEN is 9.
        /// DOCUMENT_OPEN is 0, so HasFlag(DOCUMENT_OPEN) is true for every value. Test for it by
        /// comparing the whole value with 0.
        /// </summary>
        DOCUMENT_OPEN = 0,
        NEWDOCUMENT_OPEN = 1,
        RECENTFILE_OPEN = 2,
        TEMPLATEFILE_OPEN = 4,
        NETFFICE_OPEN = 8,
    }
    /// <summary>
    /// Where an opened document goes (the file type index of the open dialog is cast to it).
    /// </summary>
    public enum OpenType
    {
        /// <summary>
        /// A dialog index of 2 or more cast to this type has no member name.
        /// </summary>
        OPEN_NORMAL = 0,
        OPEN_NEWFRAME = 1,
    }
    public sealed class ParameterDef
    {
        /// <summary>
        /// Item names of the picture and shape size/effect sets.
        /// </summary>
        public enum PName
        {
            /// <summary>
            /// Item names 0 to 9. The fixed-size flags (0, 1) come before the sizes (2, 3), the
            /// relative sizes (4, 5) and their bases (6, 7).
            /// </summary>
            EXPG_FIXEDWIDTH = 0,
            EXPG_FIXEDHEIGHT = 1,
            EXPG_GRAPHIC_WIDTH = 2,
            EXPG_GRAPHIC_HEIGHT = 3,
            EXPG_GRAPHIC_WIDTH_REL = 4,
            EXPG_GRAPHIC_HEIGHT_REL = 5,
            EXPG_REL_WIDTH_FROM = 6,
            EXPG_REL_HEIGHT_FROM = 7,
            EXP_DISPLAYTEXEFFECT = 8,
            PENBRUSH_TYPE = 9,
        }
    }
    public sealed class Property
    {
        /// <summary>
        /// 0x1201 (4609) is apart from the table scale id 0x1101 and the greeting ids that start at
        /// 0x1701, so these engine site properties do not overlap.
        /// </summary>
        public const int PT_IsJapanese = 0x1201;
    }
    public enum SaveActionValue
    {
        /// <summary>
        /// The only save action named here; as 0 it is also the default.
        /// </summary>
        SAVE_ACTION_SAVE_AS = 0,
    }
    public sealed class Script
    {
        /// <summary>
        /// Macro security levels (0 to 3; 3 blocks every macro).
        /// </summary>
        public enum HwordScriptSecurityLevel
        {
            /// <summary>
            /// Only level 1 of the range 0 to 3 has a name. Other levels have to be cast from int.
            /// </summary>
            WdscpPerformSecurityEachTime = 1,
        }
        public enum HwordScriptType
        {
            /// <summary>
            /// VBA is 0 and so the default script type.
            /// </summary>
            WdmdScriptVBA = 0,
        }
    }
    public sealed class WindowsColors
    {
        /// <summary>
        /// An int colour index, not a packed RGB value.
        /// </summary>
        public const int Black = 1;
    }
}

namespace HwordDefine.Default
{
    public enum FrameProperty
    {
        /// <summary>
        /// PICTURE_COLOR is 100 while the rest run from 0 to 24. All 26 values are still distinct.
        /// </summary>
        PROPERTY_HYPERLINK_DLG_LASTTAB_INDEX = 0,
        PROPERTY_PICTURE_COLOR = 100,
        PROPERTY_INIT_SEARCH_KEYWORD = 1,
        PROPERTY_NONE = 2,
        PROPERTY_OUTLINE_COLOR = 3,
        PROPERTY_PATTER_FIIL_INDEX = 4,
        PROPERTY_SHADE_COLOR = 5,
        PROPERTY_SHAPE_COLOR = 6,
        PROPERTY_TABLE_FILL_COLOR = 7,
        PROPERTY_TABLE_OUTLINE_COLOR = 8,
        PROPERTY_TEXT_COLOR = 9,
        PROPERTY_TEXT_HIGHTLIGHT_COLOR_INDEX = 10,
        PROPERTY_TEXT_OUTLINE_COLOR = 11,
        PROPERTY_UNDERLINE_COLOR = 12,
        PROPERTY_WORKSPACE_FILL_COLOR = 13,
        PROPERTY_WORKSPACE_FILL_GRADIENT = 14,
        PROPERTY_WORKSPACE_FILL_GRADIENT_DIRECTION = 15,
        PROPERTY_WORKSPACE_FILL_GRADIENT_INDEX = 16,
        PROPERTY_WORKSPACE_FILL_GRADIENT_TYPE = 17,
        PROPERTY_WORKSPACE_FILL_IMAGE_PATH = 18,
        PROPERTY_WORKSPACE_FILL_PATTERN_BACKGROUND_COLOR = 19,
        PROPERTY_WORKSPACE_FILL_PATTERN_FOREGROUND_COLOR = 20,
        PROPERTY_WORKSPACE_FILL_PATTERN_INDEX = 21,
        PROPERTY_WORKSPACE_FILL_TEXTURE_PATH = 22,
        PROPERTY_WORKSPACE_LINE_GRADIENT = 23,
        PROPERTY_WORKSPACE_TEXT_FILL_GRADIENT = 24,
    }
    /// <summary>
    /// Tabs of the object property pane, by their place in its IDC_ShapeProperty tab
    /// (ObjectPropertyWorkspaceBaseActor.ObjectPropertyTab).
    /// </summary>
    public sealed class ObjectPropertySheet
    {
        /// <summary>
        /// Tabs 0 and 1 of the pane have no constant here.
        /// </summary>
        public const int kSHEET_LAYOUT_SIZE = 4;
        public const int kSHEET_TEXT_EFFECT = 3;
        public const int kSHEET_TEXT_FORMAT = 2;
    }
    public sealed class ParameterName
    {
        /// <summary>
        /// All 23 names are long constants, 1 to 23. Each one needs an explicit cast wherever an
        /// int is expected.
        /// </summary>
        public const long NAME_BACK_FILL_GRADIENT_TYPE = 1;
        public const long NAME_CHART_GLOBAL_FILL = 2;
        public const long NAME_CHART_GLOBAL_TEXT = 3;
        public const long NAME_CHART_GLOBAL_TEXT_COLOR_INFO = 4;
        public const long NAME_CHART_GRADIENT_TYPE = 5;
        public const long NAME_CHART_TEXT_GRADIENT_BRUSH_COLORINFO = 6;
        public const long NAME_CHART_TEXT_GRADIENT_STOP_ALPHA = 7;
        public const long NAME_CHART_TEXT_GRADIENT_STOP_COLOR = 8;
        public const long NAME_CHART_TEXT_GRADIENT_STOP_POSITION = 9;
        public const long NAME_OBJ_BACK_FILL = 10;
        public const long NAME_OBJ_OUTLINE_HEIGHT = 11;
        public const long NAME_OBJ_OUTLINE_WIDTH = 12;
        public const long NAME_OBJ_PICTURE = 13;
        public const long NAME_OBJ_STATUS = 14;
        public const long NAME_PICTURE_SIZE_CX = 15;
        public const long NAME_PICTURE_SIZE_CY = 16;
        public const long NAME_SHAPE_TEXT_FLOW_TYPE = 17;
        public const long NAME_SHAPE_TEXT_VALUE = 18;
        public const long NAME_TEXT_ATTR_TEXT_FILL_GRADIENT_BRUSH = 19;
        public const long NAME_TEXT_GRADIENT_BRUSH_COLORINFO = 20;
        public const long NAME_TEXT_GRADIENT_STOP_ALPHA = 21;
        public const long NAME_TEXT_GRADIENT_STOP_COLOR = 22;
        public const long NAME_TEXT_GRADIENT_STOP_POSITION = 23;
    }
    public sealed class TalretecArSetItemID
    {
        public const int kChecked = 1;
    }
    public sealed class TalretecColorBaseItemID
    {
        /// <summary>
        /// Each Talretec*ItemID class numbers its items from 1, so the same number means different
        /// items in different sets. For example kColor is 1 in both TalretecColorItemID and
        /// TalretecShadowParamItemID, and the class must match the set being read.
        /// </summary>
        public const int kAlpha = 1;
    }
    public sealed class TalretecColorItemID
    {
        public const int kColor = 1;
    }
    public sealed class TalretecDegreeItemID
    {
        public const int kDegreeValue = 1;
    }
    public sealed class TalretecEffectBaseItemID
    {
        public const int kValue = 1;
    }
    public sealed class TalretecFillItemID
    {
        /// <summary>
        /// kNoFill (2) sits between the colour (1) and gradient (3) fill types.
        /// </summary>
        public const int kColorFillType = 1;
        public const int kNoFill = 2;
        public const int kGradientFillType = 3;
    }
    public sealed class TalretecGlowBaseItemID
    {
        /// <summary>
        /// kGlowTransparency is 1 in this base set but 3 in TalretecGlowItemID, so the id depends
        /// on which set it is written to.
        /// </summary>
        public const int kGlowTransparency = 1;
    }
    public sealed class TalretecGlowItemID
    {
        public const int kGlowColorValue = 1;
        public const int kGlowRadius = 2;
        public const int kGlowTransparency = 3;
    }
    public sealed class TalretecGradientFillItemID
    {
        public const int kPresetStyleID = 1;
    }
    public sealed class TalretecLineStyleItemID
    {
        public const int kCustomDash = 1;
        public const int kWidth = 2;
    }
    public sealed class TalretecReflectionBaseItemID
    {
        /// <summary>
        /// Blur, distance, size ratio and transparency are 1 to 4, in name order.
        /// </summary>
        public const int kReflectionBlur = 1;
        public const int kReflectionDistance = 2;
        public const int kReflectionSizeRatio = 3;
        public const int kReflectionTransparency = 4;
    }
    public sealed class TalretecShadowBaseItemID
    {
        /// <summary>
        /// Seven shadow items, 1 to 7, in name order.
        /// </summary>
        public const int kOuterShadowParam = 1;
        public const int kShadowAngle = 2;
        public const int kShadowBlur = 3;
        public const int kShadowDistance = 4;
        public const int kShadowSize = 5;
        public const int kShadowSkew = 6;
        public const int kShadowTransparency = 7;
    }
    public sealed class TalretecShadowParamItemID
    {
        /// <summary>
        /// kColor shares 1 with TalretecColorItemID.kColor, but it belongs to the shadow parameter
        /// set.
        /// </summary>
        public const int kColor = 1;
        public const int kTransparency = 2;
        public const int kValue = 3;
    }
    public sealed class TalretecShapeActionSet
    {
        /// <summary>
        /// Action-set ids 1 to 7. The spellings (Ouline) stand as the code uses them.
        /// </summary>
        public const int kGlowPreset = 1;
        public const int kReflectionPreset = 2;
        public const int kShadowPreset = 3;
        public const int kSetObjLineStyle = 4;
        public const int kSetSolidFillTransparency = 5;
        public const int kShapeOulineFill = 6;
        public const int kShapeOulineTransparency = 7;
    }
    public sealed class TalretecShapeItemID
    {
        /// <summary>
        /// kGradientFillType is 2 here but 3 in TalretecFillItemID, so the id has to come from the
        /// class of the set being filled.
        /// </summary>
        public const int kFill = 1;
        public const int kGradientFillType = 2;
        public const int kLineStyle = 3;
        public const int kOutlineFill = 4;
        public const int kOutlineTransparency = 5;
        public const int kSolidFillTransparency = 6;
    }
    public sealed class TalretecSizeItemID
    {
        /// <summary>
        /// Height is 1 and width is 2, so their order is the reverse of TalretecLineStyleItemID's
        /// kWidth (2) following kCustomDash.
        /// </summary>
        public const int kHeight = 1;
        public const int kWidth = 2;
    }
    public sealed class WordDefine
    {
        public const int ACT_BACKGROUND_VIEW_WATERMARK_SELECTED = 1;
        public const int ACT_COVER_CREATE = 2;
        public const int ACT_OBJECT_PROPERTY_IMAGE_FORMAT_EFFECT_GLOW = 3;
        public const int ACT_PICTURE_RECOLOR_OTHER_COLOR = 4;
        public const int ACT_VIEW_GROUND_HEADER_FOOTER_SUNKEN_RILIEVO_SELECTED = 5;
        public const int OPT_ACTION_OTHER_COLOR_VALUE = 6;
        /// <summary>
        /// The only long in WordDefine. It needs an explicit cast wherever an int is expected.
        /// </summary>
        public const long OPT_FRAME_ADVANCE_FILL_COLOR = 7;
        public const int OPT_IMAGE_SIZE_RELATIVE_ORIGINAL_SIZE = 8;
        public const int OPT_PICTURE_BRIGHTNESS_CORRECTION = 9;
        public const int OPT_PICTURE_COMPRESS_AUTO_COMPRESS = 10;
        public const int OPT_PICTURE_COMPRESS_CUT_COMPRESS = 11;
        public const int OPT_PICTURE_COMPRESS_DETAIL_BUTTON = 12;
        public const int OPT_PICTURE_COMPRESS_DOC_PRINT_QUALITY = 13;
        public const int OPT_PICTURE_CORRECTION_CONTRAST = 14;
        public const int OPT_PICTURE_PARAM_HEIGHT = 15;
        public const int OPT_PICTURE_PARAM_IMAGE_PATH = 16;
        public const int OPT_PICTURE_PARAM_WIDTH = 17;
        public const int OPT_PICTURE_SATURATION_COLOR_SATURATION = 18;
        public const int OPT_PICTURE_SATURATION_COLOR_TEMPERATURE = 19;
        public const int OPT_SHAPE_IMAGE_FORMAT_COLOR_TYPE = 20;
        public const int OPT_SHAPE_IMAGE_FORMAT_IMAGE_SIZE_ROTATEX = 21;
        public const int OPT_SHAPE_IMAGE_FORMAT_IMAGE_SIZE_ROTATEY = 22;
        public const int OPT_SHAPE_IMAGE_FORMAT_IMAGE_SIZE_ROTATE_BOTTOM = 23;
        public const int OPT_SHAPE_IMAGE_FORMAT_IMAGE_SIZE_ROTATE_CROP_LEFT = 24;
        public const int OPT_SHAPE_IMAGE_FORMAT_IMAGE_SIZE_ROTATE_RIGHT = 25;
        public const int PROP_CONFIGURE_PICTURE_AUTO_COMPRESS = 26;
        public const int PROP_CONFIGURE_PICTURE_COMPRESS_DATA_SAVE = 27;
        public const int PROP_CONFIGURE_PICTURE_PRINT_QUALITY = 28;
        public const int SET_BRIGHTNESS_CORRECTION_CONTRAST = 29;
        public const int SET_FILL_FILLET_VIEW = 30;
        public const int SET_IMAGE_FORMAT_IMAGE_SIZE_ROTATE_CROP = 31;
        public const int SET_SATURATION_COLOR_TEMPERATURE = 32;
    }
}

namespace HwordDefine.DlgDef
{
    /// <summary>
    /// Items of the change-text-direction dialog's set: the text (ChangeTextDirectionDlg's
    /// SetId.Main) and the layout (its ItemId.ID_VerticalStatus).
    /// </summary>
    public sealed class HWordDlgChangeTextDirectionDef
    {
        public const int c_TextDirectionLayOut = 3;
        /// <summary>
        /// The text item is a long 0 and the layout item an int 3, so one of the two needs a cast
        /// wherever both must share a type.
        /// </summary>
        public const long c_TextRangeString = 0;
    }
    /// <summary>
    /// The layouts of horizontally displayed text, numbered as ChangeTextDirectionDlg's
    /// VerticalStatusType (none yet, vertical, vertical compressed on one line).
    /// </summary>
    public enum horizontaldisplayID
    {
        /// <summary>
        /// Three layouts, 0 to 2. ROTATECHAR (0) is the default.
        /// </summary>
        HORIZONTALDISPLAY_ROTATECHAR = 0,
        HORIZONTALDISPLAY_PRESERVELINES = 1,
        HORIZONTALDISPLAY_SAMELINE = 2,
    }
    /// <summary>
    /// Items of the combine-characters dialog's set, as CombineCharDlg.ItemId numbers them: the
    /// text, the font, the size and the remove flag.
    /// </summary>
    public sealed class HWordDlgCombineCharDef
    {
        /// <summary>
        /// The text and enclosing-character items are long, while size and index are int.
        /// </summary>
        public const long c_TextCombineString = 0;
        public const long c_TextEncloseChar = 1;
        public const int c_TextCharSize = 2;
        public const int c_TextEncloseIndex = 3;
    }
    /// <summary>
    /// Items of the tab dialog's set, as TabConfigDlg.ItemId numbers them.
    /// </summary>
    public sealed class HWordDlgTabDef
    {
        public const long c_TabItem = 0;
        public const int c_taboldTabStopsTotal = 1;
        public const int c_tabItemPos = 2;
        public const int c_tabItemAlign = 3;
        public const int c_tabItemLead = 4;
        /// <summary>
        /// Items run 0 to 4 and then jump to 7, so 5 and 6 have no name here.
        /// </summary>
        public const int e_NullSet = 7;
    }
    /// <summary>
    /// Items of the format dialogs' engine sets (ID_*) and of the paragraph dialog's set (PS_*).
    /// </summary>
    public sealed class PsID
    {
        /// <summary>
        /// Format-dialog items 1 to 41 in name order. The tab and two-in-one ids (27 and 29 to 36,
        /// 39, 40) are long and need a cast wherever an int is expected.
        /// </summary>
        public const int ID_EndParaNewPage = 1;
        public const int ID_FirstInd = 2;
        public const int ID_HasChgMark = 3;
        public const int ID_Hidden = 4;
        public const int ID_IsIndividualTextRange = 5;
        public const int ID_IsKeepRow = 6;
        public const int ID_IsKinsokuInsert = 7;
        public const int ID_IsRowGirdAligned = 8;
        public const int ID_JC = 9;
        public const int ID_LeftInd = 10;
        public const int ID_LineSpace = 11;
        public const int ID_MirrorInd = 12;
        public const int ID_MtoNKeep = 13;
        public const int ID_OUTLVL = 14;
        public const int ID_OverFirstCharFix = 15;
        public const int ID_OverwriteYoon = 16;
        public const int ID_PAGERULE = 17;
        public const int ID_RangeRule = 18;
        public const int ID_RightInd = 19;
        public const int ID_SnapToWrid = 20;
        public const int ID_SpaceAfter = 21;
        public const int ID_SpaceAfterLines = 22;
        public const int ID_SpaceBefore = 23;
        public const int ID_SpaceBeforeLines = 24;
        public const int ID_SplitPage = 25;
        public const int ID_SuppressLineNumbers = 26;
        public const long ID_TABARRAY = 27;
        public const int ID_TABARRAYITEM = 28;
        public const long ID_TAB_COUNT = 29;
        public const long ID_TAB_KIND = 30;
        public const long ID_TAB_LEADER = 31;
        public const long ID_TAB_POS = 32;
        public const long ID_TP2In1MutipleReplace = 33;
        public const long ID_TP2In1SingleReplace = 34;
        public const long ID_TV2In1 = 35;
        public const long ID_TVaild = 36;
        public const int ID_TextGridAlignRule = 37;
        public const int ID_TextRange = 38;
        public const long ID_Tv2CharType = 39;
        public const long ID_Tv2OfCharSize = 40;
        public const int ID_UseOverfirstchar = 41;
        // The paragraph dialog's items (ParaDlg.ItemId), which ParaDlgActor's converter reads and
        // writes; the dialog's own code uses the same numbers (20 to 25 for the indents' units).
        public const int PS_CB_ALIGNMENT = (int)Hword.Dlg.ParaDlg.ItemId.IDC_BUTTON_AlignmentLeft;
        public const int PS_EDIT_LEVEL = (int)Hword.Dlg.ParaDlg.ItemId.IDC_COMBO_OutlineLevel;
        public const int PS_EDIT_LEFT_INDENT = (int)Hword.Dlg.ParaDlg.ItemId.IDC_SPIN_IndentationLeft;
        public const int PS_EDIT_RIGHT_INDENT = (int)Hword.Dlg.ParaDlg.ItemId.IDC_SPIN_IndentationRight;
        public const int PS_CB_SPECIAL_INDENT_TYPE = (int)Hword.Dlg.ParaDlg.ItemId.IDC_COMBO_FirstLine;
        public const int PS_EDIT_SPECIAL_INDENT = (int)Hword.Dlg.ParaDlg.ItemId.IDC_SPIN_FirstLineBy;
        public const int PS_CHK_INDENT_MIRROR = (int)Hword.Dlg.ParaDlg.ItemId.IDC_CHECK_MirrorIndent;
        /// <summary>
        /// The "before auto" and "after auto" entries take the ids of the spacing spins, not ids of
        /// their own.
        /// </summary>
        public const int PS_CHK_BEFOREAUTO = (int)Hword.Dlg.ParaDlg.ItemId.IDC_SPIN_ParaBefore;
        public const int PS_CHK_AFTERAUTO = (int)Hword.Dlg.ParaDlg.ItemId.IDC_SPIN_ParaAfter;
        public const int PS_CB_MULTIPLE_TYPE = (int)Hword.Dlg.ParaDlg.ItemId.IDC_COMBO_LineSpacing;
        public const int PS_EDIT_MULTIPLE_VALUE = (int)Hword.Dlg.ParaDlg.ItemId.IDC_SPIN_LineSpacing;
        public const int PS_CHK_SAME_WORD_COUNT = (int)Hword.Dlg.ParaDlg.ItemId.IDC_CHECK_SnapToGrid;
        public const int PS_CHK_PAGE_SPLIT = (int)Hword.Dlg.ParaDlg.ItemId.IDC_CHECK_ParaWindowControl;
        public const int PS_CHK_PARAKEEP = (int)Hword.Dlg.ParaDlg.ItemId.IDC_CHECK_ParaKeepNext;
        public const int PS_CHK_KEEPLINES = (int)Hword.Dlg.ParaDlg.ItemId.IDC_CHECK_ParaKeepLines;
        public const int PS_CHK_PARANEXTPAGE = (int)Hword.Dlg.ParaDlg.ItemId.IDC_CHECK_ParaBreakBefore;
        public const int PS_CHK_NOTLINENUMBER = (int)Hword.Dlg.ParaDlg.ItemId.IDC_CHECK_SupressLineNumbers;
        public const int PS_CHK_ALLOW_DECORATE_KINSOKU = (int)Hword.Dlg.ParaDlg.ItemId.IDC_CHECK_Kinsoku;
        public const int PS_CHK_ALLOW_DECORATE_OVERFIRSTCHAR = (int)Hword.Dlg.ParaDlg.ItemId.IDC_CHECK_OverflowPunct;
        public const int PS_CB_SAME_MATCH_GRID = (int)Hword.Dlg.ParaDlg.ItemId.IDC_COMBO_TextAlign;
        // Engine values the dialog has no control for: numbered after its last item, so what the
        // engine gave comes back through the dialog unchanged.
        public const int PS_CHK_KEEPNEXT = (int)Hword.Dlg.ParaDlg.ItemId.ID_TAB_DISABLE + 1;
        /// <summary>
        /// Each entry counts up from PS_CHK_KEEPNEXT. With D as ID_TAB_DISABLE, PS_CHK_KEEPNEXT is
        /// D + 1, this one D + 2 and PS_CHK_OVERFIRSTCHAR_FIX D + 7, all above every ParaDlg item.
        /// </summary>
        public const int PS_CHK_LINESMATCHGRID = PS_CHK_KEEPNEXT + 1;
        public const int PS_CHK_DEC_CHANGE = PS_CHK_KEEPNEXT + 2;
        public const int PS_CHK_NOTSHOWTEXT = PS_CHK_KEEPNEXT + 3;
        public const int PS_CHK_ALLOW_CP_PROOFING = PS_CHK_KEEPNEXT + 4;
        public const int PS_CHK_ALLOW_DECORATE_JOONG = PS_CHK_KEEPNEXT + 5;
        public const int PS_CHK_OVERFIRSTCHAR_FIX = PS_CHK_KEEPNEXT + 6;
    }
}

namespace Talretec.Enums
{
    /// <summary>
    /// Engine object definitions the dialogs name.
    /// </summary>
    public static class EO
    {
        /// <summary>
        /// Type codes of parameter-set items (the values the item setters are given).
        /// </summary>
        public enum DataType
        {
            /// <summary>
            /// DT_INT and PropertyType.Int both carry 4, so an item written with either code gets
            /// the same type.
            /// </summary>
            DT_INT = 4,
        }
    }
}

namespace Hword.Dlg
{
    /// <summary>
    /// Set ids of the bullet dialog's engine sets.
    /// </summary>
    public enum ParamSetType
    {
        /// <summary>
        /// The only set id named here, so the bullet set is set 1.
        /// </summary>
        PARAM_SET_BULLET = 1,
    }

    /// <summary>
    /// Item ids inside the bullet set.
    /// </summary>
    public enum ParamItemType
    {
        /// <summary>
        /// Item 1 of the bullet set holds the bullet's font name.
        /// </summary>
        PARAM_ITEM_BULLET_FONT_NAME = 1,
    }

    /// <summary>
    /// Codes the envelope and form-field dialogs use: the value types they write items with
    /// (a manual envelope size is an int), the engine property that keeps the chosen envelope
    /// type, and the preview set's font item.
    /// </summary>
    public enum PropertyType : uint
    {
        /// <summary>
        /// Int and PT_ManualSize are both 4. A value of 4 cannot tell them apart, and Enum.ToString
        /// on it may return either name.
        /// </summary>
        Int = 4,
        UInt = 8,
        PT_ManualSize = 4,
        /// <summary>
        /// The underlying type is uint. 0x2001 (8193) and 0x2002 (8194) lie far above the type
        /// codes 4 and 8.
        /// </summary>
        PT_EnvelopeType = 0x2001,
        PT_FontPreview = 0x2002,
    }
}

namespace Hword.Define
{
    /// <summary>
    /// The picture, equation and frame definitions the updaters name under Hword.Define.
    /// </summary>
    public static class HwordDefine
    {
        public static class Default
        {
            /// <summary>
            /// Item ids of a picture's attribute set (548: whether it sits in a header or footer).
            /// </summary>
            public static class Attribute
            {
                /// <summary>
                /// Picture attribute items 512 to 517, then 548. Nothing here names 518 to 547.
                /// </summary>
                public const int BRIGHTNESS = 512;
                public const int CONTRAST = 513;
                public const int SATURATION = 514;
                public const int COLOR_TEMPERATURE = 515;
                public const int PICTURE_FILTER = 516;
                public const int VALUE_VALIDITY = 517;
                public const int IN_HEADER_FOOTER = 548;
            }
            public static class Constant
            {
                /// <summary>
                /// TRUE and PICTURE_FILTER_GRAYSCALE are both 1, so a 1 read back means one or the
                /// other only according to which item it came from.
                /// </summary>
                public const int TRUE = 1;
                public const int PICTURE_FILTER_GRAYSCALE = 1;
                public const int PICTURE_FILTER_BLACKANDWHITE = 2;
                public const int PICTURE_FILTER_SEPHIA = 3;
            }
            /// <summary>
            /// The equation preset lists of the ribbon, numbered as the action of the gallery that
            /// inserts from them (EquationActor.cs: 37133 to 37145).
            /// </summary>
            public static class List
            {
                /// <summary>
                /// The list ids run 37133 to 37143. CHARACTER (37134) is listed last but numbered
                /// second, and 37144 and 37145 have no member here.
                /// </summary>
                public const int MATHPRESET_LIST_UI_DEFAULT = 37133;
                public const int MATHPRESET_LIST_UI_FRACTION = 37135;
                public const int MATHPRESET_LIST_UI_SUPER_SUB_SCRIPT = 37136;
                public const int MATHPRESET_LIST_UI_RADICAL = 37137;
                public const int MATHPRESET_LIST_UI_INTEGRAL = 37138;
                public const int MATHPRESET_LIST_UI_LARGE_OPERATOR = 37139;
                public const int MATHPRESET_LIST_UI_PARENTHESIS = 37140;
                public const int MATHPRESET_LIST_UI_FUNCTION = 37141;
                public const int MATHPRESET_LIST_UI_ACCENT = 37142;
                public const int MATHPRESET_LIST_UI_LIMIT_LOG = 37143;
                public const int MATHPRESET_LIST_UI_CHARACTER = 37134;
            }
        }
    }
}

namespace Talretec.Foundation.Framework
{
    /// <summary>
    /// Items of the engine's half/full-width conversion set (ConvertFullHalfWidthDlgActor copies
    /// the dialog's character-class flags to them).
    /// </summary>
    public enum WdpConvertHalfFullCharParameterSetItem
    {
        /// <summary>
        /// Six items, 0 to 5, one for each character class the conversion can include.
        /// </summary>
        WdpConvertHalfFullCharParameterSet_Item_IncludeAlphabet = 0,
        WdpConvertHalfFullCharParameterSet_Item_IncludeNumber = 1,
        WdpConvertHalfFullCharParameterSet_Item_IncludeSign = 2,
        WdpConvertHalfFullCharParameterSet_Item_IncludePunc = 3,
        WdpConvertHalfFullCharParameterSet_Item_IncludeHangul = 4,
        WdpConvertHalfFullCharParameterSet_Item_IncludeKatakana = 5,
    }
}
