// Stand-in for the engine's callback interface through which a view proxy asks its managed view
// (the thumbnail lists) about item geometry, the frame site and transient UI.
using System;

namespace HslAppModule
{
  public interface IHslViewSiteCli
  {
    void SetFocusView();
    /// <summary>Size (System.Windows.Size, boxed) of the item showing page pageIndex.</summary>
    ValueType GetItemSize(int pageIndex);
    /// <summary>A client point (System.Windows.Point, boxed) converted to screen coordinates.</summary>
    ValueType ClientToScreen(ValueType point);
    void UpdateAnimationDlg();
    void CloseLastWorkingPopup();
    IntPtr GetFrameSite();
    IntPtr GetTalretecOleView();
    void ResetTranslateData();
  }
}
