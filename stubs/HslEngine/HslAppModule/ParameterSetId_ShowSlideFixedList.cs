// Stand-in for the presentation engine's managed face (HslAppModule): ParameterSetId_ShowSlideFixedList.
namespace HslAppModule
{
  public static class ParameterSetId_ShowSlideFixedList
  {
    public const int Index = 1;
  }
}
