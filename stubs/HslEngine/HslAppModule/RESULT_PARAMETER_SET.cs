// Stand-in for the presentation engine's managed face (HslAppModule): RESULT_PARAMETER_SET.
namespace HslAppModule
{
  public static class RESULT_PARAMETER_SET
  {
    public const int ANIMATIONCONFIG_TARGETID = 1;
    public const int ANIMATIONCONFIG_CUSTOMPATH_ISCLOSE = 2;
    public const int ANIMATIONCONFIG_CUSTOMPATH_ID = 3;
    public const int ANIMATIONCONFIG_RUNCLASS = 4;
    public const int ANIMATIONCONFIG_TARGETTEXTTYPE = 5;
    public const int ANIMATIONCONFIG_BLDPID = 6;
    public const int ANIMATIONCONFIG_3DGROUP_EFFECTTYPE = 7;
    public const int ANIMATIONCONFIG_AUDIOPLAYINFOSET = 8;
    public const int ANIMATIONCONFIG_TEXTANIMATIONSET = 9;
    public const int ANIMATIONCONFIG_TIMINGSET = 10;
    public const int ANIMATIONCONFIG_EFFECTSET = 11;
  }
}
