// Stand-in for the presentation engine's managed face (HslAppModule): ChartType.
namespace HslAppModule
{
  public static class ChartType
  {
    public const int XYScatter = 1;
    public const int Bar3D = 2;
    public const int Pie = 3;
    public const int Pie3D = 4;
    public const int Pie2D3D = 5;
    public const int Bubble = 6;
    public const int Bar2D = 7;
  }
}
