using Talretec.Office.Dlg;

namespace Hsl
{
  /// <summary>
  /// The presentation program's framework: the office framework under which the engine proxies
  /// and the engine's file dialogs reach the program's options, strings and resources.
  /// </summary>
  public sealed class HslOfficeFramework : OfficeFramework
  {
    public HslOfficeFramework()
      : base()
    {
    }

    /// <summary>After a skin change, every widget takes its images and colours from the new skin again.</summary>
    public void ChangedSkin()
    {
      Update(-1);
    }
  }
}
