// Stand-in for the presentation engine's managed face (HslAppModule): ChartErrybarIndex.
namespace HslAppModule
{
  public static class ChartErrybarIndex
  {
    public const int CHART_ERRYBAR_BARSTYLE = 1;
    public const int CHART_ERRYBAR_DIR = 2;
    public const int CHART_ERRYBAR_LEGEND = 3;
    public const int CHART_ERRYBAR_SIZE = 4;
    public const int CHART_ERRYBAR_END = 5;
    public const int CHART_ERRYBAR_NAME = 6;
    public const int CHART_ERRYBAR_FLOWGUARD = 7;
    public const int CHART_ERRYBAR_FIXVALUE = 8;
    public const int CHART_ERRYBAR_PERCENT = 9;
    public const int CHART_ERRYBAR_STD = 10;
    public const int CHART_ERRYBAR_BACKNOTED = 11;
    public const int CHART_ERRYBAR_INCLUDE = 12;
    public const int CHART_ERRYBAR_SHOWSQURE = 13;
    public const int CHART_ERRYBAR_LESSDATA = 14;
    public const int CHART_ERRYBAR_SHOWEQUATION = 15;
    public const int CHART_ERRYBAR_USEINTERCEPT = 16;
    public const int CHART_ERRYBAR_INTERCEPT = 17;
  }
}
