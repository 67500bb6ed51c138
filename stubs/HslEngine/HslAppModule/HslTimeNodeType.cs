// Stand-in for the presentation engine's managed face (HslAppModule): HslTimeNodeType.
namespace HslAppModule
{
  public static class HslTimeNodeType
  {
    public const uint eTimeNodeType_OnClick = 1;
    public const int eTimeNodeType_ClickAfter = 2;
    public const int eTimeNodeType_WithCurrent = 3;
  }
}
