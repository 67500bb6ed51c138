// Stand-in for the presentation engine's managed face (HslAppModule): HslFillBrush.
namespace HslAppModule
{
  public static class HslFillBrush
  {
    public enum Prop
    {
      glass = 0,
    }
  }
}
