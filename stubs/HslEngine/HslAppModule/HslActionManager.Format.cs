// Stand-in for the engine's action manager (HslAppModule.HslActionManager), its Format and chart design actions: a theme
// colour or font scheme item (its gallery group and index) gives the document that scheme; a chart design add-element command
// gives the selected chart that element; the Home tab's font and size boxes give the selected object their face or size, its
// style checks turn a style on and off on it, its alignment buttons and line spacing box give it theirs, and the Font and
// Para dialogs open on what it keeps and give it what they set (HslFrameProxy.KeepText).
using System.Collections.Generic;
using System.Linq;
using TalretecParameterSetModule;

namespace HslAppModule
{
  public partial class HslActionManager
  {
    /// <summary>The font box's face (FontNameComboActor, the set HslUIHelper.GetTextFontFaceNameSet makes, the face at FaceNameItem) and the size box's size (FontSizeComboActor, points at FontSizeItem) the selected object keeps; the size box reads it by ActionFontSize.</summary>
    public const int ActionSetFaceName = 33867;
    public const int ActionSetFontSize = 33868;
    public const int ActionFontSize = 33809;
    public const int FaceNameItem = 16402;
    public const int FontSizeItem = 16395;
    /// <summary>
    /// The style checks' action (FontStyleBaseActor: the style's own action at FontStyleItem) and each style's item in the
    /// char shape with the value it keeps there when on (0 off), as the Font dialog's converter reads them: bold, italic,
    /// underline (its first style), text shadow, strikeout (single), emboss; the style's check reads it by the style's action.
    /// Another style's action (kumimoji, which the dialogs do not read) runs and keeps nothing.
    /// </summary>
    public const int ActionFontStyle = 33904;
    public const int FontStyleItem = 16401;
    internal static readonly Dictionary<int, KeyValuePair<int, int>> FontStyles = new Dictionary<int, KeyValuePair<int, int>>
    {
      { 33814, new KeyValuePair<int, int>(16385, 1) }, { 33815, new KeyValuePair<int, int>(16386, 1) }, { 33816, new KeyValuePair<int, int>(16388, 2) },
      { 33817, new KeyValuePair<int, int>(16394, 1) }, { 33818, new KeyValuePair<int, int>(16389, 1) }, { 33819, new KeyValuePair<int, int>(16392, 1) },
    };
    /// <summary>
    /// The alignment buttons' actions, the alignment at AlignItem (TextAlignHorzBaseActor: HslDef.TextHAlignment, kept in the
    /// para shape; TextAlignVertBaseActor, set 629: HslDef.TextVAlignment and the anchor centre flag at AnchorCenterItem,
    /// kept as the text box's vertical alignment), and the action each button's check reads with the alignment it shows
    /// (TextAlignHorzBaseUpdater's, ParaTop's and ParaMiddle's, UserActionID's for the centred buttons, which ParaBottomUpdater reads too; the centred ones check the anchor centre flag as well).
    /// </summary>
    public const int ActionHorzAlign = 33864;
    public const int ActionVertAlign = 33865;
    public const int AlignItem = 16385;
    public const int AnchorCenterItem = 16400;
    internal static readonly Dictionary<int, int> HorzAlignChecks = new Dictionary<int, int> { { 33798, 0 }, { 33799, 1 }, { 33800, 2 }, { 33801, 3 }, { 33802, 4 } };
    internal static readonly Dictionary<int, int> VertAlignChecks = new Dictionary<int, int> { { 33803, 0 }, { 61441, 1 }, { 33804, 2 }, { 61444, 0 }, { 61443, 2 } };
    /// <summary>The line spacing box's action (LineSpaceComboActor: the spacing set at LineSpaceSetItem, its mode at LineSpaceModeItem, 0 for a multiple of the line, and at LineSpaceValueItem the multiple times 100 over HslDef.HTEXTEDIT_MINLINEGAP, LineGapMin), kept as the para shape's line spacing.</summary>
    public const int ActionLineSpace = 33806;
    public const int LineSpaceSetItem = 16389;
    public const int LineSpaceModeItem = 16384;
    public const int LineSpaceValueItem = 16385;
    internal const float LineGapMin = 0f;
    /// <summary>The Font and Para dialogs (set 638, FontParaBaseActor): their engine set is what the selected object keeps.</summary>
    public const int ActionFontDlg = 33857;
    public const int ActionParaDlg = 33858;

