// Stand-in for the presentation engine's managed face (HslAppModule): ParameterSetId_MonitorList.
namespace HslAppModule
{
  public static class ParameterSetId_MonitorList
  {
    public const int MonitorIndex = 1;
  }
}
