// Stand-in for the presentation engine's managed face (HslAppModule): HslEntrType.
namespace HslAppModule
{
  public static class HslEntrType
  {
    public const uint eEntrType_CenterRevolve2 = 1;
    public const uint eEntrType_Funnel3 = 2;
  }
}
