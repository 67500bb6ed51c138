// Stand-in for the presentation engine's managed face (HslAppModule): FunctionEffect.
namespace HslAppModule
{
  public enum FunctionEffect
  {
    HSL_EFFECT_ENTER = 0,
    HSL_EFFECT_ENTERBYMORPH = 1,
    HSL_EFFECT_EMPHASIS = 2,
    HSL_EFFECT_EMPH_SCALE = 3,
    HSL_EFFECT_CUSTOMPATH = 4,
    HSL_EFFECT_CUSTOM_PATH = 5,
    HSL_EFFECT_EMPH_ROTATE = 6,
    HSL_EFFECT_VERBINDEX = 7,
  }
}
