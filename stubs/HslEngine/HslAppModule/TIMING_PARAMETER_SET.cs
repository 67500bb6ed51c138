// Stand-in for the presentation engine's managed face (HslAppModule): TIMING_PARAMETER_SET.
namespace HslAppModule
{
  public static class TIMING_PARAMETER_SET
  {
    public const int TIMING_ENTERTYPE = 1;
    public const int TIMING_DURATION = 2;
    public const int TIMING_REPEATTYPE = 3;
    public const int TIMING_ACCELRATE = 4;
    public const int TIMING_DECELRATE = 5;
    public const int TIMING_REWIND = 6;
    public const int TIMING_TRIGGEROBJ = 7;
    public const int TIMING_TRIGGERTYPE = 8;
    public const int TIMING_TRIGGERSHAPEID = 9;
    public const int TIMING_SECTIONPROPERTY = 10;
    public const int TIMING_ACTIONATTRIBUTE = 11;
    public const int TIMING_USERDATA = 12;
    public const int TIMING_USERDATAGROUP = 13;
  }
}
