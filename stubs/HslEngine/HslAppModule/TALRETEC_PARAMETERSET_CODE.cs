// Stand-in for the presentation engine's managed face (HslAppModule): TALRETEC_PARAMETERSET_CODE.
namespace HslAppModule
{
  public static class TALRETEC_PARAMETERSET_CODE
  {
    public const int TALRETEC_SET_ANIMATION = 1;
    public const int TALRETEC_SET_AUDIOPLAY = 2;
    public const int TALRETEC_SET_EFFECT = 3;
    public const int TALRETEC_SET_TEXTANIMATION = 4;
    public const int TALRETEC_SET_AUDIOPLAYINFO = 5;
  }
}
