// Stand-in for the presentation engine's managed face (HslAppModule): BackgroundRemovalMarkType.
namespace HslAppModule
{
  public enum BackgroundRemovalMarkType
  {
    MarkTypeForeground = 0,
    MarkTypeBackground = 1,
  }
}
