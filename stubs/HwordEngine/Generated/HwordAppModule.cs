// Stand-in for the word processor engine's managed HwordAppModule module (called members only; Set…/Get… values kept in memory).
namespace HwordAppModule
{
    public partial class Action
    {
        public static object GetSetId()
        {
            return global::HwordAppModule.StandInState.Get<object>(typeof(Action), "SetId");
        }
        public bool Execute(global::TalretecParameterSetModule.TalretecParameterSet p0)
        {
            return true;
        }
    }
    public partial class ACTION
    {
        public const int ACTION_SHAPE_SET_CHART_ARROW = 1;
        public const int ACTION_SHAPE_SET_ARROW_INFO = 2;
    }
    public enum ActionId
    {
        FillRenderFillSldrChangeCmd = 0,
        ShapeFillSettingCmd = 1,
        ObjectTreeDisplaysObjectAlwaysCmd = 2,
        ObjectTreeDisplaysObjectNeverCmd = 3,
        NoCheckAndStatusReflectChrtcmd = 4,
        ShapeOutlineGradPropertySettingCmd = 5,
        ShapeTextGradPropertySettingCmd = 6,
        ShapeGradientStopActorCmd = 7,
        OutlineGradientPresetOutlineGradPresetCmd = 8,
    }
    public partial class ActionIDNameSpace
    {
        public const int HWPCMD_DoActionTOShapeStyle = 1;
        public const int HWPCMD_DoActionLegendOverlay = 2;
        public const int HWPCMD_DoActionChangeCellDataInChartTable = 3;
        public const int HWPCMD_DoActionChangeRowOrColLabel = 4;
        public const int HWPCMD_DoActionDelCol = 5;
        public const int HWPCMD_DoActionAddCol = 6;
    }
    public enum ActionParameterType
    {
        FillRenderFillSldrChangeCmd = 0,
        ShapeFillSettingCmd = 1,
        ApplyGradPreset = 2,
        ObjectTreeState = 3,
    }
    public enum ActionType
    {
        SetShapeOutlineLineArrowStyle = 0,
        SetShapeStyle = 1,
        SetActionStyle = 2,
        SetActionShapeFormat = 3,
        SetShapeGlow = 4,
        SetActionGlow = 5,
        SetReflection = 6,
        SetShapeShadow = 7,
        SetActionShadow = 8,
    }
    public partial class AddSeriesEventArgs
    {
        public object Index { get; set; }
        public string SeriesName { get; set; }
        public global::System.Collections.Generic.List<string> ListColLabels { get; set; }
    }
    public partial class AddTrendlineDlg
    {
        public AddTrendlineDlg(object p0, int p1, bool p2) { }
        public global::TalretecParameterSetModule.TalretecParameterSet Set { get; set; }
        public bool ShowDialog()
        {
            return true;
        }
        public void Dispose()
        {
        }
    }
    public enum AlignmentValue_Y_TYPE
    {
        Y_ALIGN_TOP = 0,
        Y_ALIGN_CENTER = 1,
        Y_ALIGN_BOTTOM = 2,
        Y_ALIGN_INSIDE = 3,
        Y_ALIGN_OUTSIDE = 4,
    }
    public partial class AnchorValue
    {
    }
    public partial class AssetFileInfo
    {
        public string Title { get; set; }
        public object FileName { get; set; }
        public object Thumbnail { get; set; }
    }
    public partial class BackgroundKey
    {
        public const int Alpha = 1;
    }
    public partial class BackgroundNodeItemDef
    {
        public const int BNI_FILLTYPE = 1;
    }
    public partial class Bounds
    {
        public const int Width = 1;
        public const int Height = 2;
    }
    public partial class CartParameterItem
    {
        public const int DataItemset = 1;
    }
    public partial class ChangeCategoryEventArgs
    {
        public object Index { get; set; }
        public object IsAddCategory { get; set; }
        public string CategoryString { get; set; }
    }
    public partial class ChangeSeriesValueEventArgs
    {
        public global::System.Collections.Generic.List<string> ValueList { get; set; }
        public global::System.Collections.Generic.List<int> RowIndexesList { get; set; }
        public global::System.Collections.Generic.List<int> ColIndexesList { get; set; }
        public global::System.Collections.Generic.List<object> TypesList { get; set; }
    }
    public partial class ChartFillItem
    {
        public const int FillColor = 1;
        public const int BackgroundAlpha = 2;
        public const int FillAlpha = 3;
    }
    public partial class ChartGradationStopItem
    {
        public const int GradationStopFillColor = 1;
        public const int GradationStopOpacity = 2;
        public const int GradationStopPosition = 3;
        public const int GradationStopList = 4;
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
        Line = 1,
        Gradation = 2,
        GradationStop = 3,
    }
    public partial class ChartPropertyKey
    {
        public const int BrushPropertyItemSet = 1;
    }
    public partial class ChartResSite
    {
        public ChartResSite(object p0) { }
    }
    public partial class ChatBotUtil
    {
        public static global::System.Collections.Generic.Dictionary<string, string> CreateDicByText(string p0)
        {
            return default(global::System.Collections.Generic.Dictionary<string, string>);
        }
    }
    public partial class ChatBotWS
    {
        public static void ChatBotCommand(object p0, string p1, string p2)
        {
        }
    }
    public partial class CHwordDrawTemplateMgr
    {
        public void Dispose()
        {
        }
        public void SetPath(string p0, string p1)
        {
            global::HwordAppModule.StandInState.Set(this, "Path" + ":" + p0, p1);
        }
        public void SetSectionName(object p0, object p1)
        {
            global::HwordAppModule.StandInState.Set(this, "SectionName" + ":" + p0, p1);
        }
        public bool LoadCategory()
        {
            return true;
        }
        public int GetCategoryIdCount(object p0)
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "CategoryIdCount" + ":" + p0);
        }
        public string GetCategoryIdStr(object p0, int p1)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "CategoryIdStr" + ":" + p0 + ":" + p1);
        }
        public string GetCategoryValueStr(object p0, int p1)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "CategoryValueStr" + ":" + p0 + ":" + p1);
        }
        public bool LoadItem(string p0, int p1)
        {
            return true;
        }
        public int GetItemIdCount(object p0)
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ItemIdCount" + ":" + p0);
        }
        public string GetItemIdStr(object p0, int p1)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "ItemIdStr" + ":" + p0 + ":" + p1);
        }
        public string GetItemValueStr(object p0, int p1)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "ItemValueStr" + ":" + p0 + ":" + p1);
        }
    }
    public partial class CHwordEngineProxy
    {
        public bool IsLicenseExpired()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "LicenseExpired");
        }
        public bool IsAvailableClipboard(uint p0)
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "AvailableClipboard" + ":" + p0);
        }
        public bool IsOverwriteMode()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "OverwriteMode");
        }
        public bool CheckActionEnable(int p0)
        {
            return true;
        }
        public global::System.Collections.Generic.List<global::HwordAppModule.ClipboardData> GetClipboardDatas()
        {
            return global::HwordAppModule.StandInState.Get<global::System.Collections.Generic.List<global::HwordAppModule.ClipboardData>>(this, "ClipboardDatas");
        }
        public int GetMacroSecurity()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "MacroSecurity");
        }
    }
    public partial class CHwordEngineSiteProxy
    {
        public void LoadAppState()
        {
        }
        public void SaveAppState()
        {
        }
        public void GetProperty(uint p0, ref int p1)
        {
        }
        public void SetProperty(uint p0, object p1)
        {
            global::HwordAppModule.StandInState.Set(this, "Property" + ":" + p0, p1);
        }
        public string GetProperty(object p0)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "Property" + ":" + p0);
        }
        public int GetMacroVisibility()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "MacroVisibility");
        }
        public void Dispose()
        {
        }
        public void NotifyDocumentPreview(string p0, object p1)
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
        public void SetColorProperty(uint p0, global::TalretecParameterSetModule.TalretecParameterSet p1)
        {
            global::HwordAppModule.StandInState.Set(this, "ColorProperty" + ":" + p0, p1);
        }
        public global::TalretecParameterSetModule.TalretecParameterSet GetColorProperty(uint p0)
        {
            return global::HwordAppModule.StandInState.Get<global::TalretecParameterSetModule.TalretecParameterSet>(this, "ColorProperty" + ":" + p0);
        }
    }
    public partial class CHwordFileTemplateMgr
    {
        public void Dispose()
        {
        }
        public void LoadRecentInfo(object p0)
        {
        }
        public int GetRecentCount(object p0)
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
        public void SetPath(string p0, string p1)
        {
            global::HwordAppModule.StandInState.Set(this, "Path" + ":" + p0, p1);
        }
        public void SetSectionName(string p0, string p1)
        {
            global::HwordAppModule.StandInState.Set(this, "SectionName" + ":" + p0, p1);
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
        public string GetItemTitle(string p0)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "ItemTitle" + ":" + p0);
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
    public partial class CHwordLabelTemplateMgr
    {
        public int GetCategoryIdCount(string p0)
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "CategoryIdCount" + ":" + p0);
        }
        public string GetCategoryIdStr(string p0, int p1)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "CategoryIdStr" + ":" + p0 + ":" + p1);
        }
        public void SetPath(string p0, string p1)
        {
            global::HwordAppModule.StandInState.Set(this, "Path" + ":" + p0, p1);
        }
        public void SetSectionName(string p0, string p1)
        {
            global::HwordAppModule.StandInState.Set(this, "SectionName" + ":" + p0, p1);
        }
        public void SetCategoryIniName(string p0)
        {
            global::HwordAppModule.StandInState.Set(this, "CategoryIniName", p0);
        }
        public bool LoadCategory()
        {
            return true;
        }
        public void LoadItem(string p0)
        {
        }
        public int GetItemIdCount(string p0)
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ItemIdCount" + ":" + p0);
        }
        public string GetItemIdStr(string p0, int p1)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "ItemIdStr" + ":" + p0 + ":" + p1);
        }
        public string GetItemValueStrForName(string p0, string p1)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "ItemValueStrForName" + ":" + p0 + ":" + p1);
        }
        public string GetItemValueStrForIndex(string p0, int p1)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "ItemValueStrForIndex" + ":" + p0 + ":" + p1);
        }
    }
    public partial class ClipartUtilProxy
    {
        public static bool InitKeySearch(int p0)
        {
            return true;
        }
    }
    public partial class ClipboardData
    {
        public object Cf { get; set; }
        public uint Tymed { get; set; }
        public string Desc { get; set; }
    }
    public partial class ClipboardFormat
    {
        public const int EmbeddedObject = 1;
    }
    public partial class CloudServiceType
    {
    }
    public partial class ComCommandIDDef
    {
        public const int FormatApplyThemeFont = 1;
        public const int InsertFloatingTextBox = 2;
        public const int InsertAutoFormula = 3;
        public const int FormatApplyTheme = 4;
        public const int FormatApplyThemeColor = 5;
    }
    public partial class CommandId
    {
        public const int ExecuteSetChartGradientBrushAction = 1;
        public const int ExecuteSetGradientTypeFromListAction = 2;
    }
    public partial class CommandIdLogItem
    {
        public const int CommandId = 1;
    }
    public partial class CommandParser
    {
        public object ShellCommand { get; set; }
        public static global::HwordAppModule.ShellCommandType ShellCommandType { get; set; }
        public string[] SourcePaths { get; set; }
        public string SourcePath { get; set; }
        public object PrintDefaultSetting { get; set; }
        public object PrinterName { get; set; }
    }
    public partial class CommonNetfficeFileDlg
    {
    }
    public partial class CommonNewDocument
    {
        protected virtual void Dispose(bool p0)
        {
        }
        protected virtual void OninitPanel()
        {
        }
        protected virtual void OnLoaded()
        {
        }
        protected virtual void OnOk_Open(string p0)
        {
        }
        public CommonNewDocument(object p0, string p1) { }
        protected global::HwordAppModule.DocList docList { get; set; }
        protected bool NeedUpdate { get; set; }
        public object Engine { get; set; }
    }
    public partial class ConfirmRWPasswordDlg
    {
        protected virtual void OnOK()
        {
        }
        public ConfirmRWPasswordDlg(object p0) { }
        protected bool OpenMode { get; set; }
        protected object RPassword { get; set; }
        protected object Find(string p0)
        {
            return default(object);
        }
        protected object WPassword { get; set; }
    }
    public partial class ContentsDownloadPanel
    {
        protected virtual void OninitPanel()
        {
        }
        protected virtual void OnLoaded()
        {
        }
        public virtual void OnDownloadComplete(global::System.Collections.Generic.IList<global::HwordAppModule.DownloadInfo> p0)
        {
        }
        public virtual void OpenTemplate(string p0)
        {
        }
        public ContentsDownloadPanel(object p0) { }
        protected void InitCaterotyUrl()
        {
        }
    }
    public partial class ContextMenuFactory
    {
        public ContextMenuFactory(global::HwordAppModule.ControlEngine p0) { }
    }
    public partial class ControlEngine
    {
        public const int ContextMenuManager = 1;
    }
    public partial class ConvertCaseProperty
    {
        public const int Upper = 1;
        public const int Lower = 2;
        public const int Sentence = 3;
        public const int Word = 4;
        public const int toggle = 5;
        public const int Random = 6;
    }
    public partial class ConvertHanja
    {
        public const int ConvertHanja_SetString_CurrentHangul = 1;
        public const int ConvertHanja_EnableReturn = 2;
        public const int ConvertHanja_HanjaReadingCheck = 3;
        public const int ConvertHanja_AllPassMulti = 4;
        public const int ConvertHanja_CurrentHangulIndex = 5;
        public const int ConvertHanja_SelectedHanja = 6;
        public const int ConvertSpecialCharacter_SelectedHanja = 7;
    }
    public partial class ConvertKoreanItem
    {
        public const int IConvertKoreanSetEnableRtub = 1;
        public const int IConvertKoreanSetIsFormerjanji = 2;
        public const int IConvertKoreanSetIsForeign = 3;
        public const int IConvertKoreanSetKanjiCombi = 4;
        public const int IConvertKoreanSetArrayKanja = 5;
        public const int IConvertKoreanSetStringIDlgCurHangul = 6;
        public const int IConvertKoreanSetSelectedKanja = 7;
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
    public partial class DateTimeFormatDlg_HWord
    {
    }
    public partial class DelSeriesEventArgs
    {
        public object Index { get; set; }
        public global::System.Collections.Generic.List<string> ListColLabels { get; set; }
    }
    public partial class DgnChart
    {
        public const int ITEM_CHART_FRAME = 1;
        public const int CHART_FRAME_ITEM_LINE = 2;
    }
    public partial class DgnChartFill
    {
        public const int FILL_GRADIENT = 1;
        public const int GRADIENT_ITEM_GRADIENT_STOPS = 2;
        public const int GRADIENT_STOPS_ITEM_OFFSET = 3;
        public const int GRADIENT_STOPS_ITEM_ALPHA = 4;
        public const int GRADIENT_STOPS_ITEM_COLOR = 5;
        public const int FILL_GRADIENT_SHADE_TYPE = 6;
        public const int FILL_GRADIENT_START_ANGLE = 7;
    }
    public partial class DiagramEngineResSite
    {
        public DiagramEngineResSite(object p0) { }
    }
    public partial class DlgReturn
    {
        public const int IDOK = 1;
        public const int IDYES = 2;
        public const int IDCANCEL = 3;
        public const int IDNO = 4;
    }
    public enum DocErrorType
    {
        ERR_READONLY_FILE = 0,
        ERR_DETECT_APP = 1,
    }
    public partial class DocList
    {
        public event global::System.EventHandler ItemClick;
        public event global::System.EventHandler KeyDown;
        public int Count { get; set; }
        public void Clear()
        {
        }
        public object ItemsSource { get; set; }
    }
    public enum DocStatus
    {
        STATUS_NONE = 0,
    }
    public partial class DownloadInfo
    {
        public string category { get; set; }
    }
    public partial class DramezaAssetInfoManager
    {
        public static global::System.Collections.Generic.List<global::HwordAppModule.AssetFileInfo> GetAssetFileInfo(string p0)
        {
            return global::HwordAppModule.StandInState.Get<global::System.Collections.Generic.List<global::HwordAppModule.AssetFileInfo>>(typeof(DramezaAssetInfoManager), "AssetFileInfo" + ":" + p0);
        }
    }
    public partial class DrawUtil
    {
        public static bool IsImageFilterEnabled(object p0)
        {
            return global::HwordAppModule.StandInState.Get<bool>(typeof(DrawUtil), "ImageFilterEnabled" + ":" + p0);
        }
    }
    public partial class EditorResSite
    {
        public EditorResSite(object p0) { }
    }
    public partial class EHwordElementType
    {
    }
    public partial class EHwordParameterType
    {
    }
    public partial class EHwordRunState
    {
    }
    public enum FileKind
    {
        BlockFile = 0,
        TempHwpFile = 1,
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
        public const int Key = 1;
        public const int Type = 2;
        public const int Angle = 3;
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
    public enum FillType
    {
        FILL_BACKGROUND = 0,
        FILL_SOLID = 1,
        FILL_SHADE = 2,
        FILL_PATTERN = 3,
        FILL_TEXTURE = 4,
        FILL_PICTURE = 5,
    }
    public partial class FindDlg_Hword
    {
        public global::HwordAppModule.Set Set { get; set; }
        public void ResetReplaceMode()
        {
        }
    }
    public partial class FindReplace
    {
        public void EnumFoundRange()
        {
        }
        public void UpdateFoundRangeIndex()
        {
        }
        public int GetFoundRangeCount()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "FoundRangeCount");
        }
        public string GetFoundRangeString(int p0)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "FoundRangeString" + ":" + p0);
        }
        public void GotoFoundRange(int p0)
        {
        }
    }
    public partial class FrameDialogBoxEndCode
    {
        public const int Ok = 1;
    }
    public partial class FrameParameterType
    {
    }
    public partial class FrameProperty
    {
        public static object PROPERTY_WORKSPACE_FILL_COLOR { get; set; }
        public static object PROPERTY_PICTURE_COLOR { get; set; }
        public static object PROPERTY_TEXT_OUTLINE_COLOR { get; set; }
        public static object PROPERTY_WORKSPACE_TEXT_FILL_GRADIENT { get; set; }
        public static object PROPERTY_TEXT_COLOR { get; set; }
        public object PROPERTY_NONE { get; set; }
        public object PROPERTY_INIT_SEARCH_KEYWORD { get; set; }
        public object PROPERTY_HYPERLINK_DLG_LASTTAB_INDEX { get; set; }
        public object PROPERTY_SHADE_COLOR { get; set; }
        public object PROPERTY_TABLE_OUTLINE_COLOR { get; set; }
        public object PROPERTY_TABLE_FILL_COLOR { get; set; }
        public object PROPERTY_WORKSPACE_FILL_IMAGE_PATH { get; set; }
        public object PROPERTY_WORKSPACE_FILL_TEXTURE_PATH { get; set; }
        public object PROPERTY_WORKSPACE_FILL_PATTERN_FOREGROUND_COLOR { get; set; }
        public object PROPERTY_WORKSPACE_FILL_PATTERN_INDEX { get; set; }
        public object PROPERTY_WORKSPACE_FILL_GRADIENT_INDEX { get; set; }
        public object PROPERTY_WORKSPACE_FILL_GRADIENT_TYPE { get; set; }
        public object PROPERTY_WORKSPACE_FILL_GRADIENT_DIRECTION { get; set; }
        public object PROPERTY_WORKSPACE_FILL_PATTERN_BACKGROUND_COLOR { get; set; }
        public object PROPERTY_SHAPE_COLOR { get; set; }
        public object PROPERTY_WORKSPACE_FILL_GRADIENT { get; set; }
        public object PROPERTY_OUTLINE_COLOR { get; set; }
        public object PROPERTY_WORKSPACE_LINE_GRADIENT { get; set; }
        public object PROPERTY_UNDERLINE_COLOR { get; set; }
        public object PROPERTY_TEXT_HIGHTLIGHT_COLOR_INDEX { get; set; }
        public object PROPERTY_PATTER_FIIL_INDEX { get; set; }
    }
    public partial class FrameWorkSpaceTabs
    {
        public const int Picture = 1;
    }
    public partial class GlobalPropertyID
    {
        public const int PROPERTY_CHAR_UNIT = 1;
    }
    public partial class GradationAngleItem
    {
        public const int GradationAngle = 1;
    }
    public partial class GradationStopItem
    {
        public const int GradationStopFillColor = 1;
        public const int GradationStopPosition = 2;
        public const int GradationStopOpacity = 3;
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
        public const int SetString_CurrentHangul = 1;
        public const int EnableReturn = 2;
        public const int SelectedHanja = 3;
    }
    public partial class Hncp
    {
        public const int TalretecProperty = 1;
    }
    public partial class HwordActionId
    {
        public const int SetShapeOutlineLineWidth = 1;
        public const int SetOutlineLineWidth = 2;
        public const int SetActionShapeOutlineLineNull = 3;
        public const int SetShapeOutlineLineDashLineStyle = 4;
        public const int SetOutlineLineDashLineStyle = 5;
        public const int SetActionShapeOutlineLineColor = 6;
        public const int SetActionPictureOutlineLineColor = 7;
        public const int SetActionShapeOutlineLineNotAvail = 8;
        public const int SetActionShapeFillSolidColor = 9;
        public const int SetPictureFillSolidColor = 10;
        public const int SetActionShapeFillNull = 11;
        public const int SetActionShapeFillNotAvail = 12;
        public const int SetActionShapeFillImage = 13;
        public const int SetShapeFillTexture = 14;
        public const int SetActionShapeFillGradationStr = 15;
        public const int SetPictureFillGradationType = 16;
        public const int SetActionShapeFillGradationType = 17;
        public const int SetReflectionNone = 18;
        public const int SetShapeShadowNone = 19;
        public const int SetActionShadowNone = 20;
        public const int SetShapeGlowNone = 21;
        public const int SetActionGlowNone = 22;
    }
    public enum HwordActionID
    {
        ApplyPageBackColor = 0,
    }
    public partial class HwordActionManager
    {
        public static global::HwordAppModule.HwordActionManager GetInstance()
        {
            return global::HwordAppModule.StandInState.Get<global::HwordAppModule.HwordActionManager>(typeof(HwordActionManager), "Instance");
        }
        public bool UpdateAction(global::HwordAppModule.HwordMarkerProxy p0, object p1, global::HwordAppModule.HwordDocProxy p2, int p3, ref bool p4, ref bool p5)
        {
            return true;
        }
        public bool IsEnabledAction(global::HwordAppModule.HwordMarkerProxy p0, object p1, global::HwordAppModule.HwordDocProxy p2, int p3)
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "EnabledAction" + ":" + p0 + ":" + p1 + ":" + p2 + ":" + p3);
        }
        public global::TalretecParameterSetModule.TalretecAction CreateAction(global::HwordAppModule.HwordMarkerProxy p0, object p1, global::HwordAppModule.HwordDocProxy p2, int p3)
        {
            return default(global::TalretecParameterSetModule.TalretecAction);
        }
        public bool IsExitsAction(int p0)
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "ExitsAction" + ":" + p0);
        }
        public bool HasParam(int p0)
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "Param" + ":" + p0);
        }
        public int DoAction(global::HwordAppModule.HwordMarkerProxy p0, object p1, global::HwordAppModule.HwordDocProxy p2, int p3)
        {
            return default(int);
        }
    }
    public partial class HwordApp
    {
        public const int Instance = 1;
        public const int Marker = 2;
    }
    public enum HwordAppModuleType
    {
        SID_PS_STYLE = 0,
        SID_PS_CELLSTYLE = 1,
        SID_PI_STYLE_STANDARD = 2,
        SID_PI_STYLE_ALIAS = 3,
        SID_PI_STYLE_TYPE = 4,
        SID_PI_STYLE_NEXT_INDEX = 5,
        SID_PI_STYLE_INDEX = 6,
        SID_PS_FONTPROPERTIES = 7,
        SID_PI_FONTPROP_FONT_NAME_V = 8,
        SID_PI_FONTPROP_FONT_NAME_EASTASIA = 9,
        SID_PI_FONTPROP_FONT_NAME_WESTERN = 10,
        SID_PI_FONTPROP_FONT_HEIGHT = 11,
        SID_PS_FONTCOLOURPROP = 12,
        SID_PI_FONTPROP_FONT_WEIGHT = 13,
        SID_PI_FONTPROP_FONT_ITALIC = 14,
        SID_PI_FONTPROP_FONT_UNDERLINE = 15,
        SID_PS_PARAPROPERTIES = 16,
        SID_PI_PARAPROP_ALIGN = 17,
        SID_PI_PARAPROP_LINESPACING_O = 18,
        SID_PI_STYLE_MODIFIED = 19,
        HCI_040_201 = 20,
        SID_PS_STYLEMANAGER = 21,
        SID_PI_STYLEMANAGER_NEW = 22,
        SID_PI_STYLEMANAGER_BASE_INDEX = 23,
        SID_PI_STYLE_PROTECT = 24,
        SID_PI_STYLE_HIDDEN = 25,
        SID_PI_STYLE_LOCKED = 26,
        SID_PI_STYLE_SEMIHIDDEN = 27,
        SID_PS_TABLEPROPERTIES = 28,
        SID_PS_BULLET = 29,
        SID_PS_FONT = 30,
        SID_PS_PARA = 31,
        SID_PI_PARAPROP_LINESPACING_T = 32,
        SID_PI_PARAPROP_MARGINLEFT = 33,
        SID_PI_PARAPROP_MARGINRIGHT = 34,
        SID_PI_PARAPROP_INDENTATION = 35,
    }
    public partial class HwordAppProperty
    {
        public void SetProperty(object p0, object p1)
        {
            global::HwordAppModule.StandInState.Set(this, "Property" + ":" + p0, p1);
        }
        public object GetProperty(object p0)
        {
            return global::HwordAppModule.StandInState.Get<object>(this, "Property" + ":" + p0);
        }
        public global::HwordAppModule.HwordColorProperty PictureColor { get; set; }
    }
    public partial class HwordAppProxy
    {
        public void OnChangeSkin()
        {
        }
        public void ReleaseSDSManager()
        {
        }
        public HwordAppProxy(global::HwordAppModule.IOfficeFrameworkSiteCli p0, global::HwordAppModule.ShapeEngineResSite p1, global::HwordAppModule.UIEngineResSite p2, global::HwordAppModule.EditorResSite p3, global::HwordAppModule.ChartResSite p4, global::HwordAppModule.DiagramEngineResSite p5) { }
        public bool IsValidNativeInstance()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "ValidNativeInstance");
        }
        public void SetAppSite(global::HwordAppModule.IHwordAppSiteProxy p0)
        {
            global::HwordAppModule.StandInState.Set(this, "AppSite", p0);
        }
        public void InitInstance()
        {
        }
        public bool PostInitInstance()
        {
            return true;
        }
        public void ExitInstance()
        {
        }
        public void Dispose()
        {
        }
        public void ClearMemory()
        {
        }
        public void RegisterDRMModule()
        {
        }
        public void RegisterClipboardSite(global::HwordAppModule.IClipboardSiteCli p0)
        {
        }
        public void UnregisterClipboardSite(global::HwordAppModule.IClipboardSiteCli p0)
        {
        }
        public void RegisterServer(bool p0)
        {
        }
        public void SetEmbedded(bool p0)
        {
            global::HwordAppModule.StandInState.Set(this, "Embedded", p0);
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
    public partial class HwordCommand
    {
    }
    public static partial class HwordDef
    {
    }
    public partial class HwordDlgSetId
    {
        public const int HIDP_HWP_CLASS_PRINT = 1;
        public const int HIDP_HWP_DOC_PROPERTIES_TOTAL_SATISTICS = 2;
        public const int HIDP_HWP_CLASS_DOC_PROPERTIES = 3;
        public const int HIDP_HWP_DOC_PROPERTIES_FILENAME = 4;
        public const int HIDP_HWP_DOC_PROPERTIES_FILESIZE = 5;
        public const int HIDP_HWP_DOC_PROPERTIES_TITLE = 6;
        public const int HIDP_HWP_DOC_PROPERTIES_SUBJECT = 7;
        public const int HIDP_HWP_DOC_PROPERTIES_COMPANY = 8;
        public const int HIDP_HWP_DOC_PROPERTIES_MODIFIER = 9;
        public const int HIDP_HWP_DOC_PROPERTIES_DEPARTMENT = 10;
        public const int HIDP_HWP_DOC_PROPERTIES_AUTHOR = 11;
        public const int HIDP_HWP_DOC_PROPERTIES_KEYWORDS = 12;
        public const int HIDP_HWP_DOC_PROPERTIES_COMMENTS = 13;
        public const int HIDP_HWP_DOC_PROPERTIES_CATEGORY = 14;
        public const int HIDP_HWP_DOC_PROPERTIES_CREATIONDATE = 15;
        public const int HIDP_HWP_DOC_PROPERTIES_SAVEDATE = 16;
        public const int HIDP_HWP_DOC_PROPERTIES_PRINTDATE = 17;
        public const int HIDP_HWP_DOC_PROPERTIES_TIME = 18;
        public const int HIDP_HWP_DOC_PROPERTIES_CHARNUMWITHSPACE = 19;
        public const int HIDP_HWP_DOC_PROPERTIES_CHARNUMWITHOUTSPACE = 20;
        public const int HIDP_HWP_DOC_PROPERTIES_CHARNUMWITHSPACEWITHOUNTPUNTUATION = 21;
        public const int HIDP_HWP_DOC_PROPERTIES_CHARNUMWITHOUNTPUNTUATION = 22;
        public const int HIDP_HWP_DOC_PROPERTIES_PARA = 23;
        public const int HIDP_HWP_DOC_PROPERTIES_HEADER = 24;
        public const int HIDP_HWP_DOC_PROPERTIES_FOOTER = 25;
        public const int HIDP_HWP_DOC_PROPERTIES_SECTION = 26;
        public const int HIDP_HWP_DOC_PROPERTIES_LINE = 27;
        public const int HIDP_HWP_DOC_PROPERTIES_COLUMN = 28;
        public const int HIDP_HWP_DOC_PROPERTIES_PAGE = 29;
        public const int HIDP_HWP_DOC_PROPERTIES_WORD = 30;
        public const int HIDP_HWP_DOC_PROPERTIES_TABLE = 31;
        public const int HIDP_HWP_DOC_PROPERTIES_PICTURE = 32;
        public const int HIDP_HWP_DOC_PROPERTIES_FOOTNOTE = 33;
        public const int HIDP_HWP_DOC_PROPERTIES_ENDNOTE = 34;
        public const int HIDP_HWP_DOC_PROPERTIES_IS_TOTAL = 35;
        public const int HIDP_HWP_DOC_PROPERTIES_FILEPATH = 36;
        public const int HIDP_HWP_DOC_PROPERTIES_CREATOR = 37;
        public const int HIDP_HWP_CLASS_FILE_SAVE_PDF = 38;
        public const int HIDP_HWP_FILE_SAVE_PDF_RANGEOPTION = 39;
        public const int HIDP_HWP_FILE_SAVE_PDF_RANGEPAGE = 40;
        public const int HIDP_HWP_FILE_SAVE_PDF_OPENONCOMPLETE = 41;
        public const int HIDP_HWP_FILE_SAVE_PDF_PAGEWHICH = 42;
        public const int HIDP_HWP_PRINT_RANGEOPTION = 43;
        public const int HIDP_HWP_PRINT_RANGE = 44;
        public const int HIDP_HWP_PRINT_PAGEWHICH = 45;
        public const int HIDP_HWP_PRINT_COPIES = 46;
        public const int HIDP_HWP_PRINT_COPIESPERPAGE = 47;
        public const int HIDP_HWP_PRINT_PAGESIZEOPTION = 48;
        public const int HIDP_HWP_PRINT_RANGE_SECTION_ITEM = 49;
        public const int HIDP_HWP_PRINT_RANGE_SECTION_SECTION_STR_RANGE = 50;
        public const int HIDP_HWP_PRINT_RANGE_SECTION_PAGEWHICH = 51;
        public const int HIDP_HWP_PRINT_RANGE_SECTION_SECTION_ARRAY_ITEM = 52;
        public const int HIDP_HWP_PRINT_RANGE_SECTION_SECTION_ARRAY_ITEM_SECTION_TEXT = 53;
        public const int HIDP_HWP_PRINT_RANGE_SECTION_SECTION_ARRAY_ITEM_PAGE = 54;
        public const int HIDP_HWP_PRINT_RANGE_SECTION_SECTION_ARRAY_ITEM_LINE = 55;
        public const int HIDP_HWP_PRINT_RANGE_SECTION_SECTION_ARRAY_ITEM_POS = 56;
        public const int HIDP_HWP_PRINT_RANGE_SECTION_SECTION_ARRAY = 57;
        public const int HIDP_HWP_PRINT_RANGE_SECTION = 58;
        public const int HIDP_HWP_PRINT_OPEN_COUNTPERPAGE = 59;
        public const int HIDP_HWP_PRINT_OPEN_PAGEWHICH = 60;
        public const int HIDP_HWP_PRINT_PRINT_OPEN_STATUS = 61;
        public const int HIDP_HWP_PRINT_FILENAME = 62;
        public const int HIDP_HWP_PRINT_RANGE_SEPARATED = 63;
        public const int HIDP_HWP_PRINT_STR_RESULT = 64;
        public const int HIDP_HWP_PRINT_OUTPUT = 65;
        public const int HIDP_HWP_PRINT_OUTPUT_POST = 66;
        public const int HIDP_HWP_PRINT_CHECKBOX1 = 67;
        public const int HIDP_HWP_PRINT_CHECKBOX2 = 68;
        public const int HIDP_HWP_PRINT_CHECKBOX3 = 69;
        public const int HIDP_HWP_PRINT_OUTPUT_DIO = 70;
        public const int HIDP_HWP_PRINT_PREVIEW_STATUS = 71;
        public const int HIDP_HWP_PRINT_DH = 72;
        public const int HIDP_HWP_PRINT_HNSH = 73;
        public const int HIDP_HWP_PRINT_YDXZWHDB = 74;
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
        public global::TalretecParameterSetModule.TalretecParameterSet GetDocPropertiesSet()
        {
            return global::HwordAppModule.StandInState.Get<global::TalretecParameterSetModule.TalretecParameterSet>(this, "DocPropertiesSet");
        }
    }
    public partial class HwordDocProxy
    {
        public void SetReadOnlyMode(bool p0)
        {
            global::HwordAppModule.StandInState.Set(this, "ReadOnlyMode", p0);
        }
        public string Password(object p0, int p1)
        {
            return default(string);
        }
        public int GetDRMAuthority()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "DRMAuthority");
        }
        public bool GetReadOnlyMode()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "ReadOnlyMode");
        }
        public string GetFilePath()
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "FilePath");
        }
        public bool GetReadOnlyFile()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "ReadOnlyFile");
        }
        public uint GetDocumentType()
        {
            return global::HwordAppModule.StandInState.Get<uint>(this, "DocumentType");
        }
        public bool SaveAsPdf(string p0)
        {
            return true;
        }
        public bool Save(string p0, string p1, uint p2)
        {
            return true;
        }
        public uint GetDocLastError()
        {
            return global::HwordAppModule.StandInState.Get<uint>(this, "DocLastError");
        }
        public bool SaveHtml(string p0, int p1, int p2, bool p3)
        {
            return true;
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
        public string GetTitle()
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "Title");
        }
        public int GetPrintOption()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "PrintOption");
        }
        public void SetPrintOption(int p0)
        {
            global::HwordAppModule.StandInState.Set(this, "PrintOption", p0);
        }
        public int GetTotalPage()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "TotalPage");
        }
        public int GetWordCount(object p0)
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "WordCount" + ":" + p0);
        }
        public int GetSelectedWordCount(global::HwordAppModule.HwordFrameProxy p0, object p1)
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "SelectedWordCount" + ":" + p0 + ":" + p1);
        }
        public bool IsTracking()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "Tracking");
        }
        public string GetLocalFilePath()
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "LocalFilePath");
        }
    }
    public partial class HwordEngineSetId
    {
        public const int HIDP_HWP_DOC_PROPERTIES_FILENAME = 1;
        public const int HIDP_HWP_DOC_PROPERTIES_FILESIZE = 2;
        public const int HIDP_HWP_DOC_PROPERTIES_TITLE = 3;
        public const int HIDP_HWP_DOC_PROPERTIES_SUBJECT = 4;
        public const int HIDP_HWP_DOC_PROPERTIES_COMPANY = 5;
        public const int HIDP_HWP_DOC_PROPERTIES_MODIFIER = 6;
        public const int HIDP_HWP_DOC_PROPERTIES_DEPARTMENT = 7;
        public const int HIDP_HWP_DOC_PROPERTIES_AUTHOR = 8;
        public const int HIDP_HWP_DOC_PROPERTIES_KEYWORDS = 9;
        public const int HIDP_HWP_DOC_PROPERTIES_COMMENTS = 10;
        public const int HIDP_HWP_DOC_PROPERTIES_CATEGORY = 11;
        public const int HIDP_HWP_DOC_PROPERTIES_CREATIONDATE = 12;
        public const int HIDP_HWP_DOC_PROPERTIES_SAVEDATE = 13;
        public const int HIDP_HWP_DOC_PROPERTIES_PRINTDATE = 14;
        public const int HIDP_HWP_DOC_PROPERTIES_TIME = 15;
        public const int HIDP_HWP_DOC_PROPERTIES_CHARNUMWITHSPACE = 16;
        public const int HIDP_HWP_DOC_PROPERTIES_CHARNUMWITHOUTSPACE = 17;
        public const int HIDP_HWP_DOC_PROPERTIES_CHARNUMWITHSPACEWITHOUNTPUNTUATION = 18;
        public const int HIDP_HWP_DOC_PROPERTIES_CHARNUMWITHOUNTPUNTUATION = 19;
        public const int HIDP_HWP_DOC_PROPERTIES_PARA = 20;
        public const int HIDP_HWP_DOC_PROPERTIES_HEADER = 21;
        public const int HIDP_HWP_DOC_PROPERTIES_FOOTER = 22;
        public const int HIDP_HWP_DOC_PROPERTIES_SECTION = 23;
        public const int HIDP_HWP_DOC_PROPERTIES_LINE = 24;
        public const int HIDP_HWP_DOC_PROPERTIES_COLUMN = 25;
        public const int HIDP_HWP_DOC_PROPERTIES_PAGE = 26;
        public const int HIDP_HWP_DOC_PROPERTIES_WORD = 27;
        public const int HIDP_HWP_DOC_PROPERTIES_TABLE = 28;
        public const int HIDP_HWP_DOC_PROPERTIES_PICTURE = 29;
        public const int HIDP_HWP_DOC_PROPERTIES_FOOTNOTE = 30;
        public const int HIDP_HWP_DOC_PROPERTIES_ENDNOTE = 31;
        public const int HIDP_HWP_DOC_PROPERTIES_IS_TOTAL = 32;
        public const int HIDP_HWP_FILE_SAVE_PDF_PAGERANGEOPTION = 33;
        public const int HIDP_HWP_FILE_SAVE_PDF_PAGERANGE = 34;
        public const int HIDP_HWP_FILE_SAVE_PDF_OPENONCOMPLETE = 35;
        public const int HIDP_HWP_FILE_SAVE_PDF_PAGEWHICH = 36;
        public const int HIDP_HWP_PRINT_RANGEOPTION = 37;
        public const int HIDP_HWP_PRINT_RANGE = 38;
        public const int HIDP_HWP_PRINT_PAGEWHICH = 39;
        public const int HIDP_HWP_PRINT_COPIES = 40;
        public const int HIDP_HWP_PRINT_COPIESPERPAGE = 41;
        public const int HIDP_HWP_PRINT_PAGESIZEOPTION = 42;
        public const int HIDP_HWP_PRINT_RANGE_SECTION = 43;
        public const int HIDP_HWP_PRINT_RANGE_SECTION_SECTION_STR_RANGE = 44;
        public const int HIDP_HWP_PRINT_RANGE_SECTION_PAGEWHICH = 45;
        public const int HIDP_HWP_PRINT_RANGE_SECTION_SECTION_ARRAY = 46;
        public const int HIDP_HWP_PRINT_RANGE_SECTION_SECTION_ARRAY_ITEM_SECTION_TEXT = 47;
        public const int HIDP_HWP_PRINT_RANGE_SECTION_SECTION_ARRAY_ITEM_PAGE = 48;
        public const int HIDP_HWP_PRINT_RANGE_SECTION_SECTION_ARRAY_ITEM_LINE = 49;
        public const int HIDP_HWP_PRINT_RANGE_SECTION_SECTION_ARRAY_ITEM_POS = 50;
        public const int HIDP_HWP_PRINT_OPEN_COUNTPERPAGE = 51;
        public const int HIDP_HWP_PRINT_OPEN_PAGEWHICH = 52;
        public const int HIDP_HWP_PRINT_PRINT_OPEN_STATUS = 53;
        public const int HIDP_HWP_PRINT_FILENAME = 54;
        public const int HIDP_HWP_PRINT_SEPARATED = 55;
        public const int HIDP_HWP_PRINT_STR_RESULT = 56;
        public const int HIDP_HWP_PRINT_OUTPUT = 57;
        public const int HIDP_HWP_PRINT_CHECKBOX1 = 58;
        public const int HIDP_HWP_PRINT_CHECKBOX2 = 59;
        public const int HIDP_HWP_PRINT_CHECKBOX3 = 60;
        public const int HIDP_HWP_PRINT_OUTPUT_DIO = 61;
        public const int HIDP_HWP_PRINT_DH = 62;
        public const int HIDP_HWP_PRINT_HNSH = 63;
        public const int HIDP_HWP_PRINT_YDXZWHDB = 64;
    }
    public partial class HwordExtensionMethods
    {
        public static void Dispose(object p0)
        {
        }
    }
    public partial class HwordFrame
    {
        public static global::HwordAppModule.HwordUIHelper GetUIHelper()
        {
            return global::HwordAppModule.StandInState.Get<global::HwordAppModule.HwordUIHelper>(typeof(HwordFrame), "UIHelper");
        }
        public global::HwordAppModule.HwordMarkerProxy Marker { get; set; }
    }
    public partial class HwordFrameManager
    {
        public const int Instance = 1;
    }
    public partial class HwordFrameProxy
    {
        public int ComputeZoomFitPage()
        {
            return default(int);
        }
        public int ComputeZoomFitWidth()
        {
            return default(int);
        }
        public int ComputeZoomFitText()
        {
            return default(int);
        }
        public int ComputeZoomMultiPage(int p0, int p1)
        {
            return default(int);
        }
        public global::HwordAppModule.HwordTranslateManagerProxy GetTranslateManager()
        {
            return global::HwordAppModule.StandInState.Get<global::HwordAppModule.HwordTranslateManagerProxy>(this, "TranslateManager");
        }
        public void OnSkinChange()
        {
        }
        public void UpdateAllWindow()
        {
        }
        public global::HwordAppModule.HwordUIHelper GetUIHelper()
        {
            return global::HwordAppModule.StandInState.Get<global::HwordAppModule.HwordUIHelper>(this, "UIHelper");
        }
        public object GetServerFileId()
        {
            return global::HwordAppModule.StandInState.Get<object>(this, "ServerFileId");
        }
        public void OnDlgRealTimeSearch()
        {
        }
        public global::HwordAppModule.FindReplace GetFindReplace(global::HwordAppModule.HwordMarkerProxy p0)
        {
            return global::HwordAppModule.StandInState.Get<global::HwordAppModule.FindReplace>(this, "FindReplace" + ":" + p0);
        }
        public void LoadAutoSaveFiles()
        {
        }
        public bool SaveVfsFile(global::HwordAppModule.HwordDocProxy p0, string p1, string p2, uint p3)
        {
            return true;
        }
        public void RegisterFilePath(string p0)
        {
        }
        public global::HwordAppModule.HwordUIImageManager GetUIImageManager()
        {
            return global::HwordAppModule.StandInState.Get<global::HwordAppModule.HwordUIImageManager>(this, "UIImageManager");
        }
        public bool IsURILocalPath(string p0)
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "URILocalPath" + ":" + p0);
        }
        public bool IsActiveView()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "ActiveView");
        }
    }
    public partial class HwordFrameWidgetEventHandleHelper
    {
        public static bool OnGroupItemSelected(object p0, object p1, int p2, int p3, bool p4)
        {
            return true;
        }
        public static bool OnGroupItemSelected(object p0, int p1, int p2, int p3)
        {
            return true;
        }
        public static bool OnSpinChange(object p0, object p1, double p2)
        {
            return true;
        }
        public static bool OnListChange(object p0, int p1, int p2)
        {
            return true;
        }
    }
    public partial class HwordMarkerProxy
    {
        public string[] GetAllMailMergeRealColumnNames()
        {
            return global::HwordAppModule.StandInState.Get<string[]>(this, "AllMailMergeRealColumnNames");
        }
        public object DrawPreviewBorders(global::TalretecParameterSetModule.TalretecParameterSet p0, int p1, int p2)
        {
            return default(object);
        }
        public void GetTextToTableStatus(ref int p0, ref int p1, ref int p2)
        {
        }
        public global::System.IntPtr DrawRubyTextPreview(global::TalretecParameterSetModule.TalretecParameterSet p0, int p1, int p2)
        {
            return default(global::System.IntPtr);
        }
        public object DrawPreviewPageBorder(global::TalretecParameterSetModule.TalretecParameterSet p0, int p1, int p2)
        {
            return default(object);
        }
        public uint GetMailMergeRecordCount()
        {
            return global::HwordAppModule.StandInState.Get<uint>(this, "MailMergeRecordCount");
        }
        public int GetMailMergeActiveRecordIndex()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "MailMergeActiveRecordIndex");
        }
        public string[] GetAllMailMergeColumnNames()
        {
            return global::HwordAppModule.StandInState.Get<string[]>(this, "AllMailMergeColumnNames");
        }
        public global::System.IntPtr DrawPreviewPageMargin(global::TalretecParameterSetModule.TalretecParameterSet p0, int p1, int p2, int p3, bool p4)
        {
            return default(global::System.IntPtr);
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
        public bool IsInFrame()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "InFrame");
        }
        public nint DrawPreviewCombineChars(global::TalretecParameterSetModule.TalretecParameterSet p0, int p1, int p2)
        {
            return default(nint);
        }
        public global::HwordAppModule.HwordStatusManagerProxy GetStatusManagerProxy()
        {
            return global::HwordAppModule.StandInState.Get<global::HwordAppModule.HwordStatusManagerProxy>(this, "StatusManagerProxy");
        }
        public bool CanEditContentControl()
        {
            return true;
        }
        public bool IsHeaderFooterMode()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "HeaderFooterMode");
        }
        public object GetDefaultCharWidth()
        {
            return global::HwordAppModule.StandInState.Get<object>(this, "DefaultCharWidth");
        }
        public bool IsDoNotShadeFormData()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "DoNotShadeFormData");
        }
        public nint DrawPreviewAsianVertical(global::TalretecParameterSetModule.TalretecParameterSet p0, int p1, int p2)
        {
            return default(nint);
        }
        public bool RelieveDocumentProtection(string p0)
        {
            return true;
        }
        public global::System.IntPtr DrawPreviewStyle(global::TalretecParameterSetModule.TalretecParameterSet p0, int p1, int p2, bool p3, string p4)
        {
            return default(global::System.IntPtr);
        }
        public nint DrawPreviewAsianCombine(global::TalretecParameterSetModule.TalretecParameterSet p0, int p1, int p2)
        {
            return default(nint);
        }
        public global::System.IntPtr DrawPreviewParagraph(global::TalretecParameterSetModule.TalretecParameterSet p0, int p1, int p2)
        {
            return default(global::System.IntPtr);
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
            return global::HwordAppModule.StandInState.Get<bool>(this, "InFrame" + ":" + p0);
        }
        public global::TalretecParameterSetModule.TalretecParameterSet GetDocumentProtection()
        {
            return global::HwordAppModule.StandInState.Get<global::TalretecParameterSetModule.TalretecParameterSet>(this, "DocumentProtection");
        }
        public global::TalretecParameterSetModule.TalretecParameterSet GetSortInfo(global::TalretecParameterSetModule.TalretecParameterSet p0)
        {
            return global::HwordAppModule.StandInState.Get<global::TalretecParameterSetModule.TalretecParameterSet>(this, "SortInfo" + ":" + p0);
        }
        public void SetDocumentProtection(string p0, string p1, bool p2, bool p3)
        {
            global::HwordAppModule.StandInState.Set(this, "DocumentProtection" + ":" + p0 + ":" + p1 + ":" + p2, p3);
        }
        public bool IsCaretInTable()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "CaretInTable");
        }
        public bool HasTextboxInSeletedShape()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "TextboxInSeletedShape");
        }
        public global::System.IntPtr DrawPreviewNumbering(global::TalretecParameterSetModule.TalretecParameterSet p0, int p1, int p2)
        {
            return default(global::System.IntPtr);
        }
        public global::System.IntPtr DrawPreviewBullet(global::TalretecParameterSetModule.TalretecParameterSet p0, int p1, int p2)
        {
            return default(global::System.IntPtr);
        }
        public global::System.IntPtr DrawPreviewMultistageList(global::TalretecParameterSetModule.TalretecParameterSet p0, int p1, int p2, int p3)
        {
            return default(global::System.IntPtr);
        }
        public object GetFFDataType()
        {
            return global::HwordAppModule.StandInState.Get<object>(this, "FFDataType");
        }
        public object DrawPreviewShading(global::TalretecParameterSetModule.TalretecParameterSet p0, int p1, int p2)
        {
            return default(object);
        }
        public void SetMouseMode(object p0)
        {
            global::HwordAppModule.StandInState.Set(this, "MouseMode", p0);
        }
        public void RequestDrawingCache()
        {
        }
        public bool IsDocumentPropertySelected()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "DocumentPropertySelected");
        }
        public string[] GetBookmarkNames(bool p0, bool p1)
        {
            return global::HwordAppModule.StandInState.Get<string[]>(this, "BookmarkNames" + ":" + p0 + ":" + p1);
        }
        public void ChangeFFDDListItem(string p0)
        {
        }
        public global::System.ValueType[] GetNextStyleListIndex(object p0)
        {
            return global::HwordAppModule.StandInState.Get<global::System.ValueType[]>(this, "NextStyleListIndex" + ":" + p0);
        }
        public int GetStyleType(int p0)
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "StyleType" + ":" + p0);
        }
        public object GetDefaultRunStyleIndex()
        {
            return global::HwordAppModule.StandInState.Get<object>(this, "DefaultRunStyleIndex");
        }
        public bool IsLineShapeType()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "LineShapeType");
        }
        public bool CheckBorderStatusSet(int p0)
        {
            return true;
        }
        public bool IsShapeHandlerMultiSelected()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "ShapeHandlerMultiSelected");
        }
        public bool IsRTL()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "RTL");
        }
        public bool IsCheckedAuthor(string p0)
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "CheckedAuthor" + ":" + p0);
        }
        public string GetTrackChangeAuthorList()
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "TrackChangeAuthorList");
        }
        public bool IsInlineShape()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "InlineShape");
        }
        public bool IsSetTextBorders()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "SetTextBorders");
        }
        public bool IsActivatedNumbering(int p0)
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "ActivatedNumbering" + ":" + p0);
        }
        public object GetTrackChangeAuthorColor(string p0)
        {
            return global::HwordAppModule.StandInState.Get<object>(this, "TrackChangeAuthorColor" + ":" + p0);
        }
        public void SortMailMergeRecords()
        {
        }
        public void SetMailMergeOrderInfo(string p0, bool p1, int p2)
        {
            global::HwordAppModule.StandInState.Set(this, "MailMergeOrderInfo" + ":" + p0 + ":" + p1, p2);
        }
        public void SetMailMergeQuery(string p0)
        {
            global::HwordAppModule.StandInState.Set(this, "MailMergeQuery", p0);
        }
        public int GetNumberingLevel()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "NumberingLevel");
        }
        public bool IsNumberingInSelection()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "NumberingInSelection");
        }
        public void CloseMailMergeRecordDatabase()
        {
        }
        public global::TalretecParameterSetModule.TalretecParameterSet GetMailMergeConnectionInfo()
        {
            return global::HwordAppModule.StandInState.Get<global::TalretecParameterSetModule.TalretecParameterSet>(this, "MailMergeConnectionInfo");
        }
        public void UpdateMailmergeFields()
        {
        }
        public int GetCharShapeHighlightIndex()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "CharShapeHighlightIndex");
        }
        public bool IsExtrusionShape(int p0)
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "ExtrusionShape" + ":" + p0);
        }
        public int GetSelectedChartForm()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "SelectedChartForm");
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
            return global::HwordAppModule.StandInState.Get<string>(this, "CurrentHangul" + ":" + p0);
        }
        public bool IsCurrentHangulJamo()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "CurrentHangulJamo");
        }
        public void ConvertCurrentHangulTo(int p0, string p1)
        {
        }
        public void SkipCurrentHangul(bool p0)
        {
        }
        public bool IsInDefaultSemanticInfo()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "InDefaultSemanticInfo");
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
        public void SetCharShapeHighlightIndex(int p0)
        {
            global::HwordAppModule.StandInState.Set(this, "CharShapeHighlightIndex", p0);
        }
        public void SetMouseModeHighLight(bool p0)
        {
            global::HwordAppModule.StandInState.Set(this, "MouseModeHighLight", p0);
        }
        public bool IsShapeCropMode()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "ShapeCropMode");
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
        public bool IsInsertablePageChapterNumber(int p0)
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "InsertablePageChapterNumber" + ":" + p0);
        }
        public int GetTotalPage()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "TotalPage");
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
        public global::TalretecParameterSetModule.TalretecParameterSet GetShapeList()
        {
            return global::HwordAppModule.StandInState.Get<global::TalretecParameterSetModule.TalretecParameterSet>(this, "ShapeList");
        }
        public int GetSeletedShapeId()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "SeletedShapeId");
        }
        public bool EnableView3D()
        {
            return true;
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
        public int GetChartStyleIndex()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ChartStyleIndex");
        }
        public bool CanEditTable()
        {
            return true;
        }
        public bool CanInsertTable()
        {
            return true;
        }
        public bool IsQFormatStyle(int p0)
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "QFormatStyle" + ":" + p0);
        }
        public int GetCurrentStyleIndex()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "CurrentStyleIndex");
        }
        public global::System.ValueType[] GetNumberingLibrary(int p0)
        {
            return global::HwordAppModule.StandInState.Get<global::System.ValueType[]>(this, "NumberingLibrary" + ":" + p0);
        }
        public bool GetCurrentNumberingLibraryIndex(ref int p0, ref int p1)
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "CurrentNumberingLibraryIndex" + ":" + p0 + ":" + p1);
        }
        public bool? IsHightLightMouseMode()
        {
            return global::HwordAppModule.StandInState.Get<bool?>(this, "HightLightMouseMode");
        }
        public int GetCurrentPage()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "CurrentPage");
        }
        public void GetCurrentPageSize(ref int p0, ref int p1)
        {
        }
        public bool IsPagePortrait()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "PagePortrait");
        }
        public int GetFontImageIndex(string p0, bool p1)
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "FontImageIndex" + ":" + p0 + ":" + p1);
        }
        public void GotoWhatNumber(object p0, int p1, int p2)
        {
        }
        public void GotoBookmark(object p0)
        {
        }
        public int GetTableSelectionState()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "TableSelectionState");
        }
        public nint GetSelectedImageBitmap()
        {
            return global::HwordAppModule.StandInState.Get<nint>(this, "SelectedImageBitmap");
        }
        public bool IsCustomStyle(int p0)
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "CustomStyle" + ":" + p0);
        }
        public bool IsValidPrintRange(string p0)
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "ValidPrintRange" + ":" + p0);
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
        public string GetCaptionLabel(string p0, int p1)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "CaptionLabel" + ":" + p0 + ":" + p1);
        }
        public string GetTextNoBreak()
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "TextNoBreak");
        }
        public global::System.ValueType[] GetStyleListIndex(bool p0)
        {
            return global::HwordAppModule.StandInState.Get<global::System.ValueType[]>(this, "StyleListIndex" + ":" + p0);
        }
        public void ApplyThemeLibrary(object p0, int p1, int p2)
        {
        }
        public int CanSplitCell(int p0, int p1, ref int p2, ref int p3)
        {
            return default(int);
        }
        public bool HasSelection()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "Selection");
        }
        public bool IsTableDeleteState()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "TableDeleteState");
        }
        public bool IsTableDrawState()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "TableDrawState");
        }
        public bool IsChangedColorScheme(object p0)
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "ChangedColorScheme" + ":" + p0);
        }
        public global::System.Windows.Point GetSmartTagRangePos(bool p0)
        {
            return global::HwordAppModule.StandInState.Get<global::System.Windows.Point>(this, "SmartTagRangePos" + ":" + p0);
        }
        public global::System.Windows.Point ConvertLayoutToCanvas(global::System.Windows.Point p0)
        {
            return default(global::System.Windows.Point);
        }
    }
    public partial class HwordNativeUtilFuncCaller
    {
        public static bool IsNetfficeProtocol(string p0)
        {
            return global::HwordAppModule.StandInState.Get<bool>(typeof(HwordNativeUtilFuncCaller), "NetfficeProtocol" + ":" + p0);
        }
        public static uint ConvertNetfficeProtocolToUrl(string p0, ref string p1)
        {
            return default(uint);
        }
        public static void DecodeVfsPath(ref string p0)
        {
        }
    }
    public partial class HwordParameterConst
    {
        public const int SHAPE_FILL = 1;
        public const int SOLID_COLOR = 2;
        public const int FILL_TEXTURE = 3;
        public const int TEXTURE_IMAGE = 4;
    }
    public partial class HwordParameterSetUtil
    {
        public static object ToColorInfo(object p0)
        {
            return default(object);
        }
        public static global::TalretecParameterSetModule.TalretecParameterSet ShowDialog(object p0, global::TalretecParameterSetModule.TalretecParameterSet p1)
        {
            return default(global::TalretecParameterSetModule.TalretecParameterSet);
        }
        public static global::TalretecParameterSetModule.TalretecParameterSet ToColorParameterSet(object p0)
        {
            return default(global::TalretecParameterSetModule.TalretecParameterSet);
        }
    }
    public enum HwordPresetTextWarpType
    {
        PRESET_TEXT_WARPTYPE_TEXURE = 0,
        PRESET_TEXT_WARPTYPE_PATH = 1,
    }
    public partial class HwordPropertyID
    {
        public const long PID_COMPATIBILITYMODE = 1;
    }
    public partial class HwordShapeListItem
    {
        public const int ITEM_SHAPE_LIST = 1;
        public const int ITEM_IS_HIDE = 2;
        public const int ITEM_GROUP_TYPE = 3;
        public const int ITEM_TYPE = 4;
        public const int ITEM_ID = 5;
        public const int ITEM_IS_LOCK = 6;
        public const int ITEM_IS_LOCKED = 7;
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
        public HwordSpellingHelper(object p0) { }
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
        public void Dispose()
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
    public partial class HwordStatusManagerProxy
    {
        public global::HwordAppModule.HwordDocPropertiesSetHandlerProxy GetDocPropertiesSetHandlerProxy()
        {
            return global::HwordAppModule.StandInState.Get<global::HwordAppModule.HwordDocPropertiesSetHandlerProxy>(this, "DocPropertiesSetHandlerProxy");
        }
    }
    public enum HwordTextArtEffectType
    {
        OUTE_EFFECT_DRAG_SHADOW_OUTER_PREDEFINITE = 0,
        OUTE_EFFECT_DRAG_REFLECTION_PREDEFINITE = 1,
        OUTE_EFFECT_DRAG_GLOW_PREDEFINITE = 2,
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
            return global::HwordAppModule.StandInState.Get<string[]>(this, "TranslateLanguage" + ":" + p0);
        }
        public void SetTranslateLanguageCode(object p0)
        {
            global::HwordAppModule.StandInState.Set(this, "TranslateLanguageCode", p0);
        }
        public string[] GetDocumentLanguage()
        {
            return global::HwordAppModule.StandInState.Get<string[]>(this, "DocumentLanguage");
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
        public bool GetTranslateList(int p0, object p1, ref global::System.Collections.Generic.List<global::HwordAppModule.TranslateData> p2)
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "TranslateList" + ":" + p0 + ":" + p1 + ":" + p2);
        }
        public global::System.Collections.ArrayList GetInvaildTranslateItems(int p0)
        {
            return global::HwordAppModule.StandInState.Get<global::System.Collections.ArrayList>(this, "InvaildTranslateItems" + ":" + p0);
        }
        public int GetTranslateTotalAmount()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "TranslateTotalAmount");
        }
        public int GetTranslateRemainAmount()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "TranslateRemainAmount");
        }
    }
    public partial class HwordUIHelper
    {
        public void DBConnectorOpen(string p0, ref string p1)
        {
        }
        public global::TalretecParameterSetModule.TalretecParameterSet GetParameterSet(object p0, int p1, int p2)
        {
            return global::HwordAppModule.StandInState.Get<global::TalretecParameterSetModule.TalretecParameterSet>(this, "ParameterSet" + ":" + p0 + ":" + p1 + ":" + p2);
        }
        public object GetDefualtUnit()
        {
            return global::HwordAppModule.StandInState.Get<object>(this, "DefualtUnit");
        }
        public string GetUserInfo(object p0)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "UserInfo" + ":" + p0);
        }
        public object GetPathToAbsolute(string p0)
        {
            return global::HwordAppModule.StandInState.Get<object>(this, "PathToAbsolute" + ":" + p0);
        }
        public void SetUserInfo(object p0, object p1)
        {
            global::HwordAppModule.StandInState.Set(this, "UserInfo" + ":" + p0, p1);
        }
        public global::TalretecParameterSetModule.TalretecParameterSet GetParameterSet(global::HwordAppModule.ParameterType p0)
        {
            return global::HwordAppModule.StandInState.Get<global::TalretecParameterSetModule.TalretecParameterSet>(this, "ParameterSet" + ":" + p0);
        }
        public global::TalretecParameterSetModule.TalretecParameterSet GetImageBrush(int p0, string p1)
        {
            return global::HwordAppModule.StandInState.Get<global::TalretecParameterSetModule.TalretecParameterSet>(this, "ImageBrush" + ":" + p0 + ":" + p1);
        }
        public void GetUndoRedoItem(bool p0, global::System.Collections.Generic.List<string> p1)
        {
        }
        public global::System.Collections.Generic.KeyValuePair<bool, float> GetValue(int p0)
        {
            return global::HwordAppModule.StandInState.Get<global::System.Collections.Generic.KeyValuePair<bool, float>>(this, "Value" + ":" + p0);
        }
        public int? GetSelctionIndex(int p0)
        {
            return global::HwordAppModule.StandInState.Get<int?>(this, "SelctionIndex" + ":" + p0);
        }
        public string GetItemName(int p0, int p1, int p2)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "ItemName" + ":" + p0 + ":" + p1 + ":" + p2);
        }
        public int GetItemCount(int p0, int p1)
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ItemCount" + ":" + p0 + ":" + p1);
        }
        public int GetSelectedItemIndex(int p0, int p1)
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "SelectedItemIndex" + ":" + p0 + ":" + p1);
        }
        public int GetMathPresetItemCount(object p0, int p1)
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "MathPresetItemCount" + ":" + p0 + ":" + p1);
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
        public int GetCurTableStyleIndex(int p0)
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "CurTableStyleIndex" + ":" + p0);
        }
        public bool StgOpenStorage(string p0)
        {
            return true;
        }
        public int GetTextFillTypeIndex()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "TextFillTypeIndex");
        }
        public global::HwordAppModule.UnderLineType GetCurrentUnderlineIndex()
        {
            return global::HwordAppModule.StandInState.Get<global::HwordAppModule.UnderLineType>(this, "CurrentUnderlineIndex");
        }
        public double GetCurrentFontSize()
        {
            return global::HwordAppModule.StandInState.Get<double>(this, "CurrentFontSize");
        }
        public string GetCurrentFont()
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "CurrentFont");
        }
        public bool IsSafeFont(string p0, int p1)
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "SafeFont" + ":" + p0 + ":" + p1);
        }
        public global::System.Collections.Generic.KeyValuePair<int, int> GetChangeChartIndex()
        {
            return global::HwordAppModule.StandInState.Get<global::System.Collections.Generic.KeyValuePair<int, int>>(this, "ChangeChartIndex");
        }
        public void SetUpdateStylePreset(bool p0, bool p1)
        {
            global::HwordAppModule.StandInState.Set(this, "UpdateStylePreset" + ":" + p0, p1);
        }
        public int GetLocalStyleIndex(int p0, bool p1)
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "LocalStyleIndex" + ":" + p0 + ":" + p1);
        }
        public string GetDisplayStyleName(int p0, bool p1)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "DisplayStyleName" + ":" + p0 + ":" + p1);
        }
        public int GetChartSeriesCount()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ChartSeriesCount");
        }
        public void SetRecentBrush(global::TalretecParameterSetModule.TalretecParameterSet p0, bool p1)
        {
            global::HwordAppModule.StandInState.Set(this, "RecentBrush" + ":" + p0, p1);
        }
        public string GetStyleName(int p0, bool p1, bool p2)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "StyleName" + ":" + p0 + ":" + p1 + ":" + p2);
        }
        public string[] GetProductInfo()
        {
            return global::HwordAppModule.StandInState.Get<string[]>(this, "ProductInfo");
        }
        public string GetDateString(string p0)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "DateString" + ":" + p0);
        }
        public int GetChartPenBrushType()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ChartPenBrushType");
        }
        public bool Is3DChartPenEnable()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "3DChartPenEnable");
        }
        public int GetShapeReflectionIndex()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ShapeReflectionIndex");
        }
        public int GetChartShapeGlowIndex()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ChartShapeGlowIndex");
        }
        public int GetShapeFillTypeIndex()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ShapeFillTypeIndex");
        }
        public global::TalretecParameterSetModule.TalretecParameterSet GetRecentBrush(int p0, bool p1)
        {
            return global::HwordAppModule.StandInState.Get<global::TalretecParameterSetModule.TalretecParameterSet>(this, "RecentBrush" + ":" + p0 + ":" + p1);
        }
        public int GetShapeBevelIndex()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ShapeBevelIndex");
        }
        public int GetChartShapeSoftEdgeIndex()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ChartShapeSoftEdgeIndex");
        }
        public int GetShapeSoftEdgeIndex()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ShapeSoftEdgeIndex");
        }
        public global::System.Collections.Generic.KeyValuePair<int, int> GetChartShapeShadowIndex()
        {
            return global::HwordAppModule.StandInState.Get<global::System.Collections.Generic.KeyValuePair<int, int>>(this, "ChartShapeShadowIndex");
        }
        public string GetShapeName(int p0)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "ShapeName" + ":" + p0);
        }
        public global::System.Collections.Generic.KeyValuePair<int, bool> GetChartGradientBrushIndex()
        {
            return global::HwordAppModule.StandInState.Get<global::System.Collections.Generic.KeyValuePair<int, bool>>(this, "ChartGradientBrushIndex");
        }
        public bool ContainsInnerShadow()
        {
            return true;
        }
        public bool IsEnableChartBrush()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "EnableChartBrush");
        }
        public int GetShapeFillAlphaValue()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ShapeFillAlphaValue");
        }
        public int GetChartDashStyleIndex()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ChartDashStyleIndex");
        }
        public int GetDashStyleIndex()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "DashStyleIndex");
        }
        public global::System.Collections.Generic.KeyValuePair<int, int> GetShapeShadowIndex()
        {
            return global::HwordAppModule.StandInState.Get<global::System.Collections.Generic.KeyValuePair<int, int>>(this, "ShapeShadowIndex");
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
        public global::System.Collections.Generic.KeyValuePair<int, int> GetCurrentAddShapeUIIndex()
        {
            return global::HwordAppModule.StandInState.Get<global::System.Collections.Generic.KeyValuePair<int, int>>(this, "CurrentAddShapeUIIndex");
        }
        public int GetShapeLineAlphaValue()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ShapeLineAlphaValue");
        }
        public int GetChartStyleCount()
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "ChartStyleCount");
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
        public void SerializePrintSettingData(global::TalretecParameterSetModule.TalretecParameterSet p0, bool p1)
        {
        }
        public object GetChartFormsIndex()
        {
            return global::HwordAppModule.StandInState.Get<object>(this, "ChartFormsIndex");
        }
    }
    public partial class HwordUIImageManager
    {
        public global::System.IntPtr GetDrawItem(int p0, uint p1, int p2, int p3, int p4, int p5)
        {
            return global::HwordAppModule.StandInState.Get<global::System.IntPtr>(this, "DrawItem" + ":" + p0 + ":" + p1 + ":" + p2 + ":" + p3 + ":" + p4 + ":" + p5);
        }
    }
    public partial class HwordUnitConverter
    {
        public static object ConvertHncunitToTwip(int p0)
        {
            return default(object);
        }
        public static float ConvertTwipToMilli(object p0)
        {
            return default(float);
        }
        public static float ConvertTwipToEmu(float p0)
        {
            return default(float);
        }
        public static float ConvertPointToTwip(float p0)
        {
            return default(float);
        }
        public static float ConvertTwipToPoint(float p0)
        {
            return default(float);
        }
        public static float ConvertEmuToTwip(object p0)
        {
            return default(float);
        }
        public static float ConvertTwipToInch(float p0)
        {
            return default(float);
        }
        public static object ConvertTwipToCm(float p0)
        {
            return default(object);
        }
        public static object ConvertPointToEMU(float p0)
        {
            return default(object);
        }
    }
    public partial class HwordUtil
    {
        public static bool IsEnabeldFormField()
        {
            return global::HwordAppModule.StandInState.Get<bool>(typeof(HwordUtil), "EnabeldFormField");
        }
        public static string RemoveHwpFilter(string p0)
        {
            return default(string);
        }
        public static string ParseStatusBarInfo(object p0)
        {
            return default(string);
        }
        public static string GetSaveFileName(object p0)
        {
            return global::HwordAppModule.StandInState.Get<string>(typeof(HwordUtil), "SaveFileName" + ":" + p0);
        }
        public static object CalcIncrease(object p0, double p1)
        {
            return default(object);
        }
        public static object CalcDecrease(object p0, double p1)
        {
            return default(object);
        }
        public static bool IsSupportExportType(object p0)
        {
            return global::HwordAppModule.StandInState.Get<bool>(typeof(HwordUtil), "SupportExportType" + ":" + p0);
        }
        public static bool IsAutoSavedFile(object p0)
        {
            return global::HwordAppModule.StandInState.Get<bool>(typeof(HwordUtil), "AutoSavedFile" + ":" + p0);
        }
        public static bool IsBackupFile(object p0)
        {
            return global::HwordAppModule.StandInState.Get<bool>(typeof(HwordUtil), "BackupFile" + ":" + p0);
        }
        public static void CreateBackupFile(string p0)
        {
        }
    }
    public partial class HwordVBAMacroMgrProxy
    {
        public bool GetVBAList(object p0, global::System.Collections.Generic.List<string> p1)
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "VBAList" + ":" + p0 + ":" + p1);
        }
    }
    public partial class HwordViewParameter
    {
        public const int HWORD_PARAM_VIEW_ZOOM_RATIO = 1;
        public const int HWORD_PARAM_ZOOM_TYPE = 2;
        public const int HWORD_ZOOM_FIT_WIDTH = 3;
        public const int HWORD_ZOOM_FIT_PAGE = 4;
        public const int HWORD_ZOOM_FIT_TEXT = 5;
    }
    public partial class HwordWaterMarkPreviewUtilProxy
    {
        public void SetWaterMarkPreviewUtilSite(global::HwordAppModule.IHwordWaterMarkPreviewUtilSiteProxy p0)
        {
            global::HwordAppModule.StandInState.Set(this, "WaterMarkPreviewUtilSite", p0);
        }
    }
    public partial class HwordWorkspaceItemFactory
    {
    }
    public partial interface IClipboardSiteCli
    {
    }
    public partial interface IHwordAppSiteProxy
    {
    }
    public partial interface IHwordAppViewSiteProxy
    {
        global::HwordAppModule.HwordMarkerProxy GetMarkerProxy();
        global::HwordAppModule.ViewProxy GetViewProxy();
        void FocusViewHost();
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
    public partial class InsertClipartDlg
    {
        public global::System.IDisposable Site { get; set; }
        public object SysSectionName { get; set; }
        public object UserSectionName { get; set; }
        public static object TabType { get; set; }
        public object DownloadImageList { get; set; }
        public string DownloadClipartDirectory { get; set; }
        public object SharedCategoryList { get; set; }
        public object SharedImageList { get; set; }
        public object StandardCategoryList { get; set; }
        public object StandardImageList { get; set; }
        public global::HwordAppModule.Set Set { get; set; }
        public void Close()
        {
        }
    }
    public partial class InsertOLEDlg
    {
        public InsertOLEDlg(object p0) { }
        public void SetClassIdExclude(global::System.Collections.Generic.List<global::System.Guid> p0)
        {
            global::HwordAppModule.StandInState.Set(this, "ClassIdExclude", p0);
        }
        public bool ShowDialog()
        {
            return true;
        }
        public global::HwordAppModule.SelectedOLEInfo SelectedOLEInfo { get; set; }
        public void Dispose()
        {
        }
    }
    public partial class InsertSymbolDlg
    {
        public InsertSymbolDlg(object p0) { }
        public global::TalretecParameterSetModule.TalretecParameterSet Set { get; set; }
        public bool? ShowDialog()
        {
            return default(bool?);
        }
        public void Dispose()
        {
        }
    }
    public partial interface IOfficeFrameworkSiteCli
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
    public partial class LoaderRegister
    {
        public static void Register(object p0)
        {
        }
    }
    public enum MessageBoxType
    {
        Information = 0,
    }
    public enum MessageButtonResult
    {
        OK = 0,
        YES = 1,
    }
    public partial class MessageButtons
    {
        public const int OKCANCEL = 1;
        public const int YESNO = 2;
    }
    public partial class MouseHandlerType
    {
    }
    public partial class NetfficeUtilProxy
    {
    }
    public partial class NetworkFileDlg
    {
        public virtual void OnInit()
        {
        }
        public virtual void AddFilter(string p0)
        {
        }
        public NetworkFileDlg(object p0, global::HwordAppModule.NetworkFileDlgType p1, object p2) { }
        protected int defaultFileTypeIndex { get; set; }
        protected void SetFileTypeComboSelectedIndex(object p0)
        {
            global::HwordAppModule.StandInState.Set(this, "FileTypeComboSelectedIndex", p0);
        }
        public void SetDefaultFileName(string p0)
        {
            global::HwordAppModule.StandInState.Set(this, "DefaultFileName", p0);
        }
        public bool ShowDialog()
        {
            return true;
        }
        public string GetPathName()
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "PathName");
        }
        public void Dispose()
        {
        }
        public void SetDefaultExt(string p0)
        {
            global::HwordAppModule.StandInState.Set(this, "DefaultExt", p0);
        }
    }
    public partial class NetworkFileDlgType
    {
    }
    public partial class ObjectPropertySheet
    {
        public const int kSHEET_LAYOUT_SIZE = 1;
    }
    public partial class ObjectTreeItem
    {
        public const int ObjectTreeParameterCode = 1;
        public const int ObjectTreeState = 2;
    }
    public partial class OcrManager
    {
        public const int Instance = 1;
    }
    public partial class OfficeContextMenuManager
    {
        protected virtual void OnInit(global::System.Collections.Generic.IDictionary<int, string> p0)
        {
        }
        public OfficeContextMenuManager(object p0) { }
        public void OnModify(object p0, int p1, ulong p2)
        {
        }
    }
    public partial class OfficeFramework
    {
        public virtual string GetPathName(string p0)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "PathName" + ":" + p0);
        }
        public virtual void ExecuteCommand(string p0, string p1)
        {
        }
        public virtual bool Run(int p0, global::System.IntPtr? p1)
        {
            return true;
        }
        public virtual bool GetDefault(int p0, ref global::TalretecParameterSetModule.TalretecParameterSet p1, global::System.IntPtr? p2)
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "Default" + ":" + p0 + ":" + p1 + ":" + p2);
        }
        public virtual int Modify(int p0, ref global::TalretecParameterSetModule.TalretecParameterSet p1, global::System.IntPtr? p2)
        {
            return default(int);
        }
        public virtual bool Execute(int p0, global::TalretecParameterSetModule.TalretecParameterSet p1, global::System.IntPtr? p2)
        {
            return true;
        }
        public bool IsOption(string p0)
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "Option" + ":" + p0);
        }
        public void ErrorMessageUsingKey(string p0, string p1)
        {
        }
        public int ShowMessageBox(string p0, string p1, uint p2)
        {
            return default(int);
        }
        public void WarningMessage(string p0, string p1)
        {
        }
        public void WarningMessage(string p0)
        {
        }
        protected object Engine { get; set; }
        public void InfoMessageUsingKey(string p0)
        {
        }
        public bool SplashChanged { get; set; }
        public int GetOption(string p0)
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "Option" + ":" + p0);
        }
        public void RemoveAppSplashDelegate()
        {
        }
        public object GetString(string p0)
        {
            return global::HwordAppModule.StandInState.Get<object>(this, "String" + ":" + p0);
        }
        public void InfoMessage(string p0)
        {
        }
        public void ErrorMessageUsingKey(string p0)
        {
        }
        public void Update(int p0)
        {
        }
        public void WarningMessageUsingKey(string p0)
        {
        }
        public global::HwordAppModule.MessageButtonResult WarningMessageUsingKey(string p0, string p1, object p2)
        {
            return default(global::HwordAppModule.MessageButtonResult);
        }
        public global::HwordAppModule.MessageButtonResult WarningMessage(string p0, string p1, object p2)
        {
            return default(global::HwordAppModule.MessageButtonResult);
        }
    }
    public partial class OfficeRecentManager
    {
        public object GetFileTemplateTabIndex()
        {
            return global::HwordAppModule.StandInState.Get<object>(this, "FileTemplateTabIndex");
        }
        public void AddFileTemplateTabIndex(int p0)
        {
        }
    }
    public partial class OfficeUtil
    {
        public static void OpenPdfFile(object p0, string p1)
        {
        }
    }
    public partial class OLEInfo
    {
        public object SelectedType { get; set; }
        public object DrawAspect { get; set; }
        public object IconPath { get; set; }
        public object IconMM { get; set; }
        public object IconWidth { get; set; }
        public object IconHeight { get; set; }
    }
    public partial class OpenAttr
    {
    }
    public partial class OpenType
    {
    }
    public partial class ParameterAddOrDelRow
    {
        public const int KIND_ADD_DEL_TYPE = 1;
        public const int COL_LABEL_ARRAY_ITEM = 2;
        public const int LABEL_STRING_ITEM = 3;
    }
    public partial class ParameterChangeCellDataInTable
    {
        public const int DATA_ROW_INDEXES = 1;
        public const int DATA_COL_INDEXES = 2;
        public const int DATA_VALUES = 3;
        public const int DATA_TYPES = 4;
    }
    public partial class ParameterChangeRowOrColLabel
    {
        public const int KIND_CHANGE_ITEM = 1;
        public const int IS_CELL_TYPE_STRING_ITEM = 2;
        public const int LABEL_STRING_ITEM = 3;
    }
    public partial class ParameterDef
    {
    }
    public partial class ParameterId
    {
        public const int LinkType = 1;
        public const int URLType = 2;
        public const int StoryType = 3;
        public const int Position = 4;
        public const int DisplayText = 5;
        public const int Link = 6;
        public const int ToolTip = 7;
        public const int IsShape = 8;
        public const int IsResultComplex = 9;
        public const int Story = 10;
        public const int Bookmark = 11;
        public const long P_HO_HGT_LOCKASPECTRATIO = 12;
        public const long P_HO_HGT_CURSIZEHGT = 13;
        public const long P_HO_HGT_SIZEHEIGHT = 14;
        public const long P_HO_WDTH_SIZEWIDTH = 15;
        public const long P_HO_WDTH_SIZEHEIGHT = 16;
        public const long P_HO_HGT_SIZEWIDTH = 17;
        public const long P_HO_HGT_SIZERELATIVE = 18;
    }
    public partial class ParameterID
    {
        public const long PID_SHAPE_SOFTEDGE_OPTIONS = 1;
        public const long PID_SHAPE_SOFTEDGE_RADIUSINEMU = 2;
        public const long PID_SHAPE_SOFTEDGE_XSELECTED = 3;
        public const long PID_SHAPE_SOFTEDGE = 4;
        public const long PID_LAYOUT_IN_CELL = 5;
        public const long PID_LOCK_ANCHOR = 6;
        public const long PID_OVERLAP = 7;
        public const long PID_HEIGHT_RELATIVE = 8;
        public const long PID_HEIGHT_POSTION = 9;
        public const long PID_HEIGHT_ANCHOR = 10;
        public const long PID_ANCHOR_VT_TWIPS = 11;
    }
    public enum ParameterItemType
    {
        PI_DO_AUTO_HYPHENATION = 0,
        PI_WORDART_TYPE = 1,
    }
    public partial class Parameters
    {
        public const int SelectionStateKey = 1;
        public const int CommonFormatKey = 2;
        public const int FillFormatType = 3;
    }
    public partial class ParameterType
    {
        public static object HWDParaBackgroundPattern2 { get; set; }
        public static object HWDParaBackgroundPattern { get; set; }
        public static object HWDParaBackground { get; set; }
        public static object HWDParaBackgroundFill { get; set; }
        public static object InsertShade { get; set; }
        public static object ClrSchParaSetGroup { get; set; }
        public static object ID_PT_COLOR_SCHEME { get; set; }
        public static object ID_PT_VIEW { get; set; }
        public static object ColorScheme { get; set; }
        public static object PARAMETER_TYPE_SYSTEM { get; set; }
        public static object ChartParameterSet { get; set; }
        public static object PT_THEME_COLOR { get; set; }
        public static object GraphicObject { get; set; }
        public static object PictureRecolor { get; set; }
        public static object Common { get; set; }
        public static global::HwordAppModule.ParameterType FrameLine { get; set; }
        public static global::HwordAppModule.ParameterType ChartFillLine { get; set; }
        public static object Frame { get; set; }
        public static object DateIntervalScales { get; set; }
        public static object IntervalScales { get; set; }
        public static object AxisParameterSet { get; set; }
        public static object HWORD_OBJECT_PROP { get; set; }
        public static object TextOuterShadowEffect { get; set; }
        public static object PARAM_TYPE_TABLE_BORDER_COLOR { get; set; }
        public static object Shape { get; set; }
        public static object AnchorHeight { get; set; }
        public static object ParameterType_NewUnderline { get; set; }
        public static global::HwordAppModule.ParameterType BgFill { get; set; }
        public static object eChartFormatDateAxisParam { get; set; }
        public static global::HwordAppModule.ParameterType BorderOutline { get; set; }
        public static object eChartFormatAxisParam { get; set; }
        public static object ParameterSet_Trendline { get; set; }
        public static object ParameterType_CharShape { get; set; }
        public static object ParameterSet_ErrorBarOption { get; set; }
        public static object ObjectProperty { get; set; }
        public static object Underline { get; set; }
        public static object TextGlowColor { get; set; }
        public static object BackgroundFill { get; set; }
        public static object TextOutlineColor { get; set; }
        public static object eChartLegendFormatDlgParam { get; set; }
        public static object TextReflectionEffect { get; set; }
        public static object PT_NODEPOS { get; set; }
        public global::HwordAppModule.ParameterType ShapePropInternalPenWidth { get; set; }
        public global::HwordAppModule.ParameterType Outline { get; set; }
        public global::HwordAppModule.ParameterType ShapePropertyOutlineLineDashLineStyle { get; set; }
        public static object Line { get; set; }
        public static global::HwordAppModule.ParameterType GlowColorList { get; set; }
        public static global::HwordAppModule.ParameterType ChartGlowColorList { get; set; }
        public static object TextShadowEffect { get; set; }
        public static object PARAMETER_SOURCE_SHAPE { get; set; }
        public static object PARAMETER_COLOR_SCHEME { get; set; }
        public static object PARAMETER_CHART_FILL { get; set; }
        public static object ShapeProperty { get; set; }
        public static object Fill { get; set; }
        public global::HwordAppModule.ParameterType Null { get; set; }
        public static global::HwordAppModule.ParameterType TextFillColor { get; set; }
        public static object eParaSetBaseObject { get; set; }
        public object TYPE_LINE_RECENT { get; set; }
        public static object InsertWordArt { get; set; }
        public static object PARA_OBJECT { get; set; }
        public static object InsertGenuineShape { get; set; }
        public static object eParaSetChart { get; set; }
        public static global::HwordAppModule.ParameterType FrameFill { get; set; }
        public static global::HwordAppModule.ParameterType ShadowColorList { get; set; }
        public static global::HwordAppModule.ParameterType ChartShadowColorList { get; set; }
        public static global::HwordAppModule.ParameterType TextOutLineColor { get; set; }
        public static global::HwordAppModule.ParameterType ChartFillFill { get; set; }
        public static object TextShadowColor { get; set; }
        public static global::HwordAppModule.ParameterType eParaSetPenBrush { get; set; }
        public static object CardRedraw { get; set; }
        public static global::HwordAppModule.ParameterType ShapeCommonFormat { get; set; }
        public static global::HwordAppModule.ParameterType Brush { get; set; }
        public static object hscrat_shape_property_chart { get; set; }
        public static object hscrat_color_scheme { get; set; }
        public static object hscrat_shape_property { get; set; }
        public static global::HwordAppModule.ParameterType eParaSetChartPenBrush { get; set; }
        public static object PARA_CHART_ATTR { get; set; }
        public static object eParaSetChartCell { get; set; }
        public static object eParaSetTheme { get; set; }
        public static object TYPE_FILL_GRADIENT_ORIGINAL { get; set; }
        public static object TYPE_SHAPE_ATTRIBUTE { get; set; }
        public static object TYPE_BACKGROUND_FORECOLOR { get; set; }
        public static object ChrtLnKindGradPreset { get; set; }
        public static object TYPE_SIZE_ROATE { get; set; }
        public static object PT_SHAPE { get; set; }
        public global::HwordAppModule.ParameterType PT { get; set; }
        public static object ChartFillGradient { get; set; }
        public static object PARAMETER_MODE_WORD_TASKPANE { get; set; }
        public static object State { get; set; }
        public static object ChartEditType { get; set; }
        public static object InGrdFillColor { get; set; }
        public static object InLnGrdFillColor { get; set; }
        public static object Chart { get; set; }
        public static object BackgroundPicture { get; set; }
        public static object TexeffectSetID { get; set; }
        public static object TextGlowEffect { get; set; }
        public static object WaterTextPen { get; set; }
        public static object WaterTextOutline { get; set; }
        public static object PARAMETER_SOURCE_CHART { get; set; }
        public static object PARA_TEXT_ATTR { get; set; }
        public static object PARA_DOCUMENT_COLOR_SCHEME { get; set; }
        public static object PARA_CHART_TEXT_ATTR { get; set; }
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
    public partial class PasteSpecialOLEDlg
    {
        public PasteSpecialOLEDlg(object p0) { }
        public void AddFormat(object p0, uint p1, string p2, bool p3, bool p4)
        {
        }
        public void SetCaption(string p0)
        {
            global::HwordAppModule.StandInState.Set(this, "Caption", p0);
        }
        public bool ShowDialog()
        {
            return true;
        }
        public global::HwordAppModule.SelectedOLEInfo SelectedOLEInfo { get; set; }
        public void Dispose()
        {
        }
    }
    public partial class PathUtil
    {
        public static bool IsWebPath(string p0)
        {
            return global::HwordAppModule.StandInState.Get<bool>(typeof(PathUtil), "WebPath" + ":" + p0);
        }
        public static bool IsVfsPath(string p0)
        {
            return global::HwordAppModule.StandInState.Get<bool>(typeof(PathUtil), "VfsPath" + ":" + p0);
        }
    }
    public enum PictureCorrectMode
    {
        Grayscale = 0,
        BlackAndWhite = 1,
        FadedColor = 2,
    }
    public partial class PropCode
    {
        public const int PropCode_IsThaiVersion = 1;
        public const int PropCode_DoDoColor = 2;
    }
    public partial class ProtectionParamID
    {
        public const int PPID_BAPPLYDOCUMENTPROTECTION = 1;
        public const int PPID_STRPASSWORDHASH = 2;
        public const int PPID_NPASSWORD = 3;
    }
    public enum RepeatType
    {
        NEXTJA_REPEAT = 0,
        CHANGEALL = 1,
    }
    public partial class SafeFontLevel
    {
        public const int SchemaMinimum = 1;
    }
    public enum SaveAttr
    {
        NONE = 0,
        HWP = 1,
        NETFFICE = 2,
        MACRO = 3,
        COMPATIBLE = 4,
        IMAGE = 5,
        TEMP = 6,
        HTML_SAVE_RICH_WEB_PAGE = 7,
        HTML_SAVE_PER_PAGE = 8,
        USERDATA = 9,
    }
    public partial class SelectedOLEInfo
    {
        public string FilePath { get; set; }
        public object GUID { get; set; }
        public object SelectedType { get; set; }
        public int DrawAspect { get; set; }
        public string IconPath { get; set; }
        public object IconMM { get; set; }
        public object IconWidth { get; set; }
        public object IconHeight { get; set; }
        public object ClipboardFormat { get; set; }
    }
    public enum SelectionType
    {
        selNone = 0,
        selSelOb = 1,
        selOb = 2,
        selColumn = 3,
        selCell = 4,
        selRow = 5,
        selOLE = 6,
        selGraphic = 7,
        Table = 8,
        MultiColumn = 9,
        SingleColumn = 10,
        sel_Picture = 11,
        Chart = 12,
        ShapeSelection = 13,
        Object = 14,
        ObjBlock = 15,
        SelectionType_MULTI_SHAPE = 16,
        SelectionType_SINGLE_SHAPE = 17,
        SelectionType_OBJECT = 18,
        selObPic = 19,
        selTable = 20,
        SELECTION_TYPE_SQUIG = 21,
        SelectionType_GRID = 22,
        SelectionType_ROW = 23,
        WSC_SELECTED_IN_SHAPE = 24,
        WSC_SELECTED_IN_CELL = 25,
        eSelectionChart = 26,
        SEL_TEXTBOX = 27,
        SelectionTypeChart = 28,
        SelectionIsShape = 29,
        imgSelection = 30,
        formSelection = 31,
        SELECTION_CHART = 32,
        SELECTION_TYPE_SHAPE = 33,
        SELECTION_TYPE_FRAME_SHAPE = 34,
        SELECTION_TYPE_SHAPE_IN_MULTI = 35,
        kSelectionInlineObject = 36,
        SEL_SHAPE = 37,
        SEL_PICTURE = 38,
        SEL_CHART_AREA = 39,
        ObjLine = 40,
        ObjShape = 41,
        ObjText = 42,
        ST_EXCELCHART = 43,
        ST_MATHTYPE_OLE = 44,
        TextboxSel = 45,
        ObjInTextBox = 46,
        hspst_chart = 47,
        TABLE = 48,
        ROW = 49,
        COLUMN = 50,
        OBJECT = 51,
        INLINE_OBJECT = 52,
        INLINE_MATH = 53,
        SELECTION_FRAME = 54,
        SelectionShape = 55,
        SELECTION_PICTURE = 56,
        SELECTION_SHAPE = 57,
        SELECTION_TEXTBOX = 58,
        ObjTextEdit = 59,
        SEL_DRAW = 60,
        SEL_OLE = 61,
        SEL_DRAWOBJARR = 62,
        SEL_GROUPED_SHAPE = 63,
        SEL_GROUPED_PICTURE = 64,
    }
    public enum SelectRatioType
    {
        SELECT_RATIO_150 = 0,
        SELECT_RATIO_50 = 1,
        SELECT_RATIO_75 = 2,
        SELECT_RATIO_100 = 3,
        SELECT_RATIO_200 = 4,
    }
    public partial class Set
    {
        public void SetUInt(int p0, int p1, int p2)
        {
            global::HwordAppModule.StandInState.Set(this, "UInt" + ":" + p0 + ":" + p1, p2);
        }
        public void Merge(global::TalretecParameterSetModule.TalretecParameterSet p0)
        {
        }
        public int GetInt(int p0)
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "Int" + ":" + p0);
        }
        public int GetUInt(int p0)
        {
            return global::HwordAppModule.StandInState.Get<int>(this, "UInt" + ":" + p0);
        }
    }
    public partial class SettingItem
    {
        public const int DataItemSet = 1;
    }
    public partial class ShadowEffect
    {
        public const int OUTER_SHADOW = 1;
        public const int INNER_SHADOW = 2;
        public const int PERSPECTIVE_SHADOW = 3;
    }
    public partial class ShapeBrushItem
    {
        public const int ITEM_GRADIENT = 1;
        public const int GRADIENT_ITEM_GRADIENT_STOPS = 2;
        public const int GRADIENT_STOPS_ITEM_OFFSET = 3;
        public const int GRADIENT_STOPS_ITEM_COLOR = 4;
        public const int GRADIENT_STOPS_ITEM_ALPHA = 5;
        public const int BRUSH_ITEM_GRADIENT_LINEAR_ANGLE = 6;
    }
    public partial class ShapeCommonFormat
    {
        public const int FillFormat = 1;
    }
    public partial class ShapeConst
    {
        public const long SHADOW_EFFECT = 1;
        public const long SB_PRESET = 2;
        public const long SB_COLOR1 = 3;
        public const long SB_ALPHA = 4;
        public const long SB_BLUR = 5;
        public const long SH_SKW = 6;
        public const long SH_DST = 7;
        public const long SH_ANG = 8;
        public const int RD_REFLECT_ALPHA = 9;
        public const int RD_REFLECT_SIZE = 10;
        public const int RD_REFLECT_OFFSET = 11;
        public const int RD_REFLECT_BLUR = 12;
        public const long EFFECT_MASK = 13;
        public const long OUTLINE_SHADOW = 14;
        public const long RD_SHADOW_BLUR = 15;
        public const long RD_SHADOW_OFF = 16;
        public const long RD_SHADOW_SIZE = 17;
        public const long RD_SHADOW_KX = 18;
        public const long RD_SHADOW_DIST = 19;
        public const long RD_SHADOW_ANGLE = 20;
        public const long GLOW_EFFECT = 21;
        public const long GL_RAD = 22;
        public const long OUTLINE_GLOW = 23;
        public const long RD_GLOW_SIZE = 24;
    }
    public enum ShapeEffectType
    {
        NONE = 0,
    }
    public partial class ShapeEngineResSite
    {
        public ShapeEngineResSite(object p0) { }
    }
    public partial class ShapeFillGradAngleItem
    {
        public const int GradationType = 1;
        public const int GradationFlip = 2;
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
    public partial class ShellCommandType
    {
        public object AppRegister { get; set; }
        public object AppUnregister { get; set; }
        public object appEmbedded { get; set; }
        public object FileNew { get; set; }
        public object FileOpen { get; set; }
        public object FileVfs { get; set; }
        public object appAutomated { get; set; }
        public object FilePrint { get; set; }
        public object FilePrintTo { get; set; }
        public object FileTempleteOpen { get; set; }
        public object FileNone { get; set; }
    }
    public partial class SldrChangeInplaceItem
    {
        public const int DataItemset = 1;
    }
    public partial class SolidFillItem
    {
        public const int FillSolidTransparency = 1;
    }
    public partial class SpellingDlg
    {
    }
    public partial class SpellSearchOrder
    {
        public const int FrontToBack = 1;
    }
    public partial class StoryParameterId
    {
        public const int StoryType = 1;
        public const int Position = 2;
        public const int Level = 3;
        public const int Title = 4;
    }
    public enum StoryType
    {
        StoryType_Endnote = 0,
        StoryType_Footnote = 1,
        StoryType_Cell = 2,
        StoryType_All = 3,
        Endnote = 4,
        Footnote = 5,
        STORY_TYPE_HEADER_FOOTER = 6,
        StoryType_Header = 7,
        StoryType_Footer = 8,
        StoryType_CellRef = 9,
        STORY_NOTE = 10,
        STORY_HEADER_FOOTER = 11,
        STORY_COMMENT = 12,
        STORY_TEXTBOX = 13,
        STORY_SUPERTEXT = 14,
        STORY_SUBTEXT = 15,
        hsttEquation = 16,
        hsttEquationFootnote = 17,
        hsttEquationHeaderFooter = 18,
    }
    public partial class StyleType
    {
        public static global::HwordAppModule.StyleValueType StyleValueType { get; set; }
        public object TWIP { get; set; }
        public object ENUMERATED { get; set; }
        public object LENGTH { get; set; }
    }
    public partial class StyleValueType
    {
        public object TWIP { get; set; }
        public object ENUMERATED { get; set; }
        public object LENGTH { get; set; }
    }
    public partial class SymbolItems
    {
        public static object ConvertToSymbolItems(global::System.Collections.Generic.List<string> p0)
        {
            return default(object);
        }
        public SymbolItems(object p0, object p1, string p2) { }
    }
    public partial class TalretecActionSet
    {
        public const int kSetObjSize = 1;
        public const int kSetObjLineStyle = 2;
        public const int kGlowPresetStyle = 3;
        public const int kSetAttribute = 4;
        public const int kShadowPresetStyle = 5;
        public const int kSetObjectDegree = 6;
        public const int kReflectionPreset = 7;
        public const int kSetShapeLockAspectRatio = 8;
    }
    public partial class TalretecArSetItemID
    {
        public const int kChecked = 1;
    }
    public enum TalretecBoolType
    {
        HBT_TRUE = 0,
    }
    public partial class TalretecColorBaseItemID
    {
        public const int kAlpha = 1;
    }
    public partial class TalretecColorItemID
    {
        public const int kColor = 1;
    }
    public enum TalretecCompoundFlags
    {
        kCompoundLineSingle = 0,
    }
    public partial class TalretecDegreeItemID
    {
        public const int kDegreeValue = 1;
    }
    public partial class TalretecEffectBaseItemID
    {
        public const int kValue = 1;
    }
    public partial class TalretecFillItemID
    {
        public const int kColorFillType = 1;
        public const int kNoFill = 2;
    }
    public partial class TalretecGlowBaseItemID
    {
        public const int kGlowTransparency = 1;
    }
    public partial class TalretecGlowItemID
    {
        public const int kGlowColorValue = 1;
        public const int kGlowTransparency = 2;
        public const int kGlowRadius = 3;
    }
    public partial class TalretecGradientFillItemID
    {
        public const int kPresetStyleID = 1;
    }
    public partial class TalretecInlineActionSet
    {
        public const int kMotionSoftEdgePreset = 1;
        public const int kMotionSoftEdgeCancel = 2;
        public const int kMotionTopBevelPreset = 3;
        public const int kPlaceWithText = 4;
    }
    public partial class TalretecLineStyleItemID
    {
        public const int kCustomDash = 1;
        public const int kWidth = 2;
    }
    public partial class TalretecOfficeActionSet
    {
        public const int kLockAspectRatio = 1;
    }
    public partial class TalretecOfficeModule
    {
        public static global::HwordAppModule.HwordFrame HwordFrame { get; set; }
    }
    public partial class TalretecPageActionSet
    {
        public const int kMotionSoftEdgePreset = 1;
        public const int kMotionSoftEdgeCancel = 2;
        public const int kMotionBevelCancel = 3;
        public const int kMotion3DBevelPreset = 4;
        public const int kFillGradientPreset = 5;
    }
    public partial class TalretecParameterInfo
    {
        public const int WI = 1;
        public const int TW = 2;
        public const int BL = 3;
        public const int UL = 4;
        public const int DW = 5;
        public const int I = 6;
        public const int CH = 7;
    }
    public enum TalretecParameterItemType
    {
        HPIT_BOOL = 0,
        HPIT_UINT = 1,
        HPIT_FLOAT = 2,
        HPIT_INT = 3,
    }
    public enum TalretecParamType
    {
        HPT_UI1 = 0,
        HPT_I4 = 1,
        HPT_I1 = 2,
        HPT_UINT = 3,
        HPT_INT = 4,
        HPT_ARRAY = 5,
    }
    public enum TalretecPenDashType
    {
        kPenDashTypeSolid = 0,
    }
    public partial class TalretecPrivilegeFormattingExistence
    {
        public const int hpfeEdit = 1;
    }
    public partial class TalretecReflectionBaseItemID
    {
        public const int kReflectionBlur = 1;
        public const int kReflectionSizeRatio = 2;
    }
    public partial class TalretecShadowBaseItemID
    {
        public const int kShadowSize = 1;
        public const int kShadowTransparency = 2;
        public const int kOuterShadowParam = 3;
        public const int kShadowDistance = 4;
    }
    public partial class TalretecShadowParamItemID
    {
        public const int kValue = 1;
        public const int kTransparency = 2;
        public const int kColor = 3;
    }
    public partial class TalretecShapeActionSet
    {
        public const int kGlowPreset = 1;
        public const int kShapeOulineFill = 2;
        public const int kShadowPreset = 3;
        public const int kShapeOulineTransparency = 4;
        public const int kSetObjLineStyle = 5;
        public const int kSetSolidFillTransparency = 6;
    }
    public partial class TalretecShapeItemID
    {
        public const int kFill = 1;
        public const int kOutlineFill = 2;
        public const int kOutlineTransparency = 3;
        public const int kLineStyle = 4;
        public const int kSolidFillTransparency = 5;
        public const int kGradientFillType = 6;
    }
    public partial class TalretecSiteProperty
    {
        public const int TALRETEC_SITE_PROPERITY_OPENATTR_TYPE = 1;
    }
    public partial class TalretecSizeItemID
    {
        public const int kHeight = 1;
        public const int kWidth = 2;
    }
    public partial class TalretecTextActionSet
    {
        public const int kTextWarpingApply = 1;
    }
    public partial class TalretecTranslatorSessionUIProxy
    {
        public bool IsLogined()
        {
            return global::HwordAppModule.StandInState.Get<bool>(this, "Logined");
        }
        public bool CheckValidSession()
        {
            return true;
        }
        public void Logout()
        {
        }
    }
    public partial class TaskPaneFill
    {
        public const int TASKPANE_FILL_GRADIENT = 1;
    }
    public enum ThemeLibType
    {
        htltThemeFont = 0,
        htltTheme = 1,
        htltThemeColor = 2,
    }
    public partial class TranslateData
    {
        public object strTranslatedText { get; set; }
        public int itemId { get; set; }
    }
    public partial class UIEngineResSite
    {
        public UIEngineResSite(object p0) { }
        public string GetTextureImage(int p0)
        {
            return global::HwordAppModule.StandInState.Get<string>(this, "TextureImage" + ":" + p0);
        }
    }
    public partial class UIID
    {
        public const int IDCS_TYPE_HIT_SHADOWEFFECT = 1;
        public const int IDCS_DRAG_SHAPE_RIBBON_BEVELTOP_NONE = 2;
        public const int IDCS_DRAGTEXT_GLOW_PARAM = 3;
        public const int IDCS_TYPE_HIT_GLOW_TEXTART = 4;
        public const int IDCS_TYPE_HIT_REFLEC_TEXTART = 5;
        public const int IDCS_DRAG_CHART_RIBBON_SOFTEDGE_NONE = 6;
        public const int IDCS_DRAGSHAPE_RIBBON_SOFTEDGE_NONE = 7;
        public const int IDCS_DRAG_CHART_RIBBON_GLOW_NONE = 8;
        public const int IDCS_DRAG_SHAPE_RIBBON_GLOW_NONE = 9;
        public const int IDCS_GETINDEXTEXTTRANSDROP = 10;
    }
    public enum UnderLineType
    {
        UL_UNDER = 0,
        None = 1,
        DontCare = 2,
        Solid = 3,
    }
    public partial class UserInfo
    {
        public const int Name = 1;
        public const int Manager = 2;
        public const int Company = 3;
        public const int User_Company = 4;
        public const int User_Name = 5;
        public const int User_Department = 6;
    }
    public partial class ViewProxy
    {
        public void SetDrawContent(bool p0)
        {
            global::HwordAppModule.StandInState.Set(this, "DrawContent", p0);
        }
        public object GetWindowHandle()
        {
            return global::HwordAppModule.StandInState.Get<object>(this, "WindowHandle");
        }
    }
    public partial class WaterText
    {
        public const int PenWidth = 1;
    }
    public partial class WdcParameterSetItem
    {
        public const int ICT_GROUP_INDEX = 1;
        public const int ICT_ITEM_INDEX = 2;
        public const int ICT_ROW_ADD_TYPE = 3;
        public const int ICT_COL_ADD_TYPE = 4;
        public const int ICT_ROW_ARRAY = 5;
        public const int ICT_COL_ARRAY = 6;
        public const int ICT_VALUE_TYPE_ARRAY = 7;
    }
    public partial class WdcSetIDNameSpace
    {
        public const int HWP_SET_INSERT_CHART_TYPE = 1;
        public const int HWP_SET_CHANGE_CELL_DATA_IN_CHART_TABLE = 2;
    }
    public partial class WdpConvertCaseDlgParameterSetItem
    {
        public const int WdpConvertCaseDlgParameterSet_Item_Type = 1;
    }
    public partial class WdpConvertCaseParameterSetItem
    {
        public const int WdpConvertCaseParameterSet_Item_Type = 1;
    }
    public partial class WdpConvertHalfFullCharDlgParameterSetItem
    {
        public const int WdpConvertHalfFullCharDlgParameterSet_Item_IncludeAlphabet = 1;
        public const int WdpConvertHalfFullCharDlgParameterSet_Item_IncludeNumber = 2;
        public const int WdpConvertHalfFullCharDlgParameterSet_Item_IncludeSign = 3;
        public const int WdpConvertHalfFullCharDlgParameterSet_Item_IncludePunc = 4;
        public const int WdpConvertHalfFullCharDlgParameterSet_Item_IncludeHangul = 5;
        public const int WdpConvertHalfFullCharDlgParameterSet_Item_IncludeKatakana = 6;
    }
    public partial class Widgets
    {
    }
    public partial class WORD_TEXT_COLUMN_WIDTH
    {
        public const int wWidthFixed = 1;
    }
    public partial class WORD_TEXT_SEPARATOR
    {
        public const int wSeparatorParagraph = 1;
        public const int wSeparatorComma = 2;
        public const int wSeparatorTab = 3;
        public const int wSeparatorETC = 4;
    }
    public partial class WordDefine
    {
        public const int ACT_VIEW_GROUND_HEADER_FOOTER_SUNKEN_RILIEVO_SELECTED = 1;
        public const int ACT_BACKGROUND_VIEW_WATERMARK_SELECTED = 2;
        public const int SET_FILL_FILLET_VIEW = 3;
        public const long OPT_FRAME_ADVANCE_FILL_COLOR = 4;
        public const int ACT_COVER_CREATE = 5;
        public const int OPT_IMAGE_SIZE_RELATIVE_ORIGINAL_SIZE = 6;
        public const int ACT_OBJECT_PROPERTY_IMAGE_FORMAT_EFFECT_GLOW = 7;
        public const int SET_IMAGE_FORMAT_IMAGE_SIZE_ROTATE_CROP = 8;
        public const int OPT_SHAPE_IMAGE_FORMAT_IMAGE_SIZE_ROTATE_BOTTOM = 9;
        public const int OPT_SHAPE_IMAGE_FORMAT_IMAGE_SIZE_ROTATE_CROP_LEFT = 10;
        public const int OPT_SHAPE_IMAGE_FORMAT_IMAGE_SIZE_ROTATE_RIGHT = 11;
        public const int OPT_SHAPE_IMAGE_FORMAT_IMAGE_SIZE_ROTATEY = 12;
        public const int OPT_SHAPE_IMAGE_FORMAT_IMAGE_SIZE_ROTATEX = 13;
        public const int OPT_SHAPE_IMAGE_FORMAT_COLOR_TYPE = 14;
        public const int SET_BRIGHTNESS_CORRECTION_CONTRAST = 15;
        public const int OPT_PICTURE_CORRECTION_CONTRAST = 16;
        public const int OPT_PICTURE_BRIGHTNESS_CORRECTION = 17;
        public const int ACT_PICTURE_RECOLOR_OTHER_COLOR = 18;
        public const int OPT_ACTION_OTHER_COLOR_VALUE = 19;
        public const int SET_SATURATION_COLOR_TEMPERATURE = 20;
        public const int OPT_PICTURE_SATURATION_COLOR_TEMPERATURE = 21;
        public const int OPT_PICTURE_SATURATION_COLOR_SATURATION = 22;
        public const int PROP_CONFIGURE_PICTURE_AUTO_COMPRESS = 23;
        public const int OPT_PICTURE_COMPRESS_AUTO_COMPRESS = 24;
        public const int PROP_CONFIGURE_PICTURE_COMPRESS_DATA_SAVE = 25;
        public const int OPT_PICTURE_COMPRESS_CUT_COMPRESS = 26;
        public const int PROP_CONFIGURE_PICTURE_PRINT_QUALITY = 27;
        public const int OPT_PICTURE_COMPRESS_DOC_PRINT_QUALITY = 28;
        public const int OPT_PICTURE_COMPRESS_DETAIL_BUTTON = 29;
        public const int OPT_PICTURE_PARAM_IMAGE_PATH = 30;
        public const int OPT_PICTURE_PARAM_WIDTH = 31;
        public const int OPT_PICTURE_PARAM_HEIGHT = 32;
    }
    public partial class WordHresult
    {
        public const int STG_E_ACCESSDENIED_READONLY = 1;
        public const int HWD_E_USER_STOPED = 2;
    }
    public partial class WorkspaceLegendVisibleItems
    {
        public const int WorkspaceLegendVisibleLocationSetItem = 1;
    }
}

