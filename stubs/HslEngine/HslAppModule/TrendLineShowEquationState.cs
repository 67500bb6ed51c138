// Stand-in for the presentation engine's managed face (HslAppModule): TrendLineShowEquationState.
namespace HslAppModule
{
  public static class TrendLineShowEquationState
  {
    public const int TrendLine_showEquation_Show = 1;
  }
}
