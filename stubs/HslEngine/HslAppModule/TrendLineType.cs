// Stand-in for the presentation engine's managed face (HslAppModule): TrendLineType.
namespace HslAppModule
{
  public static class TrendLineType
  {
    public const int TrendLineType_exponential = 1;
    public const int TrendLineType_linear = 2;
    public const int TrendLineType_logarithm = 3;
    public const int TrendLineType_polynomial = 4;
    public const int TrendLineType_power = 5;
    public const int TrendLineType_movingAverage = 6;
  }
}
