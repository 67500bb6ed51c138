// Stand-in for the presentation engine's managed face (HslAppModule): HslGradient.
namespace HslAppModule
{
  public static class HslGradient
  {
    public const int Prop = 1;
  }
}
