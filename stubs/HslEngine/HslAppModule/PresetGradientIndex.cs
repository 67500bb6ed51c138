// Stand-in for the engine's gradient list groups (HslAppModule.PresetGradientIndex): the preset
// gradients and the custom ones; integer constants, as the updaters compare them with group indexes.
namespace HslAppModule
{
  public static class PresetGradientIndex
  {
    public const int PGI_Preset = 0;
    public const int PGI_Customize = 1;
  }
}
