// Stand-in for the presentation engine's managed face (HslAppModule): ColorType.
namespace HslAppModule
{
  public static class ColorType
  {
    public const int CT_Default = 1;
    public const int CT_Duotone = 2;
  }
}
