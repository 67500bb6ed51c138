// Stand-in for the presentation engine's managed face (HslAppModule): TEXTANIMATION_PARAMETER_SET.
namespace HslAppModule
{
  public static class TEXTANIMATION_PARAMETER_SET
  {
    public const int TEXTANIMATION_UNIT = 1;
    public const int TEXTANIMATION_DELAY = 2;
    public const int TEXTANIMATION_DELAYAMOUNT = 3;
    public const int TEXTANIMATION_TYPE = 4;
    public const int TEXTANIMATION_USEANIM = 5;
    public const int TEXTANIMATION_BULDANIMATE = 6;
  }
}
