// Stand-in for the presentation engine's managed face (HslAppModule): PropertyID.
namespace HslAppModule
{
  public static class PropertyID
  {
    public const int oBulletProperty = 1;
    public const int sBulletName = 2;
    public const int iSymbol = 3;
  }
}
