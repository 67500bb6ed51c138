// Stand-in for the presentation engine's managed face (HslAppModule): HslHatch.
namespace HslAppModule
{
  public static class HslHatch
  {
    public const int Prop = 1;
  }
}
