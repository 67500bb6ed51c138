// Stand-in for the presentation engine's managed face (HslAppModule): HslEnableUtilHelper.
namespace HslAppModule
{
  public partial class HslEnableUtilHelper
  {
    /// <summary>
    /// Both answers are always false, whatever frameProxy holds.
    /// </summary>
    public static bool ContainsGroupShape(HslFrameProxy frameProxy) { return default(bool); }
    public static bool ContainsTable(HslFrameProxy frameProxy) { return default(bool); }
    /// <summary>Whether the selection holds text: a selected text box (the stand-in's shapes and pictures hold none).</summary>
    public static bool ContainsTextObjectShape(HslFrameProxy frameProxy) { return frameProxy != null && frameProxy.GetObjectTypeAtFirst() == HslActionManager.ObjectTextBox; }
    public static bool IsEnableBackgroundBrush(HslFrameProxy frameProxy) { return StandInState.Get<bool>(typeof(HslEnableUtilHelper), "EnableBackgroundBrush", frameProxy); }
    public static bool IsOnePictureSelected(HslFrameProxy frameProxy) { return StandInState.Get<bool>(typeof(HslEnableUtilHelper), "OnePictureSelected", frameProxy); }
    public static bool IsSelectedPictures(HslFrameProxy frameProxy) { return StandInState.Get<bool>(typeof(HslEnableUtilHelper), "SelectedPictures", frameProxy); }
    public static bool IsSelectedTables(HslFrameProxy frameProxy) { return StandInState.Get<bool>(typeof(HslEnableUtilHelper), "SelectedTables", frameProxy); }
    public static bool IsWebVideoSelected(HslFrameProxy frameProxy) { return StandInState.Get<bool>(typeof(HslEnableUtilHelper), "WebVideoSelected", frameProxy); }
  }
}
