// Stand-in for the engine's action manager: a preset list's pick is kept on the selected object
// (HslFrameProxy.Presets.cs); the "none" commands of the preset lists (no outline, no shadow, no
// reflection, ..., the 0 % brightness and contrast buttons) take it away, running without a set;
// Insert layout (the slide master tab's button and its layout list) adds a layout to the
// document's slide master (HslFrameProxy.Masters.cs); a table's cell margins (Normal, Wide, Narrow,
// None: the actions the cell margins list runs, with no set) are kept on the selected table.
using System.Linq;
using TalretecParameterSetModule;

namespace HslAppModule
{
  public partial class HslActionManager
  {
    /// <summary>Insert layout (InsertMasterLayout, InsertMasterLayoutList): with a layout picked at HslFrameProxy.SlideMasterLayoutItem, that layout; else a custom one.</summary>
    public const int ActionInsertMasterLayout = 34050;

    /// <summary>Registers the "none" commands and insert layout.</summary>
    private void AddPresetHandlers()
    {
      foreach (int none in HslFrameProxy.PresetNoneActions.Keys.Concat(HslFrameProxy.LuminanceNoneActions.Keys))
      {
        int action = none;
        m_Handlers[action] = (frame, set) => frame.ClearPresetPick(action);
      }
      m_Handlers[ActionInsertMasterLayout] = (frame, set) => frame.InsertMasterLayout(set);
      for (int margins = 0; margins < HslFrameProxy.CellMarginActions.Length; margins++)
      {
        int index = margins;
        m_Handlers[HslFrameProxy.CellMarginActions[index]] = (frame, set) => frame.KeepCellMargins(index);
      }
    }

    /// <summary>Keeps on the frame's selected object what a preset list's pick gives it; always true (the action keeps its set as any other does).</summary>
    private static bool KeepPresetPick(HslFrameProxy frame, int actionId, TalretecParameterSet set)
    {
      if (frame != null)
        frame.KeepPresetPick(actionId, set);
      return true;
    }
  }
}
