// Stand-in for the presentation engine's managed face (HslAppModule): HslBasePath.
namespace HslAppModule
{
  public partial class HslBasePath
  {
    public static string GetFilePath(object tYPE_THEME) { return StandInState.Get<string>(typeof(HslBasePath), "FilePath", tYPE_THEME); }
    public static string GetIconFilePath(int p0, int iResource) { return StandInState.Get<string>(typeof(HslBasePath), "IconFilePath", p0, iResource); }
    public static string HslMakePathTemp(string p0, int p1, string p2) { return default(string); }
    public static object TYPE_THEME { get; set; }
  }
}
