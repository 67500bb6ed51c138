// Stand-in for the engine's action manager (HslAppModule.HslActionManager): creates and runs the
// engine actions the program's commands name. Slide actions (insert, insert of a layout, change
// layout, duplicate, hide, remove, move, move between slides, change the working slide, transition, animation effect, add and
// rename section) edit the frame's in-memory document (an effect gallery's change action gives
// the selection's effect its preset, or adds it to a selected object without one, an effect
// options list's entry gives the selection's effects that direction, and a "more effects"
// dialog's apply adds or changes the selected object's effect as the gallery does); the font
// changer's replace gives the document's text the new font; the zoom dialog's zoom goes to the
// active view; Insert > Date and time puts the date into the selected text box; a table auto-fill
// list picked is kept as the frame's auto fill; the theme
// actions give the document the theme of the theme list item's set (the theme colour and font
// scheme items and the chart elements, HslActionManager.Format.cs); insert text box, shape and
// picture add the object to the working slide and select it (the text box actions leave their
// kind as the shape to add, which a shape insert or its cancel clears); new, open, save and save
// as make, open and write documents (save's defaults give the document's own path); the view
// actions have the frame lay out the normal and master views; the show actions open and close the
// frame's show windows (their steps, close, exit, print, preview and the zoom steps and fits:
// HslActionManager.CloseShowPrintZoom.cs); every other action keeps the last parameter set it ran with (one run without
// a set keeps the one before) and hands it back as its defaults (TalretecParameterSetModule.TalretecAction
// without handlers), over the dialog defaults of HslActionDefaults.cs, a preset list's pick also kept
// on the selected object (HslActionManager.Presets.cs); Save PDF settings run without
// a set has the program open its dialog.
using System;
using System.Collections.Generic;
using TalretecParameterSetModule;

