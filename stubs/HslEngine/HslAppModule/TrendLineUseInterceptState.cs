// Stand-in for the presentation engine's managed face (HslAppModule): TrendLineUseInterceptState.
namespace HslAppModule
{
  public static class TrendLineUseInterceptState
  {
    public const int TrendLineUseInterceptState_Use = 1;
  }
}
