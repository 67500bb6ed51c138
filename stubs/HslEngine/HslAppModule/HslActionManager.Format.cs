// Stand-in for the engine's action manager (HslAppModule.HslActionManager), its Format and chart design actions: a theme
// colour or font scheme item (its gallery group and index) gives the document that scheme; a chart design add-element command
// gives the selected chart that element; the Home tab's font and size boxes give the selected object their face or size.
using System.Linq;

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

    /// <summary>Registers the handlers of the Format and chart design actions: a scheme item runs with its item's set, which the item's list actor hands it; an element command runs without one.</summary>
    private void AddFormatAndChartHandlers()
    {
      m_Handlers[ActionSetFaceName] = (frame, set) => frame.KeepTextFont(set, FaceNameItem);
      m_Handlers[ActionSetFontSize] = (frame, set) => frame.KeepTextFont(set, FontSizeItem);
      foreach (int action in HslFrameProxy.ActionsApplyColorScheme)
        m_Handlers[action] = (frame, set) => frame.ApplyColorScheme(set);
      foreach (int action in HslFrameProxy.ActionsApplyFontScheme)
        m_Handlers[action] = (frame, set) => frame.ApplyFontScheme(set);
      foreach (int action in HslFrameProxy.ChartElementToggles.Concat(HslFrameProxy.ChartElementChoices.SelectMany(choice => choice)))
        m_Handlers[action] = (frame, set) => frame.RunChartElement(action);
    }
  }
}
