// Stand-in for the presentation engine's managed face (HslAppModule): HslUIHelper.
using System.Linq;
using TalretecParameterSetModule;

namespace HslAppModule
{
  public partial class HslUIHelper
  {
    /// <summary>The frame whose document the helper answers for.</summary>
    internal HslFrameProxy Frame;
    public int ColorMapping(int p0) { return default(int); }
    public bool ContainsImage() { return default(bool); }
    public int ConvertBulletCode(int bulletCode, int font) { return default(int); }
    /// <summary>The selected object's pick of a preset list's action (HslFrameProxy.Presets.cs): its group and item, (-1, -1) for none.</summary>
    private System.Collections.Generic.KeyValuePair<int, int> Pick(int action) { return Frame != null ? Frame.GetPresetPick(action) : new System.Collections.Generic.KeyValuePair<int, int>(-1, -1); }
    /// <summary>The pick as a list's updaters read it: its item and its group (the shadow and luminance lists' order).</summary>
    private static System.Collections.Generic.KeyValuePair<int, int> ItemAndGroup(System.Collections.Generic.KeyValuePair<int, int> pick) { return new System.Collections.Generic.KeyValuePair<int, int>(pick.Value, pick.Key); }
    /// <summary>The arrowheads picked in the arrow list (ArrowStyleList, 45454).</summary>
    public int GetArrowInfoIndex() { return Pick(45454).Value; }
    public TalretecParameterSet GetBackgroundBrushSet() { return StandInState.Get<TalretecParameterSet>(this, "BackgroundBrushSet"); }
    public int GetBackgroundBrushType() { return StandInState.Get<int>(this, "BackgroundBrushType"); }
    public int GetBackgroundGradientStyle() { return StandInState.Get<int>(this, "BackgroundGradientStyle"); }
    public int GetBackgroundHatchBrushIndex() { return StandInState.Get<int>(this, "BackgroundHatchBrushIndex"); }
    public TalretecParameterSet GetBackgroundImageEffectSet() { return StandInState.Get<TalretecParameterSet>(this, "BackgroundImageEffectSet"); }
    public System.Collections.Generic.KeyValuePair<bool, uint> GetBackgroundRemovalMarkColor(object markTypeForeground) { return StandInState.Get<System.Collections.Generic.KeyValuePair<bool, uint>>(this, "BackgroundRemovalMarkColor", markTypeForeground); }
    public int GetBackgroundStyleIndex() { return StandInState.Get<int>(this, "BackgroundStyleIndex"); }
    public TalretecParameterSet GetBevelSet(ParameterType type) { return StandInState.Get<TalretecParameterSet>(this, "BevelSet", type); }
    public TalretecParameterSet GetBrushSet(bool isPen) { return StandInState.Get<TalretecParameterSet>(this, "BrushSet", isPen); }
    public int GetBrushType() { return StandInState.Get<int>(this, "BrushType"); }
    /// <summary>The bullet (BulletList, 33836) or numbering (ParaNumberList, 33835) picked for the selected object's text.</summary>
    public int GetBulletListIndex(int actionId) { return Pick(actionId).Value; }
    public int GetCameraType() { return StandInState.Get<int>(this, "CameraType"); }
    /// <summary>The selected table's cell margins, as the cell margins list counts them: those picked, else Normal (0).</summary>
    public int GetCellMarginIndex() { return System.Math.Max(0, Pick(HslFrameProxy.CellMarginActions[0]).Value); }
    public System.Collections.Generic.KeyValuePair<int, int> GetChangeChartIndex() { return StandInState.Get<System.Collections.Generic.KeyValuePair<int, int>>(this, "ChangeChartIndex"); }
    public int GetChartCategoryCount() { return StandInState.Get<int>(this, "ChartCategoryCount"); }
    public System.Collections.Generic.Dictionary<int, string> GetChartFormsIndex() { return StandInState.Get<System.Collections.Generic.Dictionary<int, string>>(this, "ChartFormsIndex"); }
    public int GetChartLayoutCount() { return StandInState.Get<int>(this, "ChartLayoutCount"); }
    public int GetChartLayoutGroupIndex() { return StandInState.Get<int>(this, "ChartLayoutGroupIndex"); }
    public int GetChartMarkerGradientStyle(bool isPen) { return StandInState.Get<int>(this, "ChartMarkerGradientStyle", isPen); }
    public bool GetChartSeriesColorIndex(ref int outIndex, ref int iIx) { return StandInState.Get<bool>(this, "ChartSeriesColorIndex"); }
    public int GetChartSeriesCount() { return StandInState.Get<int>(this, "ChartSeriesCount"); }
    public TalretecParameterSet GetChartSet(ParameterType p0) { return StandInState.Get<TalretecParameterSet>(this, "ChartSet", p0); }
    public int GetChartStyleCount() { return StandInState.Get<int>(this, "ChartStyleCount"); }
    public int GetChartStyleIndex() { return StandInState.Get<int>(this, "ChartStyleIndex"); }
    /// <summary>The theme colour schemes of a kind (built-in 0, user 1, the document's 2) and one of them as a scheme set: the frame's (HslFrameProxy.Schemes.cs).</summary>
    public TalretecParameterSet GetColorScheme(int type, int i) { return Frame != null ? Frame.GetColorSchemeSet(type, i) : StandInState.Get<TalretecParameterSet>(this, "ColorScheme", type, i); }
    public int GetColorSchemeCount(int type) { return Frame != null ? Frame.GetColorSchemeCount(type) : StandInState.Get<int>(this, "ColorSchemeCount", type); }
    /// <summary>The document's memo opacity and colour (MemoOpacityList 33507, MemoBackgroundList 33506).</summary>
    public int GetCommentBGAlphaIndex() { return Pick(33507).Value; }
    public int GetCommentBGColorIndex() { return Pick(33506).Value; }
    /// <summary>The gallery group and item of the shape to add: the text box kind the text box actions last inserted (HslActionManager), else (-1, -1), none, since the stand-in inserts a shape at once.</summary>
    public System.Collections.Generic.KeyValuePair<int, int> GetCurrentAddShapeUIIndex() { return StandInState.GetOr(this, "CurrentAddShapeUIIndex", new System.Collections.Generic.KeyValuePair<int, int>(-1, -1)); }
    internal bool SetCurrentAddShapeUIIndex(int groupIndex, int itemIndex) { StandInState.Set(this, "CurrentAddShapeUIIndex", new System.Collections.Generic.KeyValuePair<int, int>(groupIndex, itemIndex)); return true; }
    /// <summary>The face the selected object keeps (the font box's, HslActionManager.ActionSetFaceName), empty for none.</summary>
    public string GetCurrentFontFaceName() { return Frame != null ? Frame.GetTextFont().GetString(HslActionManager.FaceNameItem) : string.Empty; }
    public int GetCurrentThemeIndex(bool p0) { return StandInState.Get<int>(this, "CurrentThemeIndex", p0); }
    /// <summary>The dash style picked in the dash list (DashStyleList 45453; item 0, none, by OutlineEmpty).</summary>
    public int GetDashStyleIndex() { return Pick(45453).Value; }
    public TalretecParameterSet GetDefaultGradientSet(int p0) { return StandInState.Get<TalretecParameterSet>(this, "DefaultGradientSet", p0); }
    public int GetDiagramColorsCount(int groupIndex) { return StandInState.Get<int>(this, "DiagramColorsCount", groupIndex); }
    public int GetDiagramColorsIndex(int groupIndex) { return StandInState.Get<int>(this, "DiagramColorsIndex", groupIndex); }
    public int GetDiagramLayoutIndex() { return Pick(47751).Value; }
    public TalretecParameterSet GetDiagramModelSet() { return StandInState.Get<TalretecParameterSet>(this, "DiagramModelSet"); }
    public int GetDiagramStyleCount() { return StandInState.Get<int>(this, "DiagramStyleCount"); }
    public int GetDiagramStyleIndex() { return StandInState.Get<int>(this, "DiagramStyleIndex"); }
    public TalretecParameterSet GetEffectSet(ParameterType p0) { return StandInState.Get<TalretecParameterSet>(this, "EffectSet", p0); }
    public bool GetEmphasisColor() { return StandInState.Get<bool>(this, "EmphasisColor"); }
    public bool GetExternalAddInCommandValue(int p0, int key, int num1, ref int pOutValue) { return StandInState.Get<bool>(this, "ExternalAddInCommandValue", p0, key, num1); }
    public int GetFillOverlayCount(int p0) { return StandInState.Get<int>(this, "FillOverlayCount", p0); }
    public float GetFirstInkHeight() { return StandInState.Get<float>(this, "FirstInkHeight"); }
    public float GetFirstInkWidth() { return StandInState.Get<float>(this, "FirstInkWidth"); }
    public float GetFirstShapeHeight() { return StandInState.Get<float>(this, "FirstShapeHeight"); }
    public float GetFirstShapeWidth() { return StandInState.Get<float>(this, "FirstShapeWidth"); }
    public int GetFontSchemeCount(int type) { return Frame != null ? Frame.GetFontSchemeCount(type) : StandInState.Get<int>(this, "FontSchemeCount", type); }
    /// <summary>The sizes the Edit tab's size list offers: the usual point sizes, for every face.</summary>
    public System.Collections.Generic.List<int> GetFontSizes(string fontFaceName) { return new System.Collections.Generic.List<int>(HslTextFontHelper.DefaultFontSizes); }
    public int GetFormatSchemeCount(int p0) { return StandInState.Get<int>(this, "FormatSchemeCount", p0); }
    public int GetGeometryShapeType(int groupIndex, int itemIndex) { return StandInState.Get<int>(this, "GeometryShapeType", groupIndex, itemIndex); }
    public int GetGradientBrushCount() { return StandInState.Get<int>(this, "GradientBrushCount"); }
    /// <summary>The gradient (its item, and whether of the bright group) picked in the fill (45444), text fill (45721) and marker fill (45846) gradient lists; others as kept.</summary>
    public System.Collections.Generic.KeyValuePair<int, bool> GetGradientBrushIndex(ParameterType parameterType)
    {
      int action = -1;
      if (parameterType == ParameterType.HSL_PARAMETER_TYPE_GRADIENTFILL)
        action = 45444;
      else if (parameterType == ParameterType.HSL_PARAMETER_TYPE_TEXT_GRADIENT_BRUSH)
        action = 45721;
      else if (parameterType == ParameterType.MARKER_FILL_GRADIENT)
        action = 45846;
      if (action < 0)
        return StandInState.Get<System.Collections.Generic.KeyValuePair<int, bool>>(this, "GradientBrushIndex", parameterType);
      return new System.Collections.Generic.KeyValuePair<int, bool>(Pick(action).Value, Pick(action).Key == 0);
    }
    public int GetGradientGroupType() { return StandInState.Get<int>(this, "GradientGroupType"); }
    public int GetGradientStyle(bool isPen) { return StandInState.Get<int>(this, "GradientStyle", isPen); }
    public int GetHatchBrushIndex() { return Pick(45445).Value; }
    public System.Collections.Generic.KeyValuePair<int, int> GetImageEffectIndex() { return StandInState.Get<System.Collections.Generic.KeyValuePair<int, int>>(this, "ImageEffectIndex"); }
    public TalretecParameterSet GetImageEffectSet() { return StandInState.Get<TalretecParameterSet>(this, "ImageEffectSet"); }
    public TalretecParameterSet GetInkBrushSet(bool isPen) { return StandInState.Get<TalretecParameterSet>(this, "InkBrushSet", isPen); }
    public int GetInkBrushType() { return StandInState.Get<int>(this, "InkBrushType"); }
    public TalretecParameterSet GetInkNvprSet() { return StandInState.Get<TalretecParameterSet>(this, "InkNvprSet"); }
    public string GetInkReplaceTextContent() { return StandInState.Get<string>(this, "InkReplaceTextContent"); }
    public string GetInkReplaceTextTitle() { return StandInState.Get<string>(this, "InkReplaceTextTitle"); }
    public TalretecParameterSet GetInkTransformationSet() { return StandInState.Get<TalretecParameterSet>(this, "InkTransformationSet"); }
    public int GetLasterSlideMasterLayoutObject() { return StandInState.Get<int>(this, "LasterSlideMasterLayoutObject"); }
    public int GetMarkerHatchBrushIndex() { return Pick(45847).Value; }
    public System.Collections.Generic.List<string> GetMonitorInfoDesc() { return StandInState.GetOr(this, "MonitorInfoDesc", new System.Collections.Generic.List<string>(System.Array.ConvertAll(System.Windows.Forms.Screen.AllScreens, screen => screen.DeviceName))); }
    public int GetMonitorSelectInfo() { return StandInState.Get<int>(this, "MonitorSelectInfo"); }
    public System.Windows.Rect GetMonitorSelectInfoRect() { return StandInState.Get<System.Windows.Rect>(this, "MonitorSelectInfoRect"); }
    public TalretecParameterSet GetNvPrSet() { return StandInState.Get<TalretecParameterSet>(this, "NvPrSet"); }
    public System.IntPtr GetOleUIAddVerbMenu() { return StandInState.Get<System.IntPtr>(this, "OleUIAddVerbMenu"); }
    public System.Windows.Size GetOriginalSize(TalretecParameterSet transSet) { return StandInState.Get<System.Windows.Size>(this, "OriginalSize", transSet); }
    public System.Windows.Size GetPageSize() { return StandInState.Get<System.Windows.Size>(this, "PageSize"); }
    /// <summary>
    /// The set of an item of the program's item lists, which the list's action runs with: the item's
    /// group at 28672 and its index at 28673 (the owner's lists of slide design themes, layouts and
    /// new slides, the theme, colour and font lists, the engine's presets: dash styles, arrowheads,
    /// effects, 3-D, styles, gradients, patterns, picture steps, master layouts; the bullet and
    /// numbering galleries, which name no group, the index alone with the bullet's kind,
    /// HslFrameProxy.MakePresetSet); with no item, the set as it was kept.
    /// </summary>
    public TalretecParameterSet GetParameterSet(ParameterType parameterType, int group, int index)
    {
      if (index < 0 || group < 0 && parameterType != ParameterType.Number && parameterType != ParameterType.Bullet)
        return StandInState.Get<TalretecParameterSet>(this, "ParameterSet", parameterType, group, index);
      return HslFrameProxy.MakePresetSet(parameterType, group, index);
    }
    public TalretecParameterSet GetParameterSet(ParameterType parameterType) { return StandInState.Get<TalretecParameterSet>(this, "ParameterSet", parameterType); }
    public int GetPenBrushType() { return StandInState.Get<int>(this, "PenBrushType"); }
    public int GetPictrueArtEffectIndex() { return Pick(HslFrameProxy.ActionArtEffect).Value; }
    /// <summary>The brightness and contrast steps (item, group) the selected picture's values are at.</summary>
    public System.Collections.Generic.KeyValuePair<int, int> GetPictrueBrightnessIndex() { return Frame != null ? Frame.GetPictureLuminanceIndex(HslFrameProxy.BrightnessItem) : new System.Collections.Generic.KeyValuePair<int, int>(-1, -1); }
    public System.Collections.Generic.KeyValuePair<int, int> GetPictrueContrastIndex() { return Frame != null ? Frame.GetPictureLuminanceIndex(HslFrameProxy.ContrastItem) : new System.Collections.Generic.KeyValuePair<int, int>(-1, -1); }
    /// <summary>Install folders of the suite's programs in the order hcell, hp, hshow, hword, common: the program's own folder for each.</summary>
    public System.Collections.Generic.List<string> GetProductFolderInfo()
    {
      string dir = System.AppDomain.CurrentDomain.BaseDirectory;
      return StandInState.GetOr(this, "ProductFolderInfo", new System.Collections.Generic.List<string> { dir, dir, dir, dir, dir });
    }
    /// <summary>Product long name, version text, product code and patch level, from the running program's assembly.</summary>
    public System.Collections.Generic.List<string> GetProductInfo()
    {
      System.Reflection.Assembly exe = System.Reflection.Assembly.GetEntryAssembly() ?? typeof(HslUIHelper).Assembly;
      System.Version version = exe.GetName().Version;
      return StandInState.GetOr(this, "ProductInfo", new System.Collections.Generic.List<string> { "Talretec Hsl", version.ToString(), exe.GetName().Name, version.Revision.ToString() });
    }
    public TalretecParameterSet GetRecentBrush(int fillType, bool p1, int p2) { return StandInState.Get<TalretecParameterSet>(this, "RecentBrush", fillType, p1, p2); }
    public string GetReplaceTextContent() { return StandInState.Get<string>(this, "ReplaceTextContent"); }
    public string GetReplaceTextTitle() { return StandInState.Get<string>(this, "ReplaceTextTitle"); }
    public TalretecParameterSet GetScene3DSet(ParameterType type) { return StandInState.Get<TalretecParameterSet>(this, "Scene3DSet", type); }
    public float GetSelectMediaTotalDuration() { return StandInState.Get<float>(this, "SelectMediaTotalDuration"); }
    /// <summary>The chart format panel shown (TalretecChartUIHelper.PanelType), -1 when none.</summary>
    public int GetSelectedChartForm() { return StandInState.GetOr(this, "SelectedChartForm", -1); }
    public int GetSelectionMode() { return StandInState.Get<int>(this, "SelectionMode"); }
    /// <summary>The 3-D light (45475), material (45474) and rotation (45469) picked: group and item.</summary>
    public System.Collections.Generic.KeyValuePair<int, int> GetShape3DLightIndex() { return Pick(45475); }
    public System.Collections.Generic.KeyValuePair<int, int> GetShape3DMaterialIndex() { return Pick(45474); }
    public System.Collections.Generic.KeyValuePair<int, int> GetShape3DRoationIndex() { return Pick(45469); }
    /// <summary>The effect picked with the action (reflection, glow, soft edge, bevels and their zone headers).</summary>
    public int GetShapeEffectUIIndex(int actionId) { return Pick(actionId).Value; }
    /// <summary>The shadow picked (ShapeShadowList 45458): item and group.</summary>
    public System.Collections.Generic.KeyValuePair<int, int> GetShapeShadowIndex() { return ItemAndGroup(Pick(45458)); }
    public int GetShapeStyleIndex() { return Pick(45439).Value; }
    public int GetShowPreviewViewState() { return StandInState.Get<int>(this, "ShowPreviewViewState"); }
    public TalretecParameterSet GetSp3DSet(ParameterType type) { return StandInState.Get<TalretecParameterSet>(this, "Sp3DSet", type); }
    public int GetStampIndex(int actionId) { return StandInState.Get<int>(this, "StampIndex", actionId); }
    /// <summary>The status bar's master name: the document's slide master, named after its theme; empty without a document.</summary>
    public string GetStatusBarMasterName() { return Frame != null ? Frame.GetThemeName(0, 0) ?? string.Empty : string.Empty; }
    /// <summary>The status bar's page info: the working slide's number of the slide count ("Slide 2 of 5"); empty without a document.</summary>
    public string GetStatusBarPageInfo() { return Frame != null && Frame.IsAttached ? string.Format("Slide {0} of {1}", Frame.GetSlidePageIndex() + 1, Frame.GetSlidePageCount()) : string.Empty; }
    public System.Collections.Generic.IList<int> GetTableBorderStyleDisableIndexes() { return StandInState.Get<System.Collections.Generic.IList<int>>(this, "TableBorderStyleDisableIndexes"); }
    public System.Collections.Generic.IList<int> GetTableBorderStyleIndexes() { return StandInState.Get<System.Collections.Generic.IList<int>>(this, "TableBorderStyleIndexes"); }
    public int GetTableDashStyleIndex() { return Pick(33241).Value; }
    /// <summary>The table border width list's place of the selected table's border width (33242).</summary>
    public int GetTablePenWidthStyleIndex() { return Pick(33242).Value; }
    public System.Collections.Generic.KeyValuePair<int, int> GetTableStyleIndex() { return StandInState.Get<System.Collections.Generic.KeyValuePair<int, int>>(this, "TableStyleIndex"); }
    public int GetTextBoxAutoFit() { return StandInState.Get<int>(this, "TextBoxAutoFit"); }
    public TalretecParameterSet GetTextBrushSet(bool p0) { return StandInState.Get<TalretecParameterSet>(this, "TextBrushSet", p0); }
    public int GetTextBrushType(bool p0) { return StandInState.Get<int>(this, "TextBrushType", p0); }
    public int GetTextDashStyleIndex() { return Pick(45734).Value; }
    public int GetTextDirection() { return StandInState.Get<int>(this, "TextDirection"); }
    public int GetTextEffectUIIndex(int actionId) { return Pick(actionId).Value; }
    /// <summary>The font box's set of the face picked (FontNameComboActor runs ActionSetFaceName with it): the char shape set (619) with the face for each script, as the Font dialog's converter writes them (Korean 16403, English FaceNameItem, complex 16404).</summary>
    public TalretecParameterSet GetTextFontFaceNameSet(string caption)
    {
      TalretecParameterSet set = new TalretecParameterSet(619);
      foreach (int item in new[] { 16403, HslActionManager.FaceNameItem, 16404 })
        set.SetString(item, caption);
      return set;
    }
    public int GetTextGradientGroupType(bool p0) { return StandInState.Get<int>(this, "TextGradientGroupType", p0); }
    public int GetTextGradientStyle(bool isPen) { return StandInState.Get<int>(this, "TextGradientStyle", isPen); }
    public int GetTextHatchBrushIndex() { return Pick(45722).Value; }
    /// <summary>The line spacing the selected object keeps, as the line spacing box shows it (HslActionManager.GetTextLineSpace); empty for none.</summary>
    public string GetTextLineSpace() { return Frame != null ? HslActionManager.GetTextLineSpace(Frame) : string.Empty; }
    public System.Collections.Generic.KeyValuePair<int, int> GetTextShadowIndex() { return ItemAndGroup(Pick(45741)); }
    public int GetTextStyleIndex() { return Pick(45762).Value; }
    public int GetTextThicknessIndex() { return Pick(45733).Value; }
    /// <summary>The text transform picked (45767): its kind (follow path 1, warp 2, the transform list's groups 0 and 1) and item; 0 for none.</summary>
    public System.Collections.Generic.KeyValuePair<int, int> GetTextWarpIndex() { return new System.Collections.Generic.KeyValuePair<int, int>(Pick(45767).Key + 1, Pick(45767).Value); }
    public bool GetThemeColorIndex(ref int groupIndex, ref int index) { return Frame != null ? Frame.GetThemeColorIndex(ref groupIndex, ref index) : StandInState.Get<bool>(this, "ThemeColorIndex"); }
    /// <summary>Themes of a type (ThemeType): the frame's document's.</summary>
    public int GetThemeCount(int type) { return Frame != null ? Frame.GetThemeCount(type) : 0; }
    public string GetThemeDesignName() { return StandInState.Get<string>(this, "ThemeDesignName"); }
    public bool GetThemeEffectIndex(ref int groupIndex, ref int index) { return StandInState.Get<bool>(this, "ThemeEffectIndex"); }
    public bool GetThemeFontIndex(ref int groupIndex, ref int index) { return Frame != null ? Frame.GetThemeFontIndex(ref groupIndex, ref index) : StandInState.Get<bool>(this, "ThemeFontIndex"); }
    public int GetThemeShowType() { return StandInState.Get<int>(this, "ThemeShowType"); }
    public int GetThicknessIndex() { return Pick(45452).Value; }
    public TalretecParameterSet GetTransformationSet() { return StandInState.Get<TalretecParameterSet>(this, "TransformationSet"); }
    public bool GetTrendlineErrData() { return StandInState.Get<bool>(this, "TrendlineErrData"); }
    public System.Collections.Generic.List<string> GetUndoRedoItems(bool p0) { return StandInState.Get<System.Collections.Generic.List<string>>(this, "UndoRedoItems", p0); }
    /// <summary>The user's table auto-fill lists, the first autoFillCount of them (ReadAutoFillLists of the user's file).</summary>
    public System.Collections.Generic.List<string> GetUserAutoFillList(int autoFillCount) { return ReadAutoFillLists(UserAutoFillFile).Take(System.Math.Max(0, autoFillCount)).ToList(); }
    /// <summary>The user's and the shared table auto-fill files (TableAutoFillDlgActor hands the auto-fill dialog the same two).</summary>
    internal const string UserAutoFillFile = @"${UserData}\User\HShow\AutoFill.dat", SharedAutoFillFile = @"${HShow}\AutoFill.dat";
    /// <summary>The fill lists of an auto-fill file (as the auto-fill dialog writes it: a header line, then a list a line, its entries separated by commas); none when it is missing.</summary>
    internal static System.Collections.Generic.List<string> ReadAutoFillLists(string file)
    {
      string path = TalretecOfficeModule.PathUtil.PathToAbsolute(file).Replace('\\', System.IO.Path.DirectorySeparatorChar);
      return System.IO.File.Exists(path) ? System.IO.File.ReadAllLines(path).Where(line => line.Trim().Length > 0 && !line.StartsWith(";")).ToList() : new System.Collections.Generic.List<string>();
    }
    public int GetUserCatalogCount(int p0, int p1) { return StandInState.Get<int>(this, "UserCatalogCount", p0, p1); }
    public int GetUserCatalogThumbType(int nCounter, int p1) { return StandInState.Get<int>(this, "UserCatalogThumbType", nCounter, p1); }
    /// <summary>
    /// The value a number widget of the action shows: for the zoom actions (the status bar's zoom
    /// slider) the active view's zoom; for the size box the selected object's size, as its list's
    /// items hold sizes (FontSizeComboUpdater: PtToLogical at 914400), none (false) when it keeps none.
    /// </summary>
    public System.Collections.Generic.KeyValuePair<bool, float> GetValue(int actionId)
    {
      if (actionId == HslActionManager.ActionFontSize && Frame != null)
      {
        TalretecParameterSet font = Frame.GetTextFont();
        return new System.Collections.Generic.KeyValuePair<bool, float>(font.ItemExist(HslActionManager.FontSizeItem), Talretec.Office.Util.UnitConverter.PtToLogical(font.GetFloat(HslActionManager.FontSizeItem), 914400));
      }
      return (actionId == HslActionManager.ActionZoom || actionId == HslActionManager.ActionStatusBarZoom) && Frame != null ? new System.Collections.Generic.KeyValuePair<bool, float>(true, GetZoom()) : StandInState.Get<System.Collections.Generic.KeyValuePair<bool, float>>(this, "Value", actionId);
    }
    /// <summary>The active view's zoom in percent (the status bar's zoom button shows it).</summary>
    public int GetZoom() { return Frame != null ? Frame.GetViewZoom(Frame.GetActiveViewStyle()) : 100; }
    public bool Is3DChart() { return StandInState.Get<bool>(this, "Is3DChart"); }
    public bool? Is3DChartPenEnable() { return StandInState.Get<bool?>(this, "Is3DChartPenEnable"); }
    public bool IsAutoCorrect() { return StandInState.Get<bool>(this, "AutoCorrect"); }
    public bool IsBackgroundRemovalNeedToResizeImage() { return StandInState.Get<bool>(this, "BackgroundRemovalNeedToResizeImage"); }
    /// <summary>Whether the action's check shows checked: for hide slide, whether the working slide is hidden; for a chart element, whether the selected chart shows it; for a style or alignment, whether the selected object keeps it.</summary>
    public bool IsCheckedAction(int actionId)
    {
      if (actionId == HslActionManager.ActionHideSlide && Frame != null)
        return Frame.IsSlideHide(Frame.GetSlidePageIndex());
      if (HslFrameProxy.IsChartElementAction(actionId) && Frame != null)
        return Frame.IsChartElementChecked(actionId);
      bool? isTextChecked = Frame != null ? HslActionManager.IsTextChecked(Frame, actionId) : null;
      return isTextChecked ?? StandInState.Get<bool>(this, "CheckedAction", actionId);
    }
    public bool IsCheckedSegmentEdtPoint(int actionId) { return StandInState.Get<bool>(this, "CheckedSegmentEdtPoint", actionId); }
    /// <summary>Whether the selected text box's vertical alignment is anchored at the centre (TextAlignVertBaseActor's flag, kept with it).</summary>
    public bool IsCheckedTextVAlignAnchorCenter() { return Frame != null && Frame.GetText(HslFrameProxy.VertAlignItem).GetInt(HslActionManager.AnchorCenterItem) != 0; }
    public bool IsEmptyShape3DSet() { return StandInState.Get<bool>(this, "EmptyShape3DSet"); }
    public bool IsEnableFillOverlay() { return StandInState.Get<bool>(this, "EnableFillOverlay"); }
    /// <summary>The equation editor (009, MathEditorApp, and the equation engine's galleries) is part of the program: enabled for a document.</summary>
    public bool IsEnableMathEditor() { return Frame != null && Frame.IsAttached; }
    public bool IsEnableOutlineEditor(int actionId) { return StandInState.Get<bool>(this, "EnableOutlineEditor", actionId); }
    public bool IsEnableSp3D() { return StandInState.Get<bool>(this, "EnableSp3D"); }
    /// <summary>Whether the active view's zoom is the fit to its window (View > Fit).</summary>
    public bool IsFitZoom() { return Frame != null && Frame.IsFitZoom(Frame.GetActiveViewStyle()); }
    public bool IsMediaAutoPlay() { return StandInState.Get<bool>(this, "MediaAutoPlay"); }
    public bool IsObjectSelected(int p0) { return StandInState.Get<bool>(this, "ObjectSelected", p0); }
    public bool IsPlayMedia() { return StandInState.Get<bool>(this, "PlayMedia"); }
    public bool IsPreviewRunning() { return StandInState.Get<bool>(this, "PreviewRunning"); }
    public bool IsReloadColorScheme() { return StandInState.Get<bool>(this, "ReloadColorScheme"); }
    public bool IsReloadUserCatalog(int p0) { return StandInState.Get<bool>(this, "ReloadUserCatalog", p0); }
    public bool IsSelectedPictures() { return StandInState.Get<bool>(this, "SelectedPictures"); }
    public bool IsSepia(TalretecParameterSet imageSet) { return StandInState.Get<bool>(this, "Sepia", imageSet); }
    public bool IsShowAutoTransition() { return StandInState.Get<bool>(this, "ShowAutoTransition"); }
    public bool IsShowMediaCtrls() { return StandInState.Get<bool>(this, "ShowMediaCtrls"); }
    public bool IsSlideTranslate() { return StandInState.Get<bool>(this, "SlideTranslate"); }
    public bool IsSupportedBevel() { return StandInState.Get<bool>(this, "SupportedBevel"); }
    /// <summary>Whether the selected object is a table (Insert > Table's).</summary>
    public bool IsTable() { return Frame != null && Frame.GetObjectTypeAtFirst() == HslActionManager.ObjectTable; }
    public bool IsTextParaRTL() { return StandInState.Get<bool>(this, "TextParaRTL"); }
    public bool IsViewSoftKeyboard() { return StandInState.Get<bool>(this, "ViewSoftKeyboard"); }
    public bool IsVtChart() { return StandInState.Get<bool>(this, "VtChart"); }
    /// <summary>Whether the document's font scheme (or colour scheme) changed since last asked, so its gallery is filled again.</summary>
    public bool LoadFontSchemes() { return Frame != null && Frame.ReloadFontScheme(); }
    public void LoadFormatSchemes() { }
    public bool ReloadColorScheme() { return Frame != null && Frame.ReloadColorScheme(); }
    /// <summary>Whether the theme lists are to be filled again (the document's theme changed); no user theme is ever removed.</summary>
    public bool ReloadTheme(ref bool isUserRemoved) { isUserRemoved = false; return Frame != null && Frame.ReloadTheme(); }
    public void ReloadUserCatalogComplete(int p0) { }
    public void SetLasterSlideMasterLayoutObject(int realActionID) { StandInState.Set(this, "LasterSlideMasterLayoutObject", realActionID); }
    public void SetRecentBrush(TalretecParameterSet glassSet) { StandInState.Set(this, "RecentBrush", glassSet); }
    /// <summary>Records the selection's current brush (isPen: its line) at the head of the recent brushes.</summary>
    public void SetRecentBrush(bool isPen) { StandInState.Set(this, "RecentBrush", isPen, GetBrushSet(isPen)); }
    /// <summary>The recent ink brush at index (isPen: a line brush).</summary>
    public TalretecParameterSet GetRecentInkBrush(int index, bool isPen) { return StandInState.Get<TalretecParameterSet>(this, "RecentInkBrush", index, isPen); }
    public void SetRecentBrush(TalretecParameterSet picSet, bool p1) { StandInState.Set(this, "RecentBrush", picSet, p1); }
    public int ToBorderIndex(int index) { return default(int); }
    public int ToBorderStyle(int borderAttr) { return default(int); }
    public void UserCatalogClear(int p0) { }
    /// <summary>Records whether the catalog group at index is expanded in the catalog panel whose id is given.</summary>
    public void SetUserCatalogOpenStatus(int index, bool isOpen, int panelId) { StandInState.Set(this, "UserCatalogOpenStatus", panelId, index, isOpen ? 1 : 0); }
    /// <summary>
    /// Layout types (the numbers HslLayoutManager reports) under the helper's names: integer
    /// constants, since callers compare them with the active layout type.
    /// </summary>
    public static class LayoutType
    {
      public const int EXCELL_EDIT = 1;   // normal view with the outline icon
      public const int SLIDE_SORTER = 2;
      public const int SLIDE_NOTES = 3;
      public const int SLIDE_SHOW = 4;    // slide master
      public const int SLIDE_PREVIEW = 7; // print preview
      public const int SLIDE_EDIT = 8;    // normal view
    }
  }
}