namespace HslAppModule
{
  public partial class HslActionManager
  {
    // Action numbers of the slide commands (the program's command table, HslCommandManager).
    public const int ActionInsertSlide = 34146;
    /// <summary>The layout galleries' picks (InsertSlideListActor, LayoutListActor: the master at HslFrameProxy.PresetGroupItem, its layout at PresetIndexItem): a new slide of that layout after the working slide, or the working slide takes the layout.</summary>
    public const int ActionInsertSlideLayout = 34145;
    public const int ActionChangeLayout = 34173;
    public const int ActionDuplicateSlide = 34149;
    public const int ActionHideSlide = 34304;
    public const int ActionRemoveSlide = 34158;
    /// <summary>Moves the working slide to the gap given at item MoveSlotItem (the thumbnails' drop).</summary>
    public const int ActionMoveSlide = 34170;
    public const int MoveSlotItem = 16384;
    public const int ActionNew = 53760;
    /// <summary>Opens the files of the array at item OpenListItem (the open dialog's) or Const.D.RecentFileName (the recent-file dialog's), read-only when the item beside it (OpenReadOnlyItem, Const.D.RecentFileOpenReadOnly) is not 0.</summary>
    public const int ActionOpen = 53761;
    public const int OpenListItem = 23;
    public const int OpenReadOnlyItem = 24;
    /// <summary>Saves (as) to the path at item SavePathItem.</summary>
    public const int ActionSave = 53766;
    public const int ActionSaveAs = 53767;
    public const int SavePathItem = 0;
    /// <summary>0 at item SaveDialogItem saves to the path at SavePathItem without the file dialog.</summary>
    public const int SaveDialogItem = 3;
    public const int ActionRunShow = 53443;
    public const int ActionCurrentShow = 53445;
    public const int ActionRehearsal = 53446;
    public const int ActionPresenterShow = 34312;
    public const int ActionQuitShow = 34501;
    public const int ActionPrevPage = 53680;
    public const int ActionNextPage = 53681;
    public const int ActionGotoFirstPage = 53702;
    public const int ActionGotoLastPage = 53703;
    /// <summary>Makes the slide at item WorkingPageIndexItem of the set the working slide.</summary>
    public const int ActionChangeWorkingPage = 53704;
    public const int WorkingPageIndexItem = 0;
    /// <summary>Gives the working slide the transition whose number is at item TransitionValueItem (the transition galleries, TransitionListActor).</summary>
    public const int ActionTransition = 34309;
    public const int TransitionValueItem = 1;
    /// <summary>Adds the effect whose id is at item EffectIdItem to the working slide (the add-effect lists, AnimationListActor).</summary>
    public const int ActionAddEntranceEffect = 36256;
    public const int ActionAddEmphasisEffect = 36257;
    public const int ActionAddExitEffect = 36258;
    public const int ActionAddPathEffect = 36259;
    public const int EffectIdItem = 16384;
    /// <summary>The effect gallery's change actions (AnimationListActor; the option lists send 36264): the selection's effects take the preset of the effect at EffectIdItem, keeping trigger, timing, order and id; a selected object without an effect gets it added.</summary>
    public const int ActionChangeEntranceEffect = 36261;
    public const int ActionChangeEmphasisEffect = 36262;
    public const int ActionChangeExitEffect = 36263;
    public const int ActionChangePathEffect = 36264;
    /// <summary>The effect options lists' entries (the direction list's actor runs the first plus the entry's index): the selection's effects keep that direction.</summary>
    public const int ActionOptionSetBegin = 36272;
    public const int ActionOptionSetEnd = 36282;
    /// <summary>
    /// The "more effects" dialogs' apply and preview (AnimationEtcBaseDlgActor's set): on apply
    /// (MoreEffectApplyItem not 0) with the selection's shapes at MoreEffectShapesItem, the effect
    /// at MoreEffectIndexItem across the groups of the kind at MoreEffectKindItem
    /// (HslActionUtil.GetEtcEffectId) is given to the selection's effects in place of their preset
    /// (MoreEffectChangeItem not 0) or added to the selected object, as the gallery's change and add
    /// actions do; a preview shows nothing and changes nothing.
    /// </summary>
    public const int ActionMoreEffect = 34332;
    public const int MoreEffectKindItem = 28675;
    public const int MoreEffectIndexItem = 28677;
    public const int MoreEffectChangeItem = 28679;
    public const int MoreEffectShapesItem = 28680;
    public const int MoreEffectApplyItem = 28681;
    /// <summary>Replaces the font at item ReplaceFontItem with the one at ReplaceFontNewItem in the document (the font changer's Replace).</summary>
    public const int ActionReplaceFont = 33863;
    public const int ReplaceFontItem = 16384;
    public const int ReplaceFontNewItem = 16385;
    /// <summary>View > Zoom and the status bar's zoom (set 12318): the active view's zoom in percent at ZoomItem, which their defaults give and running them sets (10 to 400).</summary>
    public const int ActionZoom = 53324;
    public const int ActionStatusBarZoom = 53335;
    public const int ZoomItem = 28674;
    /// <summary>
    /// Insert > Date and time (set 641): today's date and time in the format at DateTimeFormatItem
    /// (its index among the language's date strings, HslDateTimeManager.GetDateTimeStrings), updated
    /// automatically when DateTimeAutoUpdateItem is not 0, in the calendar at DateTimeCalendarItem and
    /// the language (locale id) at DateTimeLanguageItem, goes into the selected text box.
    /// </summary>
    public const int ActionInsertDateTime = 34164;
    public const int DateTimeFormatItem = 16384;
    public const int DateTimeAutoUpdateItem = 16385;
    public const int DateTimeCalendarItem = 16386;
    public const int DateTimeLanguageItem = 16387;
    /// <summary>
    /// Table auto fill (set 12343): the fill list at AutoFillItemItem of the group at AutoFillGroupItem
    /// (0 the shared AutoFill.dat's lists, 1 the user's, HslUIHelper.ReadAutoFillLists) becomes the
    /// frame's table auto fill, kept as the action's defaults, also at the items the auto-fill dialog
    /// picks it by (AutoFillDlgGroupItem, AutoFillDlgItemItem); run without a pick it applies the kept one.
    /// </summary>
    public const int ActionTableAutoFill = 33210;
    public const int AutoFillGroupItem = 28672;
    public const int AutoFillItemItem = 28673;
    public const int AutoFillDlgGroupItem = 4;
    public const int AutoFillDlgItemItem = 5;
    public const int ActionAddSection = 34177;
    /// <summary>Renames the chosen section to the name at item SectionNameItem; its defaults hold the name and, at SectionNamesItem, every section's name.</summary>
    public const int ActionRenameSection = 34178;
    public const int SectionNameItem = 16384;
    public const int SectionNamesItem = 16385;
    public const int ActionSlideMaster = 53312;
    public const int ActionHandoutMaster = 53313;
    public const int ActionNoteMaster = 53314;
    public const int ActionNormalView = 53315;
    public const int ActionCloseMaster = 53318;
    /// <summary>Add a horizontal or vertical text box, a shape (the shape galleries' item set at InsertShapeItem) or a picture (the files picked at InsertPictureItem) to the working slide and select it.</summary>
    public const int ActionInsertTextBox = 45434;
    public const int ActionInsertVertTextBox = 45435;
    public const int ActionInsertShape = 33663;
    public const int InsertShapeItem = 28672;
    public const int ActionInsertPicture = 45548;
    public const int InsertPictureItem = 28672;
    /// <summary>Cancels the shape to add (InsertShapeListActor, on a pick of the shape the UI helper reports).</summary>
    public const int ActionCancelAddShape = 45520;
    /// <summary>The shape galleries' group of the text boxes (item 0 horizontal, 1 vertical), as the UI helper reports the shape to add.</summary>
    public const int TextBoxShapeGroup = 2;
    /// <summary>Give the document the theme of the theme list item's set (ThemeListActor: to the slide master of notes, to the slides of the master, to all slides, to the selected slides).</summary>
    public const int ActionApplyThemeSelectMaster = 33976;
    public const int ActionApplyThemeAgreePage = 33978;
    public const int ActionApplyThemeAllPage = 33979;
    public const int ActionApplyThemeSelectPage = 33980;
    /// <summary>The object types GetObjectTypeAtFirst reports for them (HslDef.HslObjectType: shape 1, text box 3; a picture 4, the type the format pane shows its picture page for).</summary>
    public const int ObjectShape = 1;
    public const int ObjectTextBox = 3;
    public const int ObjectPicture = 4;

