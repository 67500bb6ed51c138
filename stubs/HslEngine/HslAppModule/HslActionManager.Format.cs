// Stand-in for the engine's action manager (HslAppModule.HslActionManager), its Format and chart design actions: a theme
// colour or font scheme item (its gallery group and index) gives the document that scheme; a chart design add-element command
// gives the selected chart that element.
using System.Linq;

namespace HslAppModule
{
  public partial class HslActionManager
  {
    /// <summary>Registers the handlers of the Format and chart design actions: a scheme item runs with its item's set, which the item's list actor hands it; an element command runs without one.</summary>
    private void AddFormatAndChartHandlers()
    {
      foreach (int action in HslFrameProxy.ActionsApplyColorScheme)
        m_Handlers[action] = (frame, set) => frame.ApplyColorScheme(set);
      foreach (int action in HslFrameProxy.ActionsApplyFontScheme)
        m_Handlers[action] = (frame, set) => frame.ApplyFontScheme(set);
      foreach (int action in HslFrameProxy.ChartElementToggles.Concat(HslFrameProxy.ChartElementChoices.SelectMany(choice => choice)))
        m_Handlers[action] = (frame, set) => frame.RunChartElement(action);
    }
  }
}