    /// <summary>Registers the handlers of the Format and chart design actions: a scheme item runs with its item's set, which the item's list actor hands it; an element command runs without one.</summary>
    private void AddFormatAndChartHandlers()
    {
      m_Handlers[ActionSetFaceName] = (frame, set) => frame.KeepTextFont(set, FaceNameItem);
      m_Handlers[ActionSetFontSize] = (frame, set) => frame.KeepTextFont(set, FontSizeItem);
      m_Handlers[ActionFontStyle] = (frame, set) =>
      {
        KeyValuePair<int, int> style;
        if (set == null || !FontStyles.TryGetValue(set.GetInt(FontStyleItem), out style))
          return set != null;
        return frame.KeepText(Items(HslFrameProxy.CharShapeItem, Items(style.Key, frame.GetTextFont().GetInt(style.Key) != 0 ? 0 : style.Value)));
      };
      m_Handlers[ActionHorzAlign] = (frame, set) => set != null && set.ItemExist(AlignItem) && HorzAlignChecks.ContainsValue(set.GetInt(AlignItem))
        && frame.KeepText(Items(HslFrameProxy.ParaShapeItem, Items(AlignItem, set.GetInt(AlignItem))));
      m_Handlers[ActionVertAlign] = (frame, set) => set != null && set.ItemExist(AlignItem) && VertAlignChecks.ContainsValue(set.GetInt(AlignItem))
        && frame.KeepText(Items(HslFrameProxy.VertAlignItem, set));
      m_Handlers[ActionLineSpace] = (frame, set) => set != null && set.GetItemSet(LineSpaceSetItem) != null
        && frame.KeepText(Items(HslFrameProxy.ParaShapeItem, Items(HslFrameProxy.LineSetItem, Items(HslFrameProxy.LineSpaceItem, set.GetItemSet(LineSpaceSetItem)))));
      foreach (int dialog in new[] { ActionFontDlg, ActionParaDlg })
      {
        m_Handlers[dialog] = (frame, set) => frame.KeepText(set);
        m_Defaults[dialog] = (frame, set) => { set.Merge(frame.GetText()); return true; };
      }
      foreach (int action in HslFrameProxy.ActionsApplyColorScheme)
        m_Handlers[action] = (frame, set) => frame.ApplyColorScheme(set);
      foreach (int action in HslFrameProxy.ActionsApplyFontScheme)
        m_Handlers[action] = (frame, set) => frame.ApplyFontScheme(set);
      foreach (int action in HslFrameProxy.ChartElementToggles.Concat(HslFrameProxy.ChartElementChoices.SelectMany(choice => choice)))
        m_Handlers[action] = (frame, set) => frame.RunChartElement(action);
    }

    /// <summary>Whether the check of a style or alignment button (null for another action) shows on for the selected object: its style on, its alignment the one kept.</summary>
    internal static bool? IsTextChecked(HslFrameProxy frame, int action)
    {
      KeyValuePair<int, int> style;
      if (FontStyles.TryGetValue(action, out style))
        return frame.GetTextFont().GetInt(style.Key) != 0;
      int align;
      bool isHorz = HorzAlignChecks.TryGetValue(action, out align);
      if (!isHorz && !VertAlignChecks.TryGetValue(action, out align))
        return null;
      TalretecParameterSet kept = frame.GetText(isHorz ? HslFrameProxy.ParaShapeItem : HslFrameProxy.VertAlignItem);
      return kept.ItemExist(AlignItem) && kept.GetInt(AlignItem) == align;
    }

    /// <summary>The line spacing the selected object keeps as the line spacing box shows it, a multiple of the line; empty for none or another mode.</summary>
    internal static string GetTextLineSpace(HslFrameProxy frame)
    {
      TalretecParameterSet space = frame.GetText(HslFrameProxy.ParaShapeItem, HslFrameProxy.LineSetItem, HslFrameProxy.LineSpaceItem);
      return space.ItemExist(LineSpaceValueItem) && space.GetInt(LineSpaceModeItem) == 0 ? ((space.GetFloat(LineSpaceValueItem) - LineGapMin) / 100f).ToString() : string.Empty;
    }
  }
}
