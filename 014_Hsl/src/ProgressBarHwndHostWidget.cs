using System.Runtime.CompilerServices;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Hsl
{
  /// <summary>
  /// The progress bar a frame shows in its status bar while the engine works (opening, saving,
  /// translating). Each frame gets one, attached to the status bar when the frame is created.
  /// </summary>
  internal static class ProgressBarHwndHostWidget
  {
    private static readonly ConditionalWeakTable<FrameWindow, Progress> bars = new ConditionalWeakTable<FrameWindow, Progress>();

    public static void CreateStatusProgressBar(FrameWindow frameWindow)
    {
      if (frameWindow == null)
        return;
      Progress progress;
      if (bars.TryGetValue(frameWindow, out progress))
        return;
      progress = Progress.Create(frameWindow.Engine);
      progress.Min = 0;
      progress.Max = 100;
      bars.Add(frameWindow, progress);
      frameWindow.AttachStatusProgressBar(progress);
    }

    /// <summary>
    /// value 0 to 100 shows the bar at that position, -1 shows it running without a position, and
    /// anything else hides it again.
    /// </summary>
    public static void ProgressStatus(FrameWindow frameWindow, int value, string text)
    {
      Progress progress;
      if (frameWindow == null || !bars.TryGetValue(frameWindow, out progress))
        return;
      StatusBarPanel panel = frameWindow.StatusBarPanel;
      if (value < -1 || value > 100)
      {
        if (panel != null)
          panel.HideTempView();
        return;
      }
      progress.IsIndeterminate = value == -1;
      progress.Cur = value < 0 ? 0 : value;
      progress.Text = text;
      if (panel != null)
        panel.ShowTempView();
    }

    public static void EnableStatusProgressBar(FrameWindow frameWindow, bool isEnabled)
    {
      Progress progress;
      if (frameWindow != null && bars.TryGetValue(frameWindow, out progress))
        progress.IsEnabled = isEnabled;
    }
  }
}
