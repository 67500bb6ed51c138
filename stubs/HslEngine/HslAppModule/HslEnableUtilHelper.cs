// Stand-in for the presentation engine's managed face (HslAppModule): HslEnableUtilHelper.
namespace HslAppModule
{
  public partial class HslEnableUtilHelper
  {
    public static bool ContainsGroupShape(HslFrameProxy frameProxy) { return default(bool); }
    public static bool ContainsTable(HslFrameProxy frameProxy) { return default(bool); }
    public static bool ContainsTextObjectShape(HslFrameProxy frameProxy) { return default(bool); }
    public static bool IsEnableBackgroundBrush(HslFrameProxy frameProxy) { return StandInState.Get<bool>(typeof(HslEnableUtilHelper), "EnableBackgroundBrush", frameProxy); }
    public static bool IsOnePictureSelected(HslFrameProxy frameProxy) { return StandInState.Get<bool>(typeof(HslEnableUtilHelper), "OnePictureSelected", frameProxy); }
    public static bool IsSelectedPictures(HslFrameProxy frameProxy) { return StandInState.Get<bool>(typeof(HslEnableUtilHelper), "SelectedPictures", frameProxy); }
    public static bool IsSelectedTables(HslFrameProxy frameProxy) { return StandInState.Get<bool>(typeof(HslEnableUtilHelper), "SelectedTables", frameProxy); }
    public static bool IsWebVideoSelected(HslFrameProxy frameProxy) { return StandInState.Get<bool>(typeof(HslEnableUtilHelper), "WebVideoSelected", frameProxy); }
  }
}
