// Stand-in for the presentation engine's managed face (HslAppModule): ChartParameterConverter.
namespace HslAppModule
{
  public static class ChartParameterConverter
  {
    public const int ChartParameterDLbls = 1;
    public const int PositionType = 2;
    public const int ControlType = 3;
    public const int ChartParameterBarColumn = 4;
  }
}
