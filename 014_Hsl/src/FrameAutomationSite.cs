using System;
using Talretec.Controls.Views;

namespace Hsl
{
  /// <summary>
  /// What the engine's automation (scripting) interface needs of a frame: its window, and whether
  /// a script has changed the document through a modifying method since the frame was created.
  /// </summary>
  public sealed class FrameAutomationSite : IDisposable
  {
    public FrameWindow FrameWindow { get; set; }

    public bool IsExecutedModifyMethod { get; set; }

    public void Dispose()
    {
      FrameWindow = null;
    }
  }
}