    /// <summary>The preset class (entrance 0, exit 1, emphasis 2, motion path 3) of the effects each add-effect action adds (set before s_Instance, whose constructor reads them); 36024 and 36025 add the last two motion paths of the list.</summary>
    private static readonly Dictionary<int, uint> s_EffectClasses = new Dictionary<int, uint> { { ActionAddEntranceEffect, 0 }, { ActionAddEmphasisEffect, 2 }, { ActionAddExitEffect, 1 }, { ActionAddPathEffect, 3 }, { 36024, 3 }, { 36025, 3 } };
    /// <summary>The preset class of each change action's effect; 36088 and 36089 change to the last two motion paths.</summary>
    private static readonly Dictionary<int, uint> s_ChangeEffectClasses = new Dictionary<int, uint> { { ActionChangeEntranceEffect, 0 }, { ActionChangeEmphasisEffect, 2 }, { ActionChangeExitEffect, 1 }, { ActionChangePathEffect, 3 }, { 36088, 3 }, { 36089, 3 } };
    /// <summary>The preset class of the "more effects" dialogs' kinds (HslAnimationDef.AnimationType: entrance 1, emphasis 2, exit 3, motion path 4).</summary>
    private static readonly Dictionary<int, uint> s_MoreEffectClasses = new Dictionary<int, uint> { { 1, 0 }, { 2, 2 }, { 3, 1 }, { 4, 3 } };
    /// <summary>The layout (HslLayoutManager's numbers: 1 outline, the normal layout's, 2 slide sorter, 3 notes, 4 slide master, 5 handout master, 6 notes master, 8 normal) each view action shows; closing a master view goes back to the normal view.</summary>
    private static readonly Dictionary<int, int> s_ViewLayouts = new Dictionary<int, int> { { ActionViewOutline, 1 }, { ActionViewSorter, 2 }, { ActionViewNotes, 3 }, { ActionSlideMaster, 4 }, { ActionHandoutMaster, 5 }, { ActionNoteMaster, 6 }, { ActionNormalView, HslUIHelper.LayoutType.SLIDE_EDIT }, { ActionCloseMaster, HslUIHelper.LayoutType.SLIDE_EDIT } };
    private static readonly HslActionManager s_Instance = new HslActionManager();

