// Stand-in for the word processor engine's managed HwordAppModule module (called members only; Set…/Get… values kept in memory).
namespace HwordAppModule
{
    public partial class ACTION
    {
        public const int ACTION_SHAPE_SET_ARROW_INFO = 1;
        public const int ACTION_SHAPE_SET_CHART_ARROW = 2;
    }
    public enum ActionId
    {
        FillRenderFillSldrChangeCmd = 0,
        NoCheckAndStatusReflectChrtcmd = 1,
        ObjectTreeDisplaysObjectAlwaysCmd = 2,
        ObjectTreeDisplaysObjectNeverCmd = 3,
        OutlineGradientPresetOutlineGradPresetCmd = 4,
        ShapeFillSettingCmd = 5,
        ShapeGradientStopActorCmd = 6,
        ShapeOutlineGradPropertySettingCmd = 7,
        ShapeTextGradPropertySettingCmd = 8,
    }
    public partial class ActionIDNameSpace
    {
        public const int HWPCMD_DoActionAddCol = 1;
        public const int HWPCMD_DoActionChangeCellDataInChartTable = 2;
        public const int HWPCMD_DoActionChangeRowOrColLabel = 3;
        public const int HWPCMD_DoActionDelCol = 4;
        public const int HWPCMD_DoActionLegendOverlay = 5;
        public const int HWPCMD_DoActionTOShapeStyle = 6;
    }
    public enum ActionParameterType
    {
        ApplyGradPreset = 0,
        FillRenderFillSldrChangeCmd = 1,
        ObjectTreeState = 2,
        ShapeFillSettingCmd = 3,
    }
    /// <summary>
    /// The gallery controls a pick runs through OnGroupItemSelected and OnListChange: numbers of their own, apart from
    /// every other action the frame runs (the watermark pick's 1 among them), so that each keeps its own pick.
    /// </summary>
    public enum ActionType
    {
        SetActionGlow = 70001,
        SetActionShadow = 70002,
        SetActionShapeFormat = 70003,
        SetActionStyle = 70004,
        SetReflection = 70005,
        SetShapeGlow = 70006,
        SetShapeOutlineLineArrowStyle = 70007,
        SetShapeShadow = 70008,
        SetShapeStyle = 70009,
    }
    /// <summary>
    /// A shape's vertical alignment (item 520) as VerticalFitnessComboActor writes it: top 1 ... outside 5.
    /// </summary>
    public enum AlignmentValue_Y_TYPE
    {
        Y_ALIGN_BOTTOM = 3,
        Y_ALIGN_CENTER = 2,
        Y_ALIGN_INSIDE = 4,
        Y_ALIGN_OUTSIDE = 5,
        Y_ALIGN_TOP = 1,
    }
    public partial class BackgroundKey
    {
        public const int Alpha = 1;
    }
    public partial class CartParameterItem
    {
        public const int DataItemset = 1;
    }
    public partial class ChartFillItem
    {
        public const int BackgroundAlpha = 1;
        public const int FillAlpha = 2;
        public const int FillColor = 3;
    }
    public partial class ChartGradationStopItem
    {
        public const int GradationStopFillColor = 1;
        public const int GradationStopList = 2;
        public const int GradationStopOpacity = 3;
        public const int GradationStopPosition = 4;
    }
    public partial class ChartLegendLocation
    {
        public const int ChartLegendLocationType = 1;
    }
    public partial class ChartLegendOverlap
    {
        public const int ChartOverlap = 1;
    }
    public enum ChartParameterType
    {
        Fill = 0,
        Gradation = 1,
        GradationStop = 2,
        Line = 3,
    }
    public partial class ChartPropertyKey
    {
        public const int BrushPropertyItemSet = 1;
    }
    public partial class CHwordDrawTemplateMgr
    {
        public void SetPath(string p0, string p1)
        {
            global::HwordAppModule.StandInState.Set(this, "Path" + ":" + p0, p1);
        }
        public void SetSectionName(string p0, string p1)
        {
            global::HwordAppModule.StandInState.Set(this, "SectionName" + ":" + p0, p1);
        }
        public bool LoadCategory()
        {
            // Always true here, and nothing is loaded; the counts and strings come only from
            // values stored through StandInState.
            return true;
        }
        public int GetCategoryIdCount(string p0)
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "CategoryIdCount" + ":" + p0);
        }
        public string GetCategoryIdStr(string p0, int p1)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "CategoryIdStr" + ":" + p0 + ":" + p1);
        }
        public string GetCategoryValueStr(string p0, int p1)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "CategoryValueStr" + ":" + p0 + ":" + p1);
        }
        public bool LoadItem(string p0, int p1)
        {
            return true;
        }
        public int GetItemIdCount(string p0)
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ItemIdCount" + ":" + p0);
        }
        public string GetItemIdStr(string p0, int p1)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "ItemIdStr" + ":" + p0 + ":" + p1);
        }
        public string GetItemValueStr(string p0, int p1)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "ItemValueStr" + ":" + p0 + ":" + p1);
        }
    }
    public partial class CHwordEngineProxy
    {
        public bool IsAvailableClipboard(uint p0)
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "AvailableClipboard" + ":" + p0);
        }
        public int GetMacroSecurity()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "MacroSecurity");
        }
        public bool IsOverwriteMode()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "OverwriteMode");
        }
        public global::System.Collections.Generic.List<global::HwordAppModule.ClipboardData> GetClipboardDatas()
        {
            return global::HwordAppModule.StandInState.Get<global::System.Collections.Generic.List<global::HwordAppModule.ClipboardData>>(this, "ClipboardDatas");
        }
    }
    public partial class CHwordEngineSiteProxy
    {
        public void SetProperty(object p0, object p1)
        {
            // An id given as an enum or any integer type is kept under its number, as the
            // GetProperty(uint, …) reads look it up.
            object id = p0 is global::System.IConvertible && !(p0 is string) ? (object)global::System.Convert.ToInt64(p0) : p0;
            global::HwordAppModule.StandInState.Set(Properties, "Property" + ":" + id, p1);
        }
        public void LoadAppState()
        {
        }
        public void SaveAppState()
        {
        }
        public void SetSecurityLevel(int p0)
        {
            global::HwordAppModule.StandInState.Set(this, "SecurityLevel", p0);
        }
        public int GetSecurityLevel()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "SecurityLevel");
        }
        public void SetMacroVisibility(int p0)
        {
            global::HwordAppModule.StandInState.Set(this, "MacroVisibility", p0);
        }
        public int GetMacroVisibility()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "MacroVisibility");
        }
        public global::TalretecParameterSetModule.TalretecParameterSet GetColorProperty(uint p0)
        {
            return global::HwordAppModule.StandInState.Get<global::TalretecParameterSetModule.TalretecParameterSet>(this, "ColorProperty" + ":" + p0);
        }
        public void SetColorProperty(uint p0, global::TalretecParameterSetModule.TalretecParameterSet p1)
        {
            global::HwordAppModule.StandInState.Set(this, "ColorProperty" + ":" + p0, p1);
        }
        public string GetProperty(uint p0)
        {
            return global::HwordAppModule.StandInState.Get<string>(Properties, "Property" + ":" + p0);
        }
        public void NotifyDocumentPreview(string p0, global::System.IntPtr p1)
        {
        }
    }
    public partial class CHwordFileTemplateMgr
    {
        public string GetItemTitle(string p0)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "ItemTitle" + ":" + p0);
        }
        public void SetPath(string p0, string p1)
        {
            global::HwordAppModule.StandInState.Set(this, "Path" + ":" + p0, p1);
        }
        public void SetSectionName(string p0, string p1)
        {
            global::HwordAppModule.StandInState.Set(this, "SectionName" + ":" + p0, p1);
        }
        public void LoadLauncher()
        {
        }
        public int GetLauncherIdCount(string p0)
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "LauncherIdCount" + ":" + p0);
        }
        public string GetLauncherValueStr(string p0, int p1)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "LauncherValueStr" + ":" + p0 + ":" + p1);
        }
        public void LoadRecentInfo(string p0)
        {
        }
        public int GetRecentCount(string p0)
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "RecentCount" + ":" + p0);
        }
        public string GetRecentPackageName(int p0)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "RecentPackageName" + ":" + p0);
        }
        public string GetRecentItemName(int p0)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "RecentItemName" + ":" + p0);
        }
        public void LoadCategory()
        {
        }
        public int GetCategoryIdCount(string p0)
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "CategoryIdCount" + ":" + p0);
        }
        public string GetCategoryIdStr(string p0, int p1)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "CategoryIdStr" + ":" + p0 + ":" + p1);
        }
        public string GetRecentItemPath(int p0)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "RecentItemPath" + ":" + p0);
        }
        public string GetItemPath(int p0)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "ItemPath" + ":" + p0);
        }
        public void AddRecentList(string p0, string p1, string p2)
        {
        }
        public void SaveRecentInfo(string p0)
        {
        }
        public string GetCategoryValueStr(string p0, int p1)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "CategoryValueStr" + ":" + p0 + ":" + p1);
        }
        public bool LoadItem(string p0)
        {
            return true;
        }
        public int GetItemCount()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ItemCount");
        }
    }
    /// <summary>
    /// Value kinds of the engine's style and page items (the type code they are stored with).
    /// </summary>
    public static class StyleType
    {
        public enum StyleValueType
        {
            ENUMERATED = 4,
            TWIP = 5,
            LENGTH = 10,
        }
    }
    public partial class ClipboardData
    {
        public uint Cf { get; set; }
        public uint Tymed { get; set; }
        public string Desc { get; set; }
    }
    public partial class ComCommandIDDef
    {
        public const int FormatApplyTheme = 1;
        public const int FormatApplyThemeColor = 2;
        public const int FormatApplyThemeFont = 3;
        public const int InsertAutoFormula = 54328;
        public const int InsertFloatingTextBox = 5;
    }
    public partial class CommandIdLogItem
    {
        public const int CommandId = 1;
    }
    public partial class ConvertCaseProperty
    {
        public const int Lower = 1;
        public const int Random = 2;
        public const int Sentence = 3;
        public const int Upper = 4;
        public const int Word = 5;
        public const int toggle = 6;
    }
    public partial class ConvertHanja
    {
        public const int ConvertHanja_AllPassMulti = 1;
        public const int ConvertHanja_CurrentHangulIndex = 2;
        public const int ConvertHanja_EnableReturn = 3;
        public const int ConvertHanja_HanjaReadingCheck = 4;
        public const int ConvertHanja_SelectedHanja = 5;
        public const int ConvertHanja_SetString_CurrentHangul = 6;
        public const int ConvertSpecialCharacter_SelectedHanja = 7;
    }
    public partial class ConvertKoreanItem
    {
        public const int IConvertKoreanSetArrayKanja = 1;
        public const int IConvertKoreanSetEnableRtub = 2;
        public const int IConvertKoreanSetIsForeign = 3;
        public const int IConvertKoreanSetIsFormerjanji = 4;
        public const int IConvertKoreanSetKanjiCombi = 5;
        public const int IConvertKoreanSetSelectedKanja = 6;
        public const int IConvertKoreanSetStringIDlgCurHangul = 7;
    }
    public partial class ConvertOption
    {
        public const int ConvertOptionIdle = 1;
        public const int WdcSetContantsEdit1 = 2;
        public const int WdcSetContantsEdit2 = 3;
        public const int WdcSetContantsEdit3 = 4;
        public const int WdcSetContantsEdit4 = 5;
        public const int WdcSetContantsEdit5 = 6;
    }
    public partial class DgnChart
    {
        public const int CHART_FRAME_ITEM_LINE = 1;
        public const int ITEM_CHART_FRAME = 2;
    }
    public partial class DgnChartFill
    {
        public const int FILL_GRADIENT = 1;
        public const int FILL_GRADIENT_SHADE_TYPE = 2;
        public const int FILL_GRADIENT_START_ANGLE = 3;
        public const int GRADIENT_ITEM_GRADIENT_STOPS = 4;
        public const int GRADIENT_STOPS_ITEM_ALPHA = 5;
        public const int GRADIENT_STOPS_ITEM_COLOR = 6;
        public const int GRADIENT_STOPS_ITEM_OFFSET = 7;
    }
    public partial class DlgReturn
    {
        public const int IDCANCEL = 1;
        public const int IDNO = 2;
        public const int IDOK = 3;
        public const int IDYES = 4;
    }
    public enum DocErrorType
    {
        ERR_DETECT_APP = 0,
        ERR_READONLY_FILE = 1,
    }
    public enum DocStatus
    {
        STATUS_NONE = 0,
    }
    /// <summary>
    /// The kind GetDocumentType reports for a document that is not an ordinary one (0): an online
    /// block-storage file, a temporary HWP file.
    /// </summary>
    public enum FileKind
    {
        BlockFile = 1,
        TempHwpFile = 2,
    }
    public partial class FillFormat
    {
        public const int Type = 1;
    }
    public partial class FillFormatItem
    {
        public const int Value = 1;
    }
    public partial class FillGradationGroup
    {
        public const int Bright = 1;
        public const int Dark = 2;
    }
    public partial class FillGradient
    {
        public const int Angle = 1;
        public const int Key = 2;
        public const int Type = 3;
    }
    public partial class FillItem
    {
        public const int FillColor = 1;
        public const int Trans = 2;
    }
    public partial class FillParaBaseItem
    {
        public const int GradientStopList = 1;
    }
    public partial class FrameDialogBoxEndCode
    {
        public const int Ok = 1;
    }
    public partial class FrameWorkSpaceTabs
    {
        public const int Picture = 5;
    }
    public partial class GlobalPropertyID
    {
        public const int PROPERTY_CHAR_UNIT = 0x1801;
    }
    public partial class GradationAngleItem
    {
        public const int GradationAngle = 1;
    }
    public partial class GradationStopItem
    {
        public const int GradationStopFillColor = 1;
        public const int GradationStopOpacity = 2;
        public const int GradationStopPosition = 3;
    }
    public partial class GradientFillItem
    {
        public const int GRADIENT_FILL_SHADE_TYPE = 1;
        public const int GRADIENT_FILL_START_ANGLE = 2;
    }
    public partial class GradtationPresetItem
    {
        public const int GradationPresetIndex = 1;
    }
    public enum GradType
    {
        Line = 0,
    }
    public partial class HanjaDicParameterSetItem
    {
        public const int EnableReturn = 1;
        public const int SelectedHanja = 2;
        public const int SetString_CurrentHangul = 3;
    }
    public partial class CommandId
    {
        public const int ExecuteSetChartGradientBrushAction = 1;
        public const int ExecuteSetGradientTypeFromListAction = 2;
    }
    public partial class Hncp
    {
        public static class TalretecProperty
        {
            public enum PropertyString
            {
                DefaultOpenType = 0x1B01,
            }
        }
    }
    public partial class HwordActionId
    {
        public const int SetActionGlowNone = 1;
        public const int SetActionPictureOutlineLineColor = 2;
        public const int SetActionShadowNone = 3;
        public const int SetActionShapeFillGradationStr = 4;
        public const int SetActionShapeFillGradationType = 5;
        public const int SetActionShapeFillImage = 6;
        public const int SetActionShapeFillNotAvail = 7;
        public const int SetActionShapeFillNull = 8;
        public const int SetActionShapeFillSolidColor = 9;
        public const int SetActionShapeOutlineLineColor = 10;
        public const int SetActionShapeOutlineLineNotAvail = 11;
        public const int SetActionShapeOutlineLineNull = 12;
        public const int SetOutlineLineDashLineStyle = 13;
        public const int SetOutlineLineWidth = 14;
        public const int SetPictureFillGradationType = 15;
        public const int SetPictureFillSolidColor = 16;
        public const int SetReflectionNone = 17;
        public const int SetShapeFillTexture = 18;
        public const int SetShapeGlowNone = 19;
        public const int SetShapeOutlineLineDashLineStyle = 20;
        public const int SetShapeOutlineLineWidth = 21;
        public const int SetShapeShadowNone = 22;
    }
    public enum HwordActionID
    {
        ApplyPageBackColor = 0,
    }
    public partial class HwordActionManager
    {
        public bool IsExitsAction(int p0)
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "ExitsAction" + ":" + p0);
        }
        public bool HasParam(int p0)
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "Param" + ":" + p0);
        }
    }
    public enum HwordAppModuleType
    {
        HCI_040_201 = 60691, // the style status action (Hand/HwordStyles.cs), on a number of the stand-in's own
        SID_PI_FONTPROP_FONT_HEIGHT = 1,
        SID_PI_FONTPROP_FONT_ITALIC = 2,
        SID_PI_FONTPROP_FONT_NAME_EASTASIA = 3,
        SID_PI_FONTPROP_FONT_NAME_V = 4,
        SID_PI_FONTPROP_FONT_NAME_WESTERN = 5,
        SID_PI_FONTPROP_FONT_UNDERLINE = 6,
        SID_PI_FONTPROP_FONT_WEIGHT = 7,
        SID_PI_PARAPROP_ALIGN = 8,
        SID_PI_PARAPROP_INDENTATION = 9,
        SID_PI_PARAPROP_LINESPACING_O = 10,
        SID_PI_PARAPROP_LINESPACING_T = 11,
        SID_PI_PARAPROP_MARGINLEFT = 12,
        SID_PI_PARAPROP_MARGINRIGHT = 13,
        SID_PI_STYLEMANAGER_BASE_INDEX = 14,
        SID_PI_STYLEMANAGER_NEW = 15,
        SID_PI_STYLE_ALIAS = 16,
        SID_PI_STYLE_HIDDEN = 17,
        SID_PI_STYLE_INDEX = 18,
        SID_PI_STYLE_LOCKED = 19,
        SID_PI_STYLE_MODIFIED = 20,
        SID_PI_STYLE_NEXT_INDEX = 21,
        SID_PI_STYLE_PROTECT = 22,
        SID_PI_STYLE_SEMIHIDDEN = 23,
        SID_PI_STYLE_STANDARD = 24,
        SID_PI_STYLE_TYPE = 25,
        SID_PS_BULLET = 26,
        SID_PS_CELLSTYLE = 27,
        SID_PS_FONT = 28,
        SID_PS_FONTCOLOURPROP = 29,
        SID_PS_FONTPROPERTIES = 30,
        SID_PS_PARA = 31,
        SID_PS_PARAPROPERTIES = 32,
        SID_PS_STYLE = 33,
        SID_PS_STYLEMANAGER = 34,
        SID_PS_TABLEPROPERTIES = 35,
    }
    public partial class HwordAppProperty
    {
        public global::HwordAppModule.HwordColorProperty PictureColor { get; set; }
    }
    public partial class HwordAppProxy
    {
        public void SetAppSite(object p0)
        {
            global::HwordAppModule.StandInState.Set(this, "AppSite", p0);
        }
        public void ClearMemory()
        {
        }
        public void RegisterDRMModule()
        {
        }
        public void RegisterClipboardSite(global::TalretecOfficeModule.IClipboardSiteCli p0)
        {
        }
        public void UnregisterClipboardSite(global::TalretecOfficeModule.IClipboardSiteCli p0)
        {
        }
        public void RegisterServer(bool p0)
        {
        }
        public void SetEmbedded(bool p0)
        {
            global::HwordAppModule.StandInState.Set(this, "Embedded", p0);
        }
        public void OnChangeSkin()
        {
        }
        public void ReleaseSDSManager()
        {
        }
        public void RegisterClassObjects()
        {
        }
        public void RegisterDocObject()
        {
        }
    }
    public partial class HwordColorProperty
    {
        public object ColorSet { get; set; }
    }
    public static partial class HwordDef
    {
    }
    public partial class HwordDoc
    {
    }
    public partial class HwordDocPropertiesSetHandlerProxy
    {
        public bool IsDocumentProtectionState()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "DocumentProtectionState");
        }
    }
    public partial class HwordDocProxy
    {
        public int GetPrintOption()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "PrintOption");
        }
        public void SetPrintOption(int p0)
        {
            global::HwordAppModule.StandInState.Set(this, "PrintOption", p0);
        }
        public void SetReadOnlyMode(bool p0)
        {
            global::HwordAppModule.StandInState.Set(this, "ReadOnlyMode", p0);
        }
        public string Password(string p0, int p1)
        {
            return default(string);
        }
        public bool GetReadOnlyFile()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "ReadOnlyFile");
        }
        public bool IsTracking()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "Tracking");
        }
        public int GetSelectedWordCount(global::HwordAppModule.HwordFrameProxy p0, bool p1)
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "SelectedWordCount" + ":" + p0 + ":" + p1);
        }
        public uint GetDocLastError()
        {
            return global::HwordAppModule.StandInState.Get<uint>(this, "DocLastError");
        }
        public uint GetDocumentType()
        {
            return global::HwordAppModule.StandInState.Get<uint>(this, "DocumentType");
        }
        public object GetDocStatus()
        {
            return global::HwordAppModule.StandInState.Get<object>(this, "DocStatus");
        }
        public void SetDocStatus(object p0)
        {
            global::HwordAppModule.StandInState.Set(this, "DocStatus", p0);
        }
        public void SetReadOnlyFile(bool p0)
        {
            global::HwordAppModule.StandInState.Set(this, "ReadOnlyFile", p0);
        }
        public global::TalretecParameterSetModule.TalretecParameterSet GetStatisticInfo(global::TalretecParameterSetModule.TalretecParameterSet p0)
        {
            return global::HwordAppModule.StandInState.Get<global::TalretecParameterSetModule.TalretecParameterSet>(this, "StatisticInfo" + ":" + p0);
        }
    }
    public partial class HwordFrameProxy
    {
        public float ComputeZoomMultiPage(int p0, int p1)
        {
            return MultiPageRatio(p0, p1);
        }
        /// <summary>
        /// The fit ratios of the view (page, width, text); the stand-in lays out no page in a
        /// window, so each fits at 100%.
        /// </summary>
        public double ComputeZoomFitPage()
        {
            return 1.0;
        }
        public double ComputeZoomFitWidth()
        {
            return 1.0;
        }
        public double ComputeZoomFitText()
        {
            return 1.0;
        }
        public void OnSkinChange()
        {
        }
        public void UpdateAllWindow()
        {
        }
        public void LoadAutoSaveFiles()
        {
        }
        public bool SaveVfsFile(global::HwordAppModule.HwordDocProxy p0, string p1, string p2, uint p3)
        {
            return true;
        }
        public global::HwordAppModule.HwordTranslateManagerProxy GetTranslateManager()
        {
            global::HwordAppModule.HwordTranslateManagerProxy manager = global::HwordAppModule.StandInState.Get<global::HwordAppModule.HwordTranslateManagerProxy>(this, "TranslateManager");
            // Created on the first call and stored, so later calls on the same frame return the
            // same proxy.
            if (manager == null)
            {
                manager = new global::HwordAppModule.HwordTranslateManagerProxy();
                global::HwordAppModule.StandInState.Set(this, "TranslateManager", manager);
            }
            return manager;
        }
        public global::HwordAppModule.HwordUIImageManager GetUIImageManager()
        {
            return global::HwordAppModule.StandInState.Get<global::HwordAppModule.HwordUIImageManager>(this, "UIImageManager");
        }
        public void OnDlgRealTimeSearch()
        {
        }
    }
    public partial class HwordMarkerProxy
    {
        public bool IsEnableFormField()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "EnableFormField");
        }
        public global::System.Windows.Point GetSmartTagRangePos(bool p0)
        {
            return global::HwordAppModule.StandInState.Get<global::System.Windows.Point>(this, "SmartTagRangePos" + ":" + p0);
        }
        public void RequestDrawingCache()
        {
        }
        public bool IsInMathRange()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "InMathRange");
        }
        public bool IsOnlyMathSelection()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "OnlyMathSelection");
        }
        public global::HwordAppModule.StoryType GetStoryType()
        {
            return global::HwordAppModule.StandInState.Get<global::HwordAppModule.StoryType>(this, "StoryType");
        }
        public global::HwordAppModule.SelectionType GetSelectionType()
        {
            return global::HwordAppModule.StandInState.Get<global::HwordAppModule.SelectionType>(this, "SelectionType");
        }
        public bool IsInTextBox()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "InTextBox");
        }
        public global::System.Windows.Point ConvertLayoutToCanvas(global::System.Windows.Point p0)
        {
            // Ignores p0 and always returns the point (0, 0).
            return default(global::System.Windows.Point);
        }
        public bool IsTOCExist()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "TOCExist");
        }
        public bool IsComment()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "Comment");
        }
        public bool IsHyperlink()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "Hyperlink");
        }
        public bool IsFieldExists()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "FieldExists");
        }
        public bool IsFormFieldExists()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "FormFieldExists");
        }
        public bool IsTableFormulaFunction()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "TableFormulaFunction");
        }
        public global::TalretecParameterSetModule.TalretecParameterSet GetFFDDlist()
        {
            return global::HwordAppModule.StandInState.Get<global::TalretecParameterSetModule.TalretecParameterSet>(this, "FFDDlist");
        }
        public bool IsInFrame(ref bool p0)
        {
            // p0 is never written. Its value only becomes part of the lookup key.
            return global::HwordAppModule.StandInState.Get<bool>(this, "InFrame" + ":" + p0);
        }
        public bool IsInFrame()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "InFrame");
        }
        public void UpdateMailmergeFields()
        {
        }
        public bool CanEditContentControl()
        {
            return true;
        }
        public bool IsHeaderFooterMode()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "HeaderFooterMode");
        }
        public void SetMouseMode(global::System.IComparable p0)
        {
            global::HwordAppModule.StandInState.Set(this, "MouseMode", p0);
        }
        public bool IsDoNotShadeFormData()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "DoNotShadeFormData");
        }
        public void ChangeFFDDListItem(string p0)
        {
        }
        public bool IsCaretInTable()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "CaretInTable");
        }
        public int GetChartStyleIndex()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ChartStyleIndex");
        }
        public bool IsDocumentPropertySelected()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "DocumentPropertySelected");
        }
        public bool HasSelection()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "Selection");
        }
        public bool IsTableDeleteState()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "TableDeleteState");
        }
        public bool CanEditTable()
        {
            return true;
        }
        public bool HasTextboxInSeletedShape()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "TextboxInSeletedShape");
        }
        public bool IsLineShapeType()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "LineShapeType");
        }
        public bool CheckBorderStatusSet(int p0)
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "BorderStatusSet" + ":" + p0);
        }
        public bool IsShapeHandlerMultiSelected()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "ShapeHandlerMultiSelected");
        }
        public bool IsTableDrawState()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "TableDrawState");
        }
        public bool CanInsertTable()
        {
            return true;
        }
        public bool IsChangedColorScheme(global::TalretecParameterSetModule.TalretecParameterSet p0)
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "ChangedColorScheme" + ":" + p0);
        }
        public bool IsInsertablePageChapterNumber(int p0)
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "InsertablePageChapterNumber" + ":" + p0);
        }
        public bool IsCheckedAuthor(string p0)
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "CheckedAuthor" + ":" + p0);
        }
        public bool IsRTL()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "RTL");
        }
        public string GetTrackChangeAuthorList()
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "TrackChangeAuthorList");
        }
        public bool IsInlineShape()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "InlineShape");
        }
        public object GetTrackChangeAuthorColor(string p0)
        {
            return global::HwordAppModule.StandInState.Get<object>(this, "TrackChangeAuthorColor" + ":" + p0);
        }
        public bool IsSetTextBorders()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "SetTextBorders");
        }
        public bool IsActivatedNumbering(int p0)
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "ActivatedNumbering" + ":" + p0);
        }
        public int GetNumberingLevel()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "NumberingLevel");
        }
        public bool IsNumberingInSelection()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "NumberingInSelection");
        }
        public bool IsQFormatStyle(int p0)
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "QFormatStyle" + ":" + p0);
        }
        public global::System.ValueType[] GetNumberingLibrary(int p0)
        {
            return global::HwordAppModule.StandInState.Get<global::System.ValueType[]>(this, "NumberingLibrary" + ":" + p0);
        }
        public bool GetCurrentNumberingLibraryIndex(ref int p0, ref int p1)
        {
            // Neither p0 nor p1 is written. Both only become part of the key.
            return global::HwordAppModule.StandInState.Get<bool>(this, "CurrentNumberingLibraryIndex" + ":" + p0 + ":" + p1);
        }
        public int GetCharShapeHighlightIndex()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "CharShapeHighlightIndex");
        }
        public bool IsHightLightMouseMode()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "HightLightMouseMode");
        }
        public int GetCurrentStyleIndex()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "CurrentStyleIndex");
        }
        public int GetFontImageIndex(string p0, bool p1)
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "FontImageIndex" + ":" + p0 + ":" + p1);
        }
        public int GetSelectedChartForm()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "SelectedChartForm");
        }
        public bool IsExtrusionShape(int p0)
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "ExtrusionShape" + ":" + p0);
        }
        public int GetCurrentPage()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "CurrentPage");
        }
        /// <summary>
        /// Neither p0 nor p1 is written, so the caller's values stay as they were.
        /// </summary>
        public void GetCurrentPageSize(ref int p0, ref int p1)
        {
        }
        public bool IsPagePortrait()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "PagePortrait");
        }
        public string GetSelectedText()
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "SelectedText");
        }
        public void InsertBookmark(string p0)
        {
        }
        public void DeleteBookmark(string p0)
        {
        }
        public void GotoBookmark(string p0)
        {
        }
        public string[] GetBookmarkNames(bool p0, bool p1)
        {
            return global::HwordAppModule.StandInState.Get<string[]>(this, "BookmarkNames" + ":" + p0 + ":" + p1);
        }
        public void GotoWhatNumber(int p0, int p1, int p2)
        {
        }
        public global::System.IntPtr DrawRubyTextPreview(global::TalretecParameterSetModule.TalretecParameterSet p0, int p1, int p2)
        {
            return default(global::System.IntPtr);
        }
        public string GetTextNoBreak()
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "TextNoBreak");
        }
        public void GetTextToTableStatus(ref int p0, ref int p1, ref int p2)
        {
        }
        public bool IsValidPrintRange(string p0)
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "ValidPrintRange" + ":" + p0);
        }
        public string GetCaptionLabel(string p0, int p1)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "CaptionLabel" + ":" + p0 + ":" + p1);
        }
        public bool IsValidTOC()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "ValidTOC");
        }
        public void CheckBookmarkInTOC(ref bool p0, ref bool p1)
        {
        }
        public void UpdateTOC(bool p0)
        {
        }
        public nint GetSelectedImageBitmap()
        {
            return global::HwordAppModule.StandInState.Get<nint>(this, "SelectedImageBitmap");
        }
        public int GetMacroSize()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "MacroSize");
        }
        public void CheckAllAuthor(bool p0)
        {
        }
        public int GetShapeStyle()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ShapeStyle");
        }
        public void ApplyThemeLibrary(global::HwordAppModule.HwordFrameProxy p0, int p1, int p2)
        {
        }
        public object StartHangulConvertion()
        {
            return default(object);
        }
        public void EndHangulConvertion()
        {
        }
        public string GetCurrentHangul(bool p0)
        {
            // Null when no Hangul is left to convert: the conversion loops until it gets none.
            return global::HwordAppModule.StandInState.Get<object>(this, "CurrentHangul" + ":" + p0) as string;
        }
        public bool IsCurrentHangulJamo()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "CurrentHangulJamo");
        }
        public bool IsInDefaultSemanticInfo()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "InDefaultSemanticInfo");
        }
        public void ConvertCurrentHangulTo(int p0, string p1)
        {
        }
        public void SkipCurrentHangul(bool p0)
        {
        }
        public void SetSingleHanjaMode(bool p0)
        {
            global::HwordAppModule.StandInState.Set(this, "SingleHanjaMode", p0);
        }
        public bool StartHanjaConvertion(bool p0, int p1, bool p2, bool p3)
        {
            return true;
        }
        public bool FindHanjaForMultipleHangul(ref int p0)
        {
            return true;
        }
        public void InformHangulForHanja(ushort p0)
        {
        }
        public void ConvertHanjaToHangul()
        {
        }
        public void EndHanjaConvertion()
        {
        }
        public int GetTableSelectionState()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "TableSelectionState");
        }
        public void SetCharShapeHighlightIndex(int p0)
        {
            global::HwordAppModule.StandInState.Set(this, "CharShapeHighlightIndex", p0);
        }
        public void SetMouseModeHighLight(bool p0)
        {
            global::HwordAppModule.StandInState.Set(this, "MouseModeHighLight", p0);
        }
        public int GetGradientIndex()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "GradientIndex");
        }
        public bool SelectShape(int p0)
        {
            return true;
        }
        public bool IsWaterMark()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "WaterMark");
        }
        public bool IsSelectedChartArea()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "SelectedChartArea");
        }
        public bool IsComposingText()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "ComposingText");
        }
        public bool HasCaret()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "Caret");
        }
        public bool IsShapeCropMode()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "ShapeCropMode");
        }
        public global::TalretecParameterSetModule.TalretecParameterSet GetShapeList()
        {
            return global::HwordAppModule.StandInState.Get<global::TalretecParameterSetModule.TalretecParameterSet>(this, "ShapeList");
        }
        public bool EnableView3D()
        {
            return true;
        }
        public int GetSeletedShapeId()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "SeletedShapeId");
        }
        public global::TalretecParameterSetModule.TalretecParameterSet GetSortInfo(global::TalretecParameterSetModule.TalretecParameterSet p0)
        {
            return global::HwordAppModule.StandInState.Get<global::TalretecParameterSetModule.TalretecParameterSet>(this, "SortInfo" + ":" + p0);
        }
        public int CanSplitCell(int p0, int p1, ref int p2, ref int p3)
        {
            // Always returns 0, and p2 and p3 are left as the caller passed them.
            return default(int);
        }
    }
    public partial class HwordNativeUtilFuncCaller
    {
        public static uint ConvertNetfficeProtocolToUrl(string p0, ref string p1)
        {
            return default(uint);
        }
        public static void DecodeVfsPath(ref string p0)
        {
        }
        public static bool IsNetfficeProtocol(string p0)
        {
            return global::HwordAppModule.StandInState.Get<bool>(typeof(HwordNativeUtilFuncCaller), "NetfficeProtocol" + ":" + p0);
        }
    }
    public enum HwordPresetTextWarpType
    {
        PRESET_TEXT_WARPTYPE_PATH = 0,
        PRESET_TEXT_WARPTYPE_TEXURE = 1,
    }
    public partial class HwordPropertyID
    {
        public const long PID_COMPATIBILITYMODE = 1;
    }
    public partial class HwordShapeListItem
    {
        public const int ITEM_GROUP_TYPE = 1;
        public const int ITEM_ID = 2;
        public const int ITEM_IS_HIDE = 3;
        public const int ITEM_IS_LOCK = 4;
        public const int ITEM_IS_LOCKED = 5;
        public const int ITEM_SHAPE_LIST = 6;
        public const int ITEM_TYPE = 7;
    }
    public enum HwordShapePropertyType
    {
        ImagePath = 0,
    }
    public partial class HwordSmartTagManagerProxy
    {
        public void SetSmartTagManagerSite(global::HwordAppModule.IHwordSmartTagManagerSiteProxy p0)
        {
            global::HwordAppModule.StandInState.Set(this, "SmartTagManagerSite", p0);
        }
    }
    public partial class HwordSpellingHelper
    {
        public HwordSpellingHelper(global::HwordAppModule.HwordFrameProxy p0) { }
        public void OnSkip(bool p0)
        {
        }
        public void OnSkipAll()
        {
        }
        public void OnReplace(string p0)
        {
        }
        public void OnReplaceAll(string p0)
        {
        }
        public int GetCurState()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "CurState");
        }
        public bool OnInsertDic()
        {
            return true;
        }
        public string GetErrorAttr()
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "ErrorAttr");
        }
        public string GetErrorWord()
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "ErrorWord");
        }
        public int GetErrorDepthType()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ErrorDepthType");
        }
        public int GetSuggestionCount()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "SuggestionCount");
        }
        public global::System.Collections.Generic.IList<string> GetSuggestionWordList()
        {
            return global::HwordAppModule.StandInState.Get<global::System.Collections.Generic.IList<string>>(this, "SuggestionWordList");
        }
        public void OnExit()
        {
        }
        public bool IsErrorHelp()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "ErrorHelp");
        }
        public int GetHelpInfo()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "HelpInfo");
        }
    }
    public enum HwordTextArtEffectType
    {
        OUTE_EFFECT_DRAG_GLOW_PREDEFINITE = 0,
        OUTE_EFFECT_DRAG_REFLECTION_PREDEFINITE = 1,
        OUTE_EFFECT_DRAG_SHADOW_OUTER_PREDEFINITE = 2,
    }
    public partial class HwordTranslateManagerProxy
    {
        public void OnTranslateShowTooltip(bool p0)
        {
        }
        public int GetTranslateState()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "TranslateState");
        }
        public void OnTranslateLanguageStart()
        {
        }
        public void OnTranslateAction()
        {
        }
        public double GetProgressValue()
        {
            return global::HwordAppModule.StandInState.Get<double>(this, "ProgressValue");
        }
        public int GetLastError()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "LastError");
        }
        public void GetTranslateResource(ref string p0)
        {
        }
        public void UpdateTranslateRemainAmount()
        {
        }
        public void OnTranslateReset()
        {
        }
        public void OnAllApplyOverwrite()
        {
        }
        public string[] GetTranslateLanguage(int p0)
        {
            // Null while the translation service gives no languages: the pane then disables its combo.
            return global::HwordAppModule.StandInState.Get<object>(this, "TranslateLanguage" + ":" + p0) as string[];
        }
        public void SetTranslateLanguageCode(int p0)
        {
            global::HwordAppModule.StandInState.Set(this, "TranslateLanguageCode", p0);
        }
        public string[] GetDocumentLanguage()
        {
            // Null too, for the same reason.
            return global::HwordAppModule.StandInState.Get<object>(this, "DocumentLanguage") as string[];
        }
        public bool IsServiceInfoFlags(int p0)
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "ServiceInfoFlags" + ":" + p0);
        }
        public bool IsPreviousHistory()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "PreviousHistory");
        }
        public bool CanTranslation(int p0)
        {
            return true;
        }
        public int GetTranslateTotalAmount()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "TranslateTotalAmount");
        }
        public int GetTranslateRemainAmount()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "TranslateRemainAmount");
        }
        public bool IsValidData(int p0)
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "ValidData" + ":" + p0);
        }
        public void SetValidData(int p0, bool p1)
        {
            global::HwordAppModule.StandInState.Set(this, "ValidData" + ":" + p0, p1);
        }
        public int GetTranslateListCount(int p0)
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "TranslateListCount" + ":" + p0);
        }
        public bool GetTranslateList(int p0, int p1, ref global::System.Collections.Generic.List<global::HwordAppModule.TranslateData> p2)
        {
            // p2 is never filled. Only its text form becomes part of the key.
            return global::HwordAppModule.StandInState.Get<bool>(this, "TranslateList" + ":" + p0 + ":" + p1 + ":" + p2);
        }
        public global::System.Collections.ArrayList GetInvaildTranslateItems(int p0)
        {
            return global::HwordAppModule.StandInState.Get<global::System.Collections.ArrayList>(this, "InvaildTranslateItems" + ":" + p0);
        }
    }
    public partial class HwordUIHelper
    {
        public bool StgOpenStorage(string p0)
        {
            return true;
        }
        public global::TalretecParameterSetModule.TalretecParameterSet GetParameterSet(global::System.IComparable p0)
        {
            return global::HwordAppModule.StandInState.Get<global::TalretecParameterSetModule.TalretecParameterSet>(this, "ParameterSet" + ":" + p0);
        }
        public global::TalretecParameterSetModule.TalretecParameterSet GetImageBrush(int p0, string p1)
        {
            return global::HwordAppModule.StandInState.Get<global::TalretecParameterSetModule.TalretecParameterSet>(this, "ImageBrush" + ":" + p0 + ":" + p1);
        }
        public int GetChartStyleCount()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ChartStyleCount");
        }
        public void GetUndoRedoItem(bool p0, global::System.Collections.Generic.List<string> p1)
        {
        }
        public int GetChartArrowInfoIndex()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ChartArrowInfoIndex");
        }
        public int GetArrowInfoIndex()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ArrowInfoIndex");
        }
        public int GetChartBrushType(bool p0)
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ChartBrushType" + ":" + p0);
        }
        public int GetShapeGlowIndex()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ShapeGlowIndex");
        }
        public int GetCurTableStyleIndex(int p0)
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "CurTableStyleIndex" + ":" + p0);
        }
        public bool Is3DChart()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "3DChart");
        }
        public bool LoadThemeLibrary(int p0)
        {
            return true;
        }
        public int GetCurThemeLibraryIndex(int p0)
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "CurThemeLibraryIndex" + ":" + p0);
        }
        public int GetThemePresetItemCount(int p0, int p1)
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ThemePresetItemCount" + ":" + p0 + ":" + p1);
        }
        public int GetTextFillTypeIndex()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "TextFillTypeIndex");
        }
        public void SetUpdateStylePreset(bool p0, bool p1)
        {
            global::HwordAppModule.StandInState.Set(this, "UpdateStylePreset" + ":" + p0, p1);
        }
        public bool IsSafeFont(string p0, int p1)
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "SafeFont" + ":" + p0 + ":" + p1);
        }
        public global::System.Collections.Generic.Dictionary<int, string> GetChartFormsIndex()
        {
            // With nothing stored this returns a new empty dictionary rather than null.
            return global::HwordAppModule.StandInState.Get<global::System.Collections.Generic.Dictionary<int, string>>(this, "ChartFormsIndex") ?? new global::System.Collections.Generic.Dictionary<int, string>();
        }
        public global::System.Collections.Generic.KeyValuePair<bool, float> GetValue(int p0)
        {
            return global::HwordAppModule.StandInState.Get<global::System.Collections.Generic.KeyValuePair<bool, float>>(this, "Value" + ":" + p0);
        }
        public int GetSelectedItemIndex(int p0, int p1)
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "SelectedItemIndex" + ":" + p0 + ":" + p1);
        }
        public int GetChartLayoutCount()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ChartLayoutCount");
        }
        public int GetChartLayoutGroupIndex()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ChartLayoutGroupIndex");
        }
        public bool GetChartSeriesColorIndex(ref int p0, ref int p1)
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "ChartSeriesColorIndex" + ":" + p0 + ":" + p1);
        }
        public int GetChartShapeGlowIndex()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ChartShapeGlowIndex");
        }
        public void SerializePrintSettingData(global::TalretecParameterSetModule.TalretecParameterSet p0, bool p1)
        {
        }
        public global::System.Collections.Generic.KeyValuePair<int, int> GetChangeChartIndex()
        {
            return global::HwordAppModule.StandInState.Get<global::System.Collections.Generic.KeyValuePair<int, int>>(this, "ChangeChartIndex");
        }
        public bool Is3DChartPenEnable()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "3DChartPenEnable");
        }
        public int GetShapeReflectionIndex()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ShapeReflectionIndex");
        }
        public void SetRecentBrush(global::TalretecParameterSetModule.TalretecParameterSet p0, bool p1)
        {
            global::HwordAppModule.StandInState.Set(this, "RecentBrush" + ":" + p0, p1);
        }
        public string GetDisplayStyleName(object p0)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "DisplayStyleName" + ":" + p0);
        }
        public int GetChartPenBrushType()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ChartPenBrushType");
        }
        public string GetUserInfo(object p0)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "UserInfo" + ":" + p0);
        }
        public string GetDateString(string p0)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "DateString" + ":" + p0);
        }
        public int GetShapeFillTypeIndex()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ShapeFillTypeIndex");
        }
        public int GetChartSeriesCount()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ChartSeriesCount");
        }
        public int GetShapeBevelIndex()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ShapeBevelIndex");
        }
        public global::System.Collections.Generic.KeyValuePair<int, bool> GetChartGradientBrushIndex()
        {
            return global::HwordAppModule.StandInState.Get<global::System.Collections.Generic.KeyValuePair<int, bool>>(this, "ChartGradientBrushIndex");
        }
        public bool ContainsInnerShadow()
        {
            return true;
        }
        public global::TalretecParameterSetModule.TalretecParameterSet GetRecentBrush(int p0, bool p1)
        {
            return global::HwordAppModule.StandInState.Get<global::TalretecParameterSetModule.TalretecParameterSet>(this, "RecentBrush" + ":" + p0 + ":" + p1);
        }
        public bool IsEnableChartBrush()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "EnableChartBrush");
        }
        public int GetChartGradientGroupType()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ChartGradientGroupType");
        }
        public int GetGradientGroupType()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "GradientGroupType");
        }
        public int GetChartThicknessIndex()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ChartThicknessIndex");
        }
        public int GetThicknessIndex()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ThicknessIndex");
        }
        public int GetShapeFillAlphaValue()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ShapeFillAlphaValue");
        }
        public global::System.Collections.Generic.KeyValuePair<int, int> GetCurrentAddShapeUIIndex()
        {
            return global::HwordAppModule.StandInState.Get<global::System.Collections.Generic.KeyValuePair<int, int>>(this, "CurrentAddShapeUIIndex");
        }
        public int GetChartDashStyleIndex()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ChartDashStyleIndex");
        }
        public global::System.Collections.Generic.KeyValuePair<int, int> GetChartShapeShadowIndex()
        {
            return global::HwordAppModule.StandInState.Get<global::System.Collections.Generic.KeyValuePair<int, int>>(this, "ChartShapeShadowIndex");
        }
        public global::System.Collections.Generic.KeyValuePair<int, int> GetShapeShadowIndex()
        {
            return global::HwordAppModule.StandInState.Get<global::System.Collections.Generic.KeyValuePair<int, int>>(this, "ShapeShadowIndex");
        }
        public int GetChartShapeSoftEdgeIndex()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ChartShapeSoftEdgeIndex");
        }
        public int GetShapeSoftEdgeIndex()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ShapeSoftEdgeIndex");
        }
        public int GetShapeLineAlphaValue()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ShapeLineAlphaValue");
        }
        public string GetStyleName(int p0, bool p1)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "StyleName" + ":" + p0 + ":" + p1);
        }
        public string GetShapeName(int p0)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "ShapeName" + ":" + p0);
        }
        public void SetUserInfo(object p0, string p1)
        {
            global::HwordAppModule.StandInState.Set(this, "UserInfo" + ":" + p0, p1);
        }
        public string GetPathToAbsolute(string p0)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "PathToAbsolute" + ":" + p0);
        }
    }
    public partial class HwordUIImageManager
    {
        public global::System.IntPtr GetDrawItem(int p0, uint p1, int p2, int p3, int p4, int p5)
        {
            return global::HwordAppModule.StandInState.Get<global::System.IntPtr>(this, "DrawItem" + ":" + p0 + ":" + p1 + ":" + p2 + ":" + p3 + ":" + p4 + ":" + p5);
        }
    }
    public partial class HwordVBAMacroMgrProxy
    {
        public bool GetVBAList(global::HwordAppModule.HwordFrameProxy p0, global::System.Collections.Generic.List<string> p1)
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "VBAList" + ":" + p0 + ":" + p1);
        }
    }
    /// <summary>
    /// The view's zoom set (the zoom actions'): the fit (0x0200: 0 none, 1 the page, 2 the width, 3
    /// the text) and the ratio, as ZoomDlgUpdater and the zoom actors number them.
    /// </summary>
    public partial class HwordViewParameter
    {
        public const int HWORD_PARAM_VIEW_ZOOM_RATIO = 513;
        public const int HWORD_PARAM_ZOOM_TYPE = 0x0200;
        public const int HWORD_ZOOM_FIT_PAGE = 1;
        public const int HWORD_ZOOM_FIT_TEXT = 3;
        public const int HWORD_ZOOM_FIT_WIDTH = 2;
    }
    public partial class HwordViewProxy
    {
        public void SetDrawContent(bool p0)
        {
            global::HwordAppModule.StandInState.Set(this, "DrawContent", p0);
        }
        public global::System.IntPtr GetWindowHandle()
        {
            return global::HwordAppModule.StandInState.Get<global::System.IntPtr>(this, "WindowHandle");
        }
        public void SetDrawFindArea(bool p0)
        {
            global::HwordAppModule.StandInState.Set(this, "DrawFindArea", p0);
        }
    }
    public partial interface IHwordAppSiteProxy
    {
    }
    public partial interface IHwordFrameworkSiteProxy
    {
    }
    public partial interface IHwordSmartTagManagerSiteProxy
    {
    }
    public partial interface IHwordWaterMarkPreviewUtilSiteProxy
    {
    }
    public enum KanjiCombiType
    {
        KANJI_COMBI_NONE = 0,
    }
    public partial class LineItem
    {
        public const int LineFillBase = 1;
        public const int LineKind = 2;
    }
    public enum MessageBoxType
    {
        Information = 0,
    }
    public partial class MessageButtonResult
    {
        public const int OK = 1;
        public const int YES = 2;
    }
    public partial class MessageButtons
    {
        public const int OKCANCEL = 1;
        public const int YESNO = 2;
    }
    public partial class ObjectTreeItem
    {
        public const int ObjectTreeParameterCode = 1;
        public const int ObjectTreeState = 2;
    }
    public partial class ParameterAddOrDelRow
    {
        public const int COL_LABEL_ARRAY_ITEM = 1;
        public const int KIND_ADD_DEL_TYPE = 2;
        public const int LABEL_STRING_ITEM = 3;
    }
    public partial class ParameterChangeCellDataInTable
    {
        public const int DATA_COL_INDEXES = 1;
        public const int DATA_ROW_INDEXES = 2;
        public const int DATA_TYPES = 3;
        public const int DATA_VALUES = 4;
    }
    public partial class ParameterChangeRowOrColLabel
    {
        public const int IS_CELL_TYPE_STRING_ITEM = 1;
        public const int KIND_CHANGE_ITEM = 2;
        public const int LABEL_STRING_ITEM = 3;
    }
    public partial class ParameterId
    {
        public const int Bookmark = 1;
        public const int DisplayText = 2;
        public const int IsResultComplex = 3;
        public const int IsShape = 4;
        public const int Link = 5;
        public const int LinkType = 6;
        public const long P_HO_HGT_CURSIZEHGT = 7;
        public const long P_HO_HGT_LOCKASPECTRATIO = 8;
        public const long P_HO_HGT_SIZEHEIGHT = 9;
        public const long P_HO_HGT_SIZERELATIVE = 10;
        public const long P_HO_HGT_SIZEWIDTH = 11;
        public const long P_HO_WDTH_SIZEHEIGHT = 12;
        public const long P_HO_WDTH_SIZEWIDTH = 13;
        public const int Position = 14;
        public const int Story = 15;
        public const int StoryType = 16;
        public const int ToolTip = 17;
        public const int URLType = 18;
    }
    public partial class ParameterID
    {
        public const long PID_ANCHOR_VT_TWIPS = 1;
        public const long PID_HEIGHT_ANCHOR = 2;
        public const long PID_HEIGHT_POSTION = 3;
        public const long PID_HEIGHT_RELATIVE = 4;
        public const long PID_LAYOUT_IN_CELL = 5;
        public const long PID_LOCK_ANCHOR = 6;
        public const long PID_OVERLAP = 7;
        public const long PID_SHAPE_SOFTEDGE = 8;
        public const long PID_SHAPE_SOFTEDGE_OPTIONS = 9;
        public const long PID_SHAPE_SOFTEDGE_RADIUSINEMU = 10;
        public const long PID_SHAPE_SOFTEDGE_XSELECTED = 11;
    }
    public enum ParameterItemType
    {
        PI_DO_AUTO_HYPHENATION = 0,
        PI_WORDART_TYPE = 1,
    }
    public partial class Parameters
    {
        public enum CommonFormatKey
        {
            Type = 1,
        }
        public enum FillFormatType
        {
            NoFill = 0,
        }
        public enum SelectionStateKey
        {
            IsOnlyPicture = 1,
            IsOnlyShape = 2,
            IsSelectedChart = 3,
            IsSelectedInk = 4,
        }
    }
    public partial class ParamSetId
    {
        public const int HPS_FILLPARABASE = 1;
        public const int HPS_GRADSTOP = 2;
    }
    public enum PasswordType
    {
        nptPassword = 0,
    }
    public enum PictureCorrectMode
    {
        BlackAndWhite = 0,
        FadedColor = 1,
        Grayscale = 2,
    }
    public partial class PropCode
    {
        public const int PropCode_DoDoColor = 0x1901;
        public const int PropCode_IsThaiVersion = 0x1902;
    }
    public partial class ProtectionParamID
    {
        public const int PPID_BAPPLYDOCUMENTPROTECTION = 1;
        public const int PPID_NPASSWORD = 2;
        public const int PPID_STRPASSWORDHASH = 3;
    }
    public enum RepeatType
    {
        CHANGEALL = 0,
        NEXTJA_REPEAT = 1,
    }
    public partial class SafeFontLevel
    {
        public const int SchemaMinimum = 1;
    }
    /// <summary>
    /// How a document is saved; flags, on the bits the save-as command passes as numbers (HWP
    /// 0x0004, TEMP 0x0020, per page 0x0200, web page 0x0400, picture 0x1000; an online save
    /// 0x0040).
    /// </summary>
    [System.Flags]
    public enum SaveAttr
    {
        COMPATIBLE = 0x0008,
        HTML_SAVE_PER_PAGE = 0x0200,
        HTML_SAVE_RICH_WEB_PAGE = 0x0400,
        HWP = 0x0004,
        IMAGE = 0x1000,
        MACRO = 0x0010,
        NETFFICE = 0x0040,
        NONE = 0,
        TEMP = 0x0020,
        USERDATA = 0x0080,
    }
    public enum SelectionType
    {
        COLUMN = 0,
        Chart = 1,
        INLINE_MATH = 2,
        INLINE_OBJECT = 3,
        MultiColumn = 4,
        OBJECT = 5,
        ObjBlock = 6,
        ObjInTextBox = 7,
        ObjLine = 8,
        ObjShape = 9,
        ObjText = 10,
        ObjTextEdit = 11,
        Object = 12,
        ROW = 13,
        SELECTION_CHART = 14,
        SELECTION_FRAME = 15,
        SELECTION_PICTURE = 16,
        SELECTION_SHAPE = 17,
        SELECTION_TEXTBOX = 18,
        SELECTION_TYPE_FRAME_SHAPE = 19,
        SELECTION_TYPE_SHAPE = 20,
        SELECTION_TYPE_SHAPE_IN_MULTI = 21,
        SELECTION_TYPE_SQUIG = 22,
        SEL_CHART_AREA = 23,
        SEL_DRAW = 24,
        SEL_DRAWOBJARR = 25,
        SEL_GROUPED_PICTURE = 26,
        SEL_GROUPED_SHAPE = 27,
        SEL_OLE = 28,
        SEL_PICTURE = 29,
        SEL_SHAPE = 30,
        SEL_TEXTBOX = 31,
        ST_EXCELCHART = 32,
        ST_MATHTYPE_OLE = 33,
        SelectionIsShape = 34,
        SelectionShape = 35,
        SelectionTypeChart = 36,
        SelectionType_GRID = 37,
        SelectionType_MULTI_SHAPE = 38,
        SelectionType_OBJECT = 39,
        SelectionType_ROW = 40,
        SelectionType_SINGLE_SHAPE = 41,
        ShapeSelection = 42,
        SingleColumn = 43,
        TABLE = 44,
        Table = 45,
        TextboxSel = 46,
        WSC_SELECTED_IN_CELL = 47,
        WSC_SELECTED_IN_SHAPE = 48,
        eSelectionChart = 49,
        formSelection = 50,
        hspst_chart = 51,
        imgSelection = 52,
        kSelectionInlineObject = 53,
        selCell = 54,
        selColumn = 55,
        selGraphic = 56,
        selNone = 57,
        selOLE = 58,
        selOb = 59,
        selObPic = 60,
        selRow = 61,
        selSelOb = 62,
        selTable = 63,
        sel_Picture = 64,
    }
    /// <summary>
    /// The ratio combo's items as ObjectSetRatioSizeActor counts them: 50 % ... 200 %.
    /// </summary>
    public enum SelectRatioType
    {
        SELECT_RATIO_100 = 2,
        SELECT_RATIO_150 = 3,
        SELECT_RATIO_200 = 4,
        SELECT_RATIO_50 = 0,
        SELECT_RATIO_75 = 1,
    }
    public partial class SettingItem
    {
        public const int DataItemSet = 1;
    }
    /// <summary>
    /// The shadow groups as TextShadowListActor numbers them: outer 0, inner 1, perspective 2.
    /// </summary>
    public partial class ShadowEffect
    {
        public const int INNER_SHADOW = 1;
        public const int OUTER_SHADOW = 0;
        public const int PERSPECTIVE_SHADOW = 2;
    }
    public partial class ShapeBrushItem
    {
        public const int BRUSH_ITEM_GRADIENT_LINEAR_ANGLE = 1;
        public const int GRADIENT_ITEM_GRADIENT_STOPS = 2;
        public const int GRADIENT_STOPS_ITEM_ALPHA = 3;
        public const int GRADIENT_STOPS_ITEM_COLOR = 4;
        public const int GRADIENT_STOPS_ITEM_OFFSET = 5;
        public const int ITEM_GRADIENT = 6;
    }
    public partial class ShapeCommonFormat
    {
        public const int FillFormat = 1;
    }
    public enum ShapeEffectType
    {
        NONE = 0,
    }
    public partial class ShapeFillGradAngleItem
    {
        public const int GradationFlip = 1;
        public const int GradationType = 2;
    }
    public partial class ShapeOutlineGradAngleFloatItem
    {
        public const int OutlineGradationAngle = 1;
    }
    public partial class ShapeOutlineItem
    {
        public const int ITEM_OUTLINE_FILL = 1;
        public const int OUTLINE_FILL_TYPE = 2;
    }
    public enum ShapeParameterType
    {
        Fill = 0,
    }
    public partial class SldrChangeInplaceItem
    {
        public const int DataItemset = 1;
    }
    public partial class SolidFillItem
    {
        public const int FillSolidTransparency = 1;
    }
    public partial class SpellSearchOrder
    {
        public const int FrontToBack = 1;
    }
    public partial class StoryParameterId
    {
        public const int Level = 1;
        public const int Position = 2;
        public const int StoryType = 3;
        public const int Title = 4;
    }
    public enum StoryType
    {
        Endnote = 0,
        Footnote = 1,
        STORY_COMMENT = 2,
        STORY_HEADER_FOOTER = 3,
        STORY_NOTE = 4,
        STORY_SUBTEXT = 5,
        STORY_SUPERTEXT = 6,
        STORY_TEXTBOX = 7,
        STORY_TYPE_HEADER_FOOTER = 8,
        StoryType_All = 9,
        StoryType_Cell = 10,
        StoryType_CellRef = 11,
        StoryType_Endnote = 12,
        StoryType_Footer = 13,
        StoryType_Footnote = 14,
        StoryType_Header = 15,
        hsttEquation = 16,
        hsttEquationFootnote = 17,
        hsttEquationHeaderFooter = 18,
    }
    public partial class TalretecActionSet
    {
        public const int kGlowPresetStyle = 1;
        public const int kReflectionPreset = 2;
        public const int kSetAttribute = 3;
        public const int kSetObjLineStyle = 4;
        public const int kSetObjSize = 5;
        public const int kSetObjectDegree = 6;
        public const int kSetShapeLockAspectRatio = 7;
        public const int kShadowPresetStyle = 8;
    }
    public enum TalretecBoolType
    {
        HBT_TRUE = 0,
    }
    public partial class talretecChartApp
    {
        public const int ACTIONID_CHART_FILL_GRADIENT_ORIENTATION = 1;
    }
    public partial class talretecColor
    {
        public const int PARA_ALPHA = 1;
        public const long PARA_COLOR2 = 2;
        public const long PARA_FILL = 3;
        public const int PARA_FILLTYPE = 4;
        public const long PARA_GRADIANT = 5;
        public const int PARA_GRADIANTTYPE = 6;
        public const int PARA_JOIN = 7;
        public const long PARA_LINE = 8;
        public const int PARA_SCHEMECOLOR_INDEX = 9;
        public const int PARA_SHADE_TYPE = 10;
        public const int PARA_SHADE_TYPE2 = 11;
        public const int PARA_TYPE = 12;
        public const int PARA_WIDTH = 13;
        public enum SCHEMECLR
        {
            talretecSCHEMECLR_BKGROUND = 0,
        }
        public enum gradationDirection
        {
            talretecGradationDirectionLeftTop = 0,
            talretecGradationDirectionRightTop = 1,
            talretecGradationDirectionLeftBottom = 2,
            talretecGradationDirectionRightBottom = 3,
        }
    }
    public partial class talretecColorParameterSet
    {
        public const int PARASET_GRADIENT = 1;
        public const int PARASET_TERM = 2;
    }
    public enum TalretecCompoundFlags
    {
        kCompoundLineSingle = 0,
    }
    public partial class talretecCoreParameterSet
    {
        public const int UINT32 = 1;
    }
    public partial class talretecEnumerateParameterSet
    {
        public enum CONNECTORS
        {
            talretecCONNECTORS_MITER = 0,
            talretecCONNECTORS_ROUND = 1,
            talretecCONNECTORS_BEVEL = 2,
        }
    }
    public partial class talretecFloatParameterSet
    {
        public const int PARATYPE_NONE = 1;
    }
    public partial class TalretecInlineActionSet
    {
        public const int kMotionSoftEdgeCancel = 1;
        public const int kMotionSoftEdgePreset = 2;
        public const int kMotionTopBevelPreset = 3;
        public const int kPlaceWithText = 4;
    }
    public partial class TalretecOfficeActionSet
    {
        public const int kLockAspectRatio = 1;
    }
    public partial class TalretecPageActionSet
    {
        public const int kFillGradientPreset = 1;
        public const int kMotion3DBevelPreset = 2;
        public const int kMotionBevelCancel = 3;
        public const int kMotionSoftEdgeCancel = 4;
        public const int kMotionSoftEdgePreset = 5;
    }
    public enum TalretecParamType
    {
        HPT_ARRAY = 0,
        HPT_I1 = 1,
        HPT_I4 = 2,
        HPT_INT = 3,
        HPT_UI1 = 4,
        HPT_UINT = 5,
    }
    public enum TalretecPenDashType
    {
        kPenDashTypeSolid = 0,
    }
    public partial class TalretecPrivilegeFormattingExistence
    {
        public const int hpfeEdit = 1;
    }
    public partial class talretecShapeApp
    {
        public const int ACTION_ID_BGFILL_COLOR_ALPHA = 1;
        public const int ACTION_ID_FILL_BGANGLE = 2;
        public const int ACTION_ID_FILL_WORKSPACE_GRAD_INFO = 3;
        public const int ACTION_ID_FIX_SHAPE_WRAPONPAGE = 4;
        public const int ACTION_ID_LINE_CAP = 5;
        public const int ACTION_ID_LINE_CMPD_STYLE = 6;
        public const int ACTION_ID_LINE_END_LENGTH = 7;
        public const int ACTION_ID_LINE_END_STYLE = 8;
        public const int ACTION_ID_LINE_FILL_COLOR_ALPHA = 9;
        public const int ACTION_ID_LINE_JOIN = 10;
        public const int ACTION_ID_LINE_START_LENGTH = 11;
        public const int ACTION_ID_LINE_START_STYLE = 12;
        public const int ACTION_ID_LINE_WIDTH = 13;
        public const int ACTION_ID_LINE_WORKSPACE_GRAD_INFO = 14;
        public const int ACTION_ID_SET_FILLING_PARAMETERSET = 15;
        public const int ACTION_ID_SET_OUTLINE_PARAMETERSET = 16;
        public const int ACTION_ID_SHAPE_FILL_BGRESPATH = 17;
        public const int ACTION_ID_SHAPE_FILL_NPATTERN_BG = 18;
        public const int INDEX_BGFILL_BASE_GRADIENT = 19;
        public const int INDEX_BGFILL_FILL_ANGLE = 20;
        public const int INDEX_BGFILL_GRADIENT_COLOR = 21;
        public const int INDEX_BGFILL_GRADIENT_DIRECTION = 22;
        public const int INDEX_BGFILL_GRADIENT_SHADE = 23;
    }
    public partial class talretecShapeCoreParameterSet
    {
        public const int BGFILLPATTER_INFO = 1;
        public const int BGFILLPICTURE = 2;
        public const int BGFILLRECENT = 3;
        public const int BGFILL_COLOR_INFO = 4;
        public const long BGFILL_NPATTERN_BACK = 5;
        public const long BGFILL_PICTURE_RESPATH = 6;
        public const int BGLINE_BRUSH = 7;
    }
    public partial class TalretecSiteProperty
    {
        public const int TALRETEC_SITE_PROPERITY_OPENATTR_TYPE = 0x1A01;
    }
    public partial class talretecSizeParameterSet
    {
        public const long PARA_KEEP = 1;
        public const long PARA_LOCK = 2;
        public const long PARA_SAVESIZE = 3;
        public const long PARA_SIZEX = 4;
        public const long PARA_SIZEY = 5;
        public const long PARA_XINIT = 6;
        public const long PARA_YINIT = 7;
    }
    public partial class TalretecTextActionSet
    {
        /// <summary>
        /// The text transform gallery's control (TextTransformListActor), apart from the watermark pick's 1.
        /// </summary>
        public const int kTextWarpingApply = 70010;
    }
    public partial class talretecWordshopActionType
    {
        public const int ACTION_TYPE_INSERT_WORDSHOPLIST = 1;
    }
    public partial class TaskPaneFill
    {
        public const int TASKPANE_FILL_GRADIENT = 1;
    }
    public enum ThemeLibType
    {
        htltTheme = 0,
        htltThemeColor = 1,
        htltThemeFont = 2,
    }
    public partial class TranslateData
    {
        public string strTranslatedText { get; set; }
        public int itemId { get; set; }
    }
    public partial class UIID
    {
        public const int IDCS_DRAGSHAPE_RIBBON_SOFTEDGE_NONE = 1;
        public const int IDCS_DRAGTEXT_GLOW_PARAM = 2;
        public const int IDCS_DRAG_CHART_RIBBON_GLOW_NONE = 3;
        public const int IDCS_DRAG_CHART_RIBBON_SOFTEDGE_NONE = 4;
        public const int IDCS_DRAG_SHAPE_RIBBON_BEVELTOP_NONE = 5;
        public const int IDCS_DRAG_SHAPE_RIBBON_GLOW_NONE = 6;
        public const int IDCS_GETINDEXTEXTTRANSDROP = 7;
        public const int IDCS_TYPE_HIT_GLOW_TEXTART = 8;
        public const int IDCS_TYPE_HIT_REFLEC_TEXTART = 9;
        public const int IDCS_TYPE_HIT_SHADOWEFFECT = 10;
    }
    // The style as the Font set's item 520 holds it: 0 no underline (UL_UNDER too), n + 1 for the underline
    // list's and the Font dialog's item n (1 is never written), -1 a selection of several styles.
    public enum UnderLineType
    {
        DontCare = -1,
        None = 0,
        Solid = 2,
        UL_UNDER = 0,
    }
    public partial class UserInfo
    {
        public const int Company = 1;
        public const int Manager = 2;
        public const int Name = 3;
        public const int User_Company = 4;
        public const int User_Department = 5;
        public const int User_Name = 6;
    }
    public partial class WaterText
    {
        public const int PenWidth = 1;
    }
    public partial class WdcParameterSetItem
    {
        public const int ICT_COL_ADD_TYPE = 1;
        public const int ICT_COL_ARRAY = 2;
        public const int ICT_GROUP_INDEX = 3;
        public const int ICT_ITEM_INDEX = 4;
        public const int ICT_ROW_ADD_TYPE = 5;
        public const int ICT_ROW_ARRAY = 6;
        public const int ICT_VALUE_TYPE_ARRAY = 7;
    }
    public partial class WdcSetIDNameSpace
    {
        public const int HWP_SET_CHANGE_CELL_DATA_IN_CHART_TABLE = 1;
        public const int HWP_SET_INSERT_CHART_TYPE = 2;
    }
    public partial class WdpConvertCaseParameterSetItem
    {
        public const int WdpConvertCaseParameterSet_Item_Type = 1;
    }
    public partial class WdpConvertHalfFullCharDlgParameterSetItem
    {
        public const int WdpConvertHalfFullCharDlgParameterSet_Item_IncludeAlphabet = 1;
        public const int WdpConvertHalfFullCharDlgParameterSet_Item_IncludeHangul = 2;
        public const int WdpConvertHalfFullCharDlgParameterSet_Item_IncludeKatakana = 3;
        public const int WdpConvertHalfFullCharDlgParameterSet_Item_IncludeNumber = 4;
        public const int WdpConvertHalfFullCharDlgParameterSet_Item_IncludePunc = 5;
        public const int WdpConvertHalfFullCharDlgParameterSet_Item_IncludeSign = 6;
    }
    /// <summary>
    /// Column-width modes and separators as the text-to-table dialog's converter numbers them (mode 0 fixed, 1 auto fit;
    /// separators 0 paragraph, 1 tab, 2 comma, 3 other, the dialog's SEPARATOR_ values).
    /// </summary>
    public partial class WORD_TEXT_COLUMN_WIDTH
    {
        public const int wWidthFixed = 0;
    }
    public partial class WORD_TEXT_SEPARATOR
    {
        public const int wSeparatorComma = 2;
        public const int wSeparatorETC = 3;
        public const int wSeparatorParagraph = 0;
        public const int wSeparatorTab = 1;
    }
    public partial class WordHresult
    {
        public const int HWD_E_USER_STOPED = 1;
        public const int STG_E_ACCESSDENIED_READONLY = 2;
    }
    public partial class WorkspaceLegendVisibleItems
    {
        public const int WorkspaceLegendVisibleLocationSetItem = 1;
    }
}

