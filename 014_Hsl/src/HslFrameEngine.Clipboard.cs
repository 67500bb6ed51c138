using System;
using HslAppModule;
using TalretecOfficeModule;

namespace Hsl
{
  public partial class HslFrameEngine
  {
    /// <summary>The clipboard task pane registers itself with the engine, which then tells it about clipboard changes.</summary>
    private static void clipboard_Initialized(object sender, EventArgs eventArgs)
    {
      IClipboardSiteCli site = sender as IClipboardSiteCli;
      if (site != null)
        HslAppProxy.GetInstance().RegisterClipboardSite(site);
    }

    private static void clipboard_Uninitialized(object sender, EventArgs eventArgs)
    {
      IClipboardSiteCli site = sender as IClipboardSiteCli;
      if (site != null)
        HslAppProxy.GetInstance().UnregisterClipboardSite(site);
    }
  }
}