    private readonly Dictionary<int, Func<HslFrameProxy, TalretecParameterSet, bool>> m_Handlers = new Dictionary<int, Func<HslFrameProxy, TalretecParameterSet, bool>>();
    /// <summary>The handled actions that fill their set with the document's values before a dialog opens on it.</summary>
    private readonly Dictionary<int, Func<HslFrameProxy, TalretecParameterSet, bool>> m_Defaults = new Dictionary<int, Func<HslFrameProxy, TalretecParameterSet, bool>>();
    /// <summary>The handled actions that take a parameter set.</summary>
    private static readonly HashSet<int> s_WithSet = new HashSet<int> { ActionChangeWorkingPage, ActionMoveSlide, ActionOpen, ActionSave, ActionSaveAs, ActionTransition, ActionAddEntranceEffect, ActionAddEmphasisEffect, ActionAddExitEffect, ActionAddPathEffect, 36024, 36025, ActionChangeEntranceEffect, ActionChangeEmphasisEffect, ActionChangeExitEffect, ActionChangePathEffect, 36088, 36089, ActionMoreEffect, ActionReplaceFont, ActionZoom, ActionStatusBarZoom, ActionInsertDateTime, ActionTableAutoFill, ActionRenameSection, ActionInsertShape, ActionInsertPicture, ActionApplyThemeSelectMaster, ActionApplyThemeAgreePage, ActionApplyThemeAllPage, ActionApplyThemeSelectPage, ActionPrint, ActionInsertMasterLayout, ActionInsertEquation, ActionEquationEditor, ActionSetFaceName, ActionSetFontSize, ActionInsertTable, ActionInsertTablePlaceholder, ActionInsertChart, ActionInsertChartPlaceholder, ActionTransitionOption, ActionInsertSlideLayout, ActionChangeLayout, ActionFontStyle, ActionHorzAlign, ActionVertAlign, ActionLineSpace, ActionFontDlg, ActionParaDlg };
    /// <summary>The handled actions that run without a document (from the launcher).</summary>
    private static readonly HashSet<int> s_WithoutDocument = new HashSet<int> { ActionNew, ActionOpen, ActionExit };

