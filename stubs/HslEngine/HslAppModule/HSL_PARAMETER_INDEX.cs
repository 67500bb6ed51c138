// Stand-in for the presentation engine's managed face (HslAppModule): HSL_PARAMETER_INDEX.
namespace HslAppModule
{
  public static class HSL_PARAMETER_INDEX
  {
    public const int HSL_PARAMETERINDEX_ANIMATION_ENTERTYPE = 1;
  }
}
