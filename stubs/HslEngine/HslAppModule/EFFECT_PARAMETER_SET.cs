// Stand-in for the presentation engine's managed face (HslAppModule): EFFECT_PARAMETER_SET.
namespace HslAppModule
{
  public static class EFFECT_PARAMETER_SET
  {
    public const int EFFECT_TYPE = 1;
    public const int EFFECTBASIC_ENHANCED = 2;
    public const int EFFECTBASIC_EMPHASIS = 3;
    public const int EFFECTBASIC_EXIT = 4;
    public const int EFFECT_OPTION = 5;
    public const int EFFECT_AMOUNT = 6;
    public const int EFFECTBASIC_EXITEFFECT = 7;
    public const int EFFECT_AUDIOPLAYINFO = 8;
    public const int EFFECT_ANIMATEBACKGROUND = 9;
    public const int EFFECT_AFTERANIMATION = 10;
    public const int EFFECT_SINGLE_DIR = 11;
    public const int EFFECT_ENTER_SNAPSHOT = 12;
    public const int EFFECT_SCALE_X = 13;
    public const int EFFECT_SPIN_COUNT = 14;
    public const int EFFECT_PATH_PRESET_SET = 15;
    public const int EFFECT_CUSTOM_PATH_SET = 16;
    public const int EFFECT_EMPHASIS_ROTATION = 17;
    public const int EFFECT_VERB_INDEX = 18;
    public const int EFFECT_VOLUMN = 19;
    public const int EFFECT_DIM_CUSTOM_COLOR = 20;
  }
}
