// Stand-in for the presentation engine's managed face (HslAppModule): ChartWidgetSection.
namespace HslAppModule
{
  public static class ChartWidgetSection
  {
    public const int HorizBarChart = 1;
    public const int VertBarChart = 2;
    public const int LineChart = 3;
    public const int PieChart = 4;
    public const int ScatterChart = 5;
    public const int EtcChart = 6;
  }
}
