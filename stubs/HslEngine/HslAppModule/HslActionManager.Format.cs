// Stand-in for the engine's action manager (HslAppModule.HslActionManager), its Format actions: a theme colour or font scheme
// item (its gallery group and index) gives the document that scheme.
namespace HslAppModule
{
  public partial class HslActionManager
  {
    /// <summary>Registers the handlers of the Format actions; each runs with its item's set, which the item's list actor hands it.</summary>
    private void AddFormatHandlers()
    {
      foreach (int action in HslFrameProxy.ActionsApplyColorScheme)
        m_Handlers[action] = (frame, set) => frame.ApplyColorScheme(set);
      foreach (int action in HslFrameProxy.ActionsApplyFontScheme)
        m_Handlers[action] = (frame, set) => frame.ApplyFontScheme(set);
    }
  }
}
