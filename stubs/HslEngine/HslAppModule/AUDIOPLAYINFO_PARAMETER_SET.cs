// Stand-in for the presentation engine's managed face (HslAppModule): AUDIOPLAYINFO_PARAMETER_SET.
namespace HslAppModule
{
  public static class AUDIOPLAYINFO_PARAMETER_SET
  {
    public const int AUDIOPLAYINFO_RESOURCETYPE = 1;
    public const int AUDIOPLAYINFO_RESOURCEID = 2;
    public const int AUDIOPLAYINFO_RESOURCENAME = 3;
    public const int AUDIOPLAYINFO_OPTION = 4;
    public const int AUDIOPLAYINFO_RESOURCEPATH = 5;
  }
}