    private HslActionManager()
    {
      AddViewAndPaneHandlers();
      AddFormatAndChartHandlers();
      AddPresetHandlers();
      m_Handlers[ActionInsertSlide] = (frame, set) => frame.InsertPage(frame.GetSlidePageIndex() + 1) >= 0;
      m_Handlers[ActionInsertSlideLayout] = (frame, set) => frame.SetPageLayout(set, true);
      m_Handlers[ActionChangeLayout] = (frame, set) => frame.SetPageLayout(set, false);
      m_Handlers[ActionDuplicateSlide] = (frame, set) =>
      {
        int index = frame.GetSlidePageIndex();
        bool hidden = frame.IsSlideHide(index);
        int copy = frame.InsertPage(index + 1, index);
        return !hidden || frame.SetPageHidden(copy, true);
      };
      m_Handlers[ActionHideSlide] = (frame, set) =>
      {
        int index = frame.GetSlidePageIndex();
        return frame.SetPageHidden(index, !frame.IsSlideHide(index));
      };
      m_Handlers[ActionPrevPage] = (frame, set) => frame.SetWorkingPage(frame.GetSlidePageIndex() - 1);
      m_Handlers[ActionNextPage] = (frame, set) => frame.SetWorkingPage(frame.GetSlidePageIndex() + 1);
      m_Handlers[ActionGotoFirstPage] = (frame, set) => frame.SetWorkingPage(0);
      m_Handlers[ActionGotoLastPage] = (frame, set) => frame.SetWorkingPage(frame.GetSlidePageCount() - 1);
      m_Handlers[ActionChangeWorkingPage] = (frame, set) => set != null && set.ItemExist(WorkingPageIndexItem) && frame.SetWorkingPage(set.GetUInt(WorkingPageIndexItem));
      m_Handlers[ActionRemoveSlide] = (frame, set) => frame.RemovePage(frame.GetSlidePageIndex());
      m_Handlers[ActionMoveSlide] = (frame, set) => set != null && set.ItemExist(MoveSlotItem) && frame.MovePage(frame.GetSlidePageIndex(), set.GetUInt(MoveSlotItem));
      m_Handlers[ActionNew] = (frame, set) => HslAppProxy.GetInstance().NewDocument();
      m_Handlers[ActionOpen] = (frame, set) =>
      {
        int list = set != null && set.ItemExist(Const.D.RecentFileName) ? Const.D.RecentFileName : OpenListItem, readOnly = list == OpenListItem ? OpenReadOnlyItem : Const.D.RecentFileOpenReadOnly;
        return set != null && HslAppProxy.GetInstance().OpenDocuments(set.GetItemArray(list), set.ItemExist(readOnly) && set.GetUInt(readOnly) != 0);
      };
      m_Handlers[ActionSave] = (frame, set) => set != null && frame.SaveDocument(set.GetString(SavePathItem), false, false) == 0;
      m_Handlers[ActionSaveAs] = (frame, set) => set != null && frame.SaveDocument(set.GetString(SavePathItem), true, false) == 0;
      m_Defaults[ActionSave] = (frame, set) =>
      {
        if (frame.IsValidSaveFile() && !string.IsNullOrEmpty(frame.GetDocumentPath()))
        {
          set.SetString(SavePathItem, frame.GetDocumentPath());
          set.SetUInt(SaveDialogItem, (int)TalretecTypeEnum.UInt, 0);
        }
        return true;
      };
      m_Handlers[ActionRunShow] = (frame, set) => frame.StartShow(HslFrameProxy.ShowSlides);
      m_Handlers[ActionCurrentShow] = (frame, set) => frame.StartShow(HslFrameProxy.ShowSlides, frame.GetSlidePageIndex());
      m_Handlers[ActionPresenterShow] = (frame, set) => frame.StartShow(HslFrameProxy.ShowPresenter);
      m_Handlers[ActionRehearsal] = (frame, set) => frame.StartShow(HslFrameProxy.ShowRehearsal);
      m_Handlers[ActionQuitShow] = (frame, set) => frame.QuitShow();
      m_Handlers[ActionTransition] = (frame, set) => set != null && set.ItemExist(TransitionValueItem) && frame.SetTransition(set.GetUInt(TransitionValueItem));
      foreach (KeyValuePair<int, uint> effect in s_EffectClasses)
      {
        uint presetClass = effect.Value;
        m_Handlers[effect.Key] = (frame, set) => set != null && set.ItemExist(EffectIdItem) && frame.AddEffect(presetClass, (uint)set.GetUInt(EffectIdItem));
      }
      foreach (KeyValuePair<int, uint> effect in s_ChangeEffectClasses)
      {
        uint presetClass = effect.Value;
        m_Handlers[effect.Key] = (frame, set) => set != null && set.ItemExist(EffectIdItem) && frame.ChangeEffect(presetClass, (uint)set.GetUInt(EffectIdItem));
      }
      for (int action = ActionOptionSetBegin; action <= ActionOptionSetEnd; action++)
      {
        int index = action - ActionOptionSetBegin;
        m_Handlers[action] = (frame, set) => frame.SetEffectDirection(index);
      }
      m_Handlers[ActionMoreEffect] = (frame, set) =>
      {
        if (set == null || set.GetUInt(MoreEffectApplyItem) == 0)
          return set != null;
        TalretecParameterArray shapes = set.GetItemArray(MoreEffectShapesItem);
        uint effectId, presetClass;
        if (shapes == null || shapes.GetCount() == 0 || !s_MoreEffectClasses.TryGetValue(set.GetUInt(MoreEffectKindItem), out presetClass) || !HslActionUtil.GetEtcEffectId(set.GetUInt(MoreEffectKindItem), set.GetInt(MoreEffectIndexItem), out effectId))
          return false;
        return set.GetUInt(MoreEffectChangeItem) != 0 ? frame.ChangeEffect(presetClass, effectId) : frame.AddEffect(presetClass, effectId);
      };
      m_Handlers[ActionReplaceFont] = (frame, set) => set != null && frame.ReplaceFont(set.GetString(ReplaceFontItem), set.GetString(ReplaceFontNewItem));
      foreach (int zoomAction in new[] { ActionZoom, ActionStatusBarZoom })
      {
        m_Handlers[zoomAction] = (frame, set) => set != null && set.ItemExist(ZoomItem) && frame.SetViewZoom(frame.GetActiveViewStyle(), set.GetUInt(ZoomItem)) && UpdateFramework();
        m_Defaults[zoomAction] = (frame, set) => { set.SetUInt(ZoomItem, (int)TalretecTypeEnum.UInt, frame.GetViewZoom(frame.GetActiveViewStyle())); return true; };
      }
      m_Handlers[ActionInsertDateTime] = (frame, set) =>
      {
        if (set == null)
          return false;
        string culture = HslDateTimeManager.GetCultureName(set.GetUInt(DateTimeLanguageItem));
        System.Collections.Generic.List<string> texts = new HslDateTimeManager().GetDateTimeStrings(culture, set.GetUInt(DateTimeCalendarItem));
        int format = set.GetUInt(DateTimeFormatItem);
        return format >= 0 && format < texts.Count && frame.InsertText(texts[format], set.GetUInt(DateTimeAutoUpdateItem) != 0 ? "datetime" : null, culture);
      };
      // A new presentation's: the first format, not updated automatically, the language's first calendar, the program's language.
      m_Defaults[ActionInsertDateTime] = (frame, set) =>
      {
        TalretecParameterSet filled = Items(DateTimeFormatItem, 0, DateTimeAutoUpdateItem, 0, DateTimeCalendarItem, 0, DateTimeLanguageItem, HslDateTimeManager.GetLocale(ProgramCulture()));
        filled.Merge(set);
        filled.Clone(set);
        return true;
      };
      m_Handlers[ActionTableAutoFill] = (frame, set) =>
      {
        TalretecParameterSet pick = new TalretecParameterSet(0);
        int group = set != null ? set.GetUInt(AutoFillGroupItem) : -1, item = set != null ? set.GetUInt(AutoFillItemItem) : -1;
        if (set == null || !set.ItemExist(AutoFillGroupItem) || !set.ItemExist(AutoFillItemItem) || item < 0 || item >= HslUIHelper.ReadAutoFillLists(group == 1 ? HslUIHelper.UserAutoFillFile : HslUIHelper.SharedAutoFillFile).Count)
          return false;
        foreach (int id in new[] { AutoFillGroupItem, AutoFillDlgGroupItem })
          pick.SetUInt(id, (int)TalretecTypeEnum.UInt, group);
        foreach (int id in new[] { AutoFillItemItem, AutoFillDlgItemItem })
          pick.SetUInt(id, (int)TalretecTypeEnum.UInt, item);
        StandInState.Set(frame, "TableAutoFill", pick);
        return true;
      };
      m_Defaults[ActionTableAutoFill] = (frame, set) =>
      {
        TalretecParameterSet pick = StandInState.Get<TalretecParameterSet>(frame, "TableAutoFill");
        if (pick != null)
          set.Merge(pick);
        return true;
      };
      m_Handlers[ActionAddSection] = (frame, set) => frame.AddSection();
      m_Handlers[ActionRenameSection] = (frame, set) => set != null && frame.RenameSection(set.GetString(SectionNameItem));
      m_Defaults[ActionRenameSection] = (frame, set) => frame.GetSectionNames(set, SectionNameItem, SectionNamesItem);
      // The frame shows each object's tabs (GetObjectTabs: the Shape tab for a text box or shape, the Picture tab for a picture);
      // a text box's kind is set first, since the tab's tool box, text box button among them, is updated as it is shown.
      m_Handlers[ActionInsertTextBox] = (frame, set) => frame.GetUIHelper().SetCurrentAddShapeUIIndex(TextBoxShapeGroup, 0) && frame.AddObject(ObjectTextBox);
      m_Handlers[ActionInsertVertTextBox] = (frame, set) => frame.GetUIHelper().SetCurrentAddShapeUIIndex(TextBoxShapeGroup, 1) && frame.AddObject(ObjectTextBox);
      m_Handlers[ActionInsertShape] = (frame, set) => set != null && set.ItemExist(InsertShapeItem) && frame.GetUIHelper().SetCurrentAddShapeUIIndex(-1, -1) && frame.AddObject(ObjectShape);
      m_Handlers[ActionCancelAddShape] = (frame, set) => frame.GetUIHelper().SetCurrentAddShapeUIIndex(-1, -1);
      m_Handlers[ActionInsertPicture] = (frame, set) => set != null && set.ItemExist(InsertPictureItem) && frame.AddObject(ObjectPicture);
      AddInsertHandlers();
      foreach (int themeAction in new[] { ActionApplyThemeSelectMaster, ActionApplyThemeAgreePage, ActionApplyThemeAllPage, ActionApplyThemeSelectPage })
        m_Handlers[themeAction] = (frame, set) => frame.ApplyTheme(set);
      foreach (KeyValuePair<int, int> view in s_ViewLayouts)
      {
        int layoutType = view.Value;
        m_Handlers[view.Key] = (frame, set) => frame.ShowLayout(layoutType);
      }
      AddCloseShowPrintAndZoomHandlers();
    }

