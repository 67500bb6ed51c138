// Stand-in for the presentation engine's managed face (HslAppModule): ParamValueRecolorType.
namespace HslAppModule
{
  public static class ParamValueRecolorType
  {
    public const int RecolorGrayscale = 1;
    public const int RecolorBlackOrWhite = 2;
    public const int RecolorSephia = 3;
  }
}
