using Talretec.Controls.Views;

namespace Hsl
{
  public sealed partial class HslFrame
  {
    /// <summary>
    /// A second start of the program posts UM_FILE_OPEN to this frame instead of opening its own
    /// window (HslAppMain.Run); the lParam is the key under which it left its command line. The
    /// files it names are opened here.
    /// </summary>
    private void FrameWindow_WindowMessageProc(object sender, WindowMessageEventArgs e)
    {
      if (e.Msg != unchecked((int)HslAppMain.UM_FILE_OPEN))
        return;
      HslAppMain appMain = HslApp.Instance.AppMain;
      if (appMain == null)
        return;
      appMain.OpenFromOtherInstance(e.IParam.ToInt64());
      e.Handled = true;
    }
  }
}
