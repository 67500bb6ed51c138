// Stand-in for the presentation engine's managed face (HslAppModule): PropertyEnumCommonAnimation.
namespace HslAppModule
{
  public static class PropertyEnumCommonAnimation
  {
    public const int BeginVisible = 1;
    public const int ClickToBegin = 2;
  }
}