    public static HslActionManager GetInstance() { return s_Instance; }

    /// <summary>
    /// A new action: the handled actions run on the marker's frame (and fail without a document,
    /// but new and open); any other action keeps the last set it ran with (a run without a set
    /// changes nothing; the document information's, per document) and hands it back over its dialog defaults (HslActionDefaults.cs), a preset
    /// list's pick kept on the selected object too (KeepPresetPick).
    /// </summary>
    public TalretecAction CreateAction(HslMarker marker, int actionID)
    {
      HslFrameProxy frame = marker != null ? marker.Frame : null;
      Func<HslFrameProxy, TalretecParameterSet, bool> handler;
      if (m_Handlers.TryGetValue(actionID, out handler))
      {
        bool isWithoutDocument = s_WithoutDocument.Contains(actionID);
        Func<HslFrameProxy, TalretecParameterSet, bool> defaults;
        Func<TalretecParameterSet, bool> getDefault = set => set != null;
        if (m_Defaults.TryGetValue(actionID, out defaults))
          getDefault = set => set != null && frame != null && frame.IsAttached && defaults(frame, set);
        return new TalretecAction(actionID, 0, set => (isWithoutDocument || frame != null && frame.IsAttached) && handler(frame, set), getDefault);
      }
      TalretecAction kept = new TalretecAction(actionID, 0, actionID == ActionDocInfo && frame != null ? frame.Document : null);
      return new TalretecAction(actionID, 0, set => set == null || kept.Execute(set) && KeepPresetPick(frame, actionID, set), set => set != null && GetDialogDefault(frame, actionID, set) && kept.GetDefault(set) && FillStatistics(frame, actionID, set));
    }

