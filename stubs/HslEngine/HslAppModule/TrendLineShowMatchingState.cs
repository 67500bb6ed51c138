// Stand-in for the presentation engine's managed face (HslAppModule): TrendLineShowMatchingState.
namespace HslAppModule
{
  public static class TrendLineShowMatchingState
  {
    public const int TrendLine_showMatching_Show = 1;
  }
}