    /// <summary>The dialog actions the engine opens the dialog of when they run without a set (the Save As dialog's PDF settings button), with the program's command that opens it.</summary>
    private static readonly Dictionary<int, string> s_DialogCommands = new Dictionary<int, string> { { 53780, "SavePDFSettingDlg" } };

    /// <summary>
    /// Runs the action without a set: 0 on success, -1 when it failed. A dialog action of
    /// s_DialogCommands has the program run its command, whose dialog opens on the set the action
    /// keeps.
    /// </summary>
    public int DoAction(HslMarker oMarker, int actionId)
    {
      string command;
      Talretec.Controls.Framework framework = HslAppProxy.GetInstance().Framework as Talretec.Controls.Framework;
      if (s_DialogCommands.TryGetValue(actionId, out command) && framework != null && framework.Engine != null && framework.Engine.ActorManager != null)
        return framework.Engine.ActorManager.Run(command) ? 0 : -1;
      return ExecuteAction(oMarker, actionId) ? 0 : -1;
    }

    public bool ExecuteAction(HslMarker marker, int actionID)
    {
      using (TalretecAction action = CreateAction(marker, actionID))
      {
        return action.Execute(null);
      }
    }

    /// <summary>Whether the action takes a parameter set: of the handled actions only those in s_WithSet do.</summary>
    public bool HasParam(int actionId)
    {
      return !m_Handlers.ContainsKey(actionId) || s_WithSet.Contains(actionId);
    }

    /// <summary>
    /// An action is enabled on a frame with a document (new and open also without one); moving
    /// between slides also needs a slide to move to.
    /// </summary>
    public bool IsEnabledAction(HslMarker marker, int actionId)
    {
      HslFrameProxy frame = marker != null ? marker.Frame : null;
      if (frame == null || !frame.IsAttached)
        return s_WithoutDocument.Contains(actionId);
      int index = frame.GetSlidePageIndex();
      int count = frame.GetSlidePageCount();
      switch (actionId)
      {
        case ActionPrevPage:
        case ActionGotoFirstPage:
          return index > 0;
        case ActionNextPage:
        case ActionGotoLastPage:
          return index < count - 1;
        case ActionRemoveSlide:
          return count > 1;
        case ActionRenameSection:
          return frame.GetSectionCount() > 0;
        case ActionInsertDateTime:
          return frame.GetObjectTypeAtFirst() == ObjectTextBox;
      }
      return true;
    }

    public bool IsPreEnabledAction(HslMarker marker, int actionID) { return IsEnabledAction(marker, actionID); }
  }
}
